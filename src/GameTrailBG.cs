/*
 * Animates background trails. Open starts a loop that every waittime seconds activates one random
 * trail that is inactive and past its one-second cooldown, in the normal colour at speed 1.
 * OpenAllTrail instead gives every trail the break colour and speed and activates those past
 * cooldown. Trails deactivate themselves through GameTrailItem and become eligible again a second
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameTrailBG : MonoBehaviour
{
    public GameTrailItem[] alltrail;

    public float waittime = 5f;

    public float break_speed = 3f;

    public Color color_break = Color.white;
    public Color color_nomal = new Color(0x1f / 255f, 0x8e / 255f, 0xc1 / 255f);

    public void Open()
    {
        // Stopping first keeps repeated Open calls from running several spawn loops at once.
        StopAllCoroutines();
        StartCoroutine(OpenTrail());
    }

    public void OpenAllTrail()
    {
        for (int i = 0; i < alltrail.Length; i++)
        {
            alltrail[i].UpdateTrail(color_break, break_speed);
            if (alltrail[i].CanOpen())
            {
                alltrail[i].gameObject.SetActive(true);
            }
        }
    }

    public void OpenOneTrail()
    {
        List<GameTrailItem> alltraillist = new List<GameTrailItem>();
        for (int i = 0; i < alltrail.Length; i++)
        {
            if (alltrail[i].gameObject.activeSelf == false && alltrail[i].CanOpen())
            {
                alltraillist.Add(alltrail[i]);
            }
        }
        if (alltraillist.Count > 0)
        {
            // The integer Range excludes its upper bound, so the index always falls inside the
            // candidate list.
            var randomidx = Random.Range(0, alltraillist.Count);
            alltraillist[randomidx].UpdateTrail(color_nomal,1f);
            alltraillist[randomidx].gameObject.SetActive(true);
        }
    }

    IEnumerator OpenTrail()
    {
        while (true)
        {
            OpenOneTrail();
            yield return new WaitForSeconds(waittime);
        }
    }
}
