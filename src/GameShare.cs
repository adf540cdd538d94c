using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Daily share reward: one ball per calendar day, granted only after the app comes back from
/// sharing.
/// </summary>
public class GameShare : MonoBehaviour
{
    public GameObject obj_gift;

    DateTime opentime;
    bool openshare;
    string key_ShareAward = "key_ShareAward";

    void Update()
    {
        // Polled every frame so the gift marker flips back on as soon as the day changes.
        obj_gift.SetActive(GetShareState());
    }


    public void OnClickedShare()
    {
        opentime = SingletonMono<SdkTools>.instance.NowTime;
        openshare = true;
        SingletonMono<SdkTools>.instance.Share(Application.productName);
    }

    void OnApplicationPause(bool pause)
    {
        if (pause == false)
        {
            // Only counts a resume that follows a share started from this button.
            if (openshare)
            {
                // Returning within 5 seconds gives nothing, so a share sheet opened and dismissed
                // at once earns no ball.
                if ((SingletonMono<SdkTools>.instance.NowTime - opentime).TotalSeconds > 5)
                {
                    if (GetShareState())
                    {
                        SetShareState();
                        SingletonMono<ConfigControl>.instance.AddBall(1);
                    }
                }
                // Cleared on every resume, rewarded or not, so one share grants at most one check.
                openshare = false;
            }
        }
    }

    void SetShareState()
    {
        // Stores the whole date, so only the same calendar day reads as already claimed.
        PlayerPrefs.SetString(key_ShareAward, SingletonMono<SdkTools>.instance.NowTime.ToString("yyyy-MM-dd"));
    }

    bool GetShareState()
    {
        string day = PlayerPrefs.GetString(key_ShareAward);//key不存在时返回结果为""
        // An empty stored value never equals a date, so a first run always shows the reward
        // as available.
        return SingletonMono<SdkTools>.instance.NowTime.ToString("yyyy-MM-dd") != day;
    }
}
