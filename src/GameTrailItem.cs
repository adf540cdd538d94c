/*
 * A single trail whose TrailRenderer length and Animator speed are set together. Closing, by
 * CloseSelf or by being disabled, zeroes the trail, records the time and deactivates the object,
 * and CanOpen then holds it back for one second.
 */
using UnityEngine;

public class GameTrailItem : MonoBehaviour
{
    public TrailRenderer trailrender;
    private void OnDisable()
    {
        // Recording the close time here means any deactivation starts the cooldown, not only
        // CloseSelf.
        trailrender.time = 0;
        this.closetime = Time.time;
        gameObject.SetActive(false);
    }

    public void CloseSelf()
    {
        trailrender.time = 0;
        this.closetime = Time.time;
        gameObject.SetActive(false);
    }

    public void UpdateTrail(Color color,float speed)
    {
        if (this.trailrender!=null)
        {
            this.trailrender.startColor = color;
            this.trailrender.endColor = color;
            // Trail length shrinks as speed grows, e.g. speed 3 gives 1/3 s.
            this.trailrender.time = 1f / speed;
        }
        Animator an = GetComponent<Animator>();
        an.speed = speed;
    }

    private float closetime;
    public bool CanOpen()
    {
       // closetime starts at 0, so no trail can open during the first second of play.
       return closetime + 1f < Time.time;
    }
}
