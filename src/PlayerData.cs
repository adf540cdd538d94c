using System;
using UnityEngine;

/// <summary>
/// The player's balls and free-ball claims, kept in PlayerPrefs; the events tell the UI of each change.
/// </summary>
public class PlayerData
{
    public static event Action eventUpdateBall;
    public static event Action eventUpdateGetBallTime;

    string key_ball = "key_ball";
    string key_giftday = "key_giftday";
    string key_giftcount = "key_giftcount";
    string key_gifttime = "key_gifttime";

    public int GetBallNum()
    {
        return PlayerPrefs.GetInt(key_ball);
    }

    public void AddBall(int num)
    {
        PlayerPrefs.SetInt(key_ball, Math.Min(GetBallNum() + num, AppConst.MAXBALLNUM));
        if (eventUpdateBall != null)
        {
            eventUpdateBall();
        }
    }

    /// <summary>
    /// The day (yyyy-MM-dd) of the last free-ball claim.
    /// </summary>
    public string GiftDay
    {
        get { return PlayerPrefs.GetString(key_giftday); }
    }

    /// <summary>
    /// How many free balls were claimed on GiftDay.
    /// </summary>
    public int GiftCount
    {
        get { return PlayerPrefs.GetInt(key_giftcount); }
    }

    /// <summary>
    /// When the last free ball was claimed; MinValue before the first claim.
    /// </summary>
    public DateTime GiftTime
    {
        get
        {
            string time = PlayerPrefs.GetString(key_gifttime);
            return time == string.Empty ? DateTime.MinValue : DateTime.Parse(time);
        }
    }

    public void SetGift(string day, int count, DateTime time)
    {
        PlayerPrefs.SetString(key_giftday, day);
        PlayerPrefs.SetInt(key_giftcount, count);
        PlayerPrefs.SetString(key_gifttime, time.ToString("o"));
        UpdateGetBallTime();
    }

    public void UpdateGetBallTime()
    {
        if (eventUpdateGetBallTime != null)
        {
            eventUpdateGetBallTime();
        }
    }
}
