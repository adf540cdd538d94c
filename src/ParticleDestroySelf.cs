/*
 * Destroys its own GameObject after time seconds, or at once when it is disabled.
 */
using UnityEngine;

public class ParticleDestroySelf : MonoBehaviour
{
    public float time = 1;

    // Use this for initialization
    void Start()
    {
        Invoke("DestroySelf", time);
    }

    void OnDisable() {
        DestroySelf();
    }

    void DestroySelf() {
        Destroy(gameObject);
    }
}
