using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's rules and saved state: level progress, balls and free balls, logins, volume and the rate switch.
/// </summary>
public class ConfigControl : MonoBehaviour
{
    /// <summary>
    /// Free balls: claims a day, seconds to wait after a claim, balls a claim gives.
    /// </summary>
    public const int DAYGIFT_COUNT = 3;
    public const int DAYGIFT_WAIT = 300;
    public const int DAYGIFT_BALL = 1;

    public static event Action eventUpdateRate;

    PlayerData playerData = new PlayerData();

    Dictionary<string, List<CircleData>> allcircle;

    string key_logintime = "key_logintime";
    string key_logincontinuous = "key_logincontinuous";
    string key_volume = "key_volume";

    DateTime NowTime
    {
        get { return SingletonMono<SdkTools>.instance.NowTime; }
    }

    string Today
    {
        get { return NowTime.ToString("yyyy-MM-dd"); }
    }

    /// <summary>
    /// The levels of a mode and difficulty, from Config/Level: each line is the mode, the difficulty and the number of levels.
    /// </summary>
    public List<CircleData> GetCircleValue(GameType type, LevelConfigType config)
    {
        if (allcircle == null)
        {
            allcircle = new Dictionary<string, List<CircleData>>();
            foreach (var line in Resources.Load<TextAsset>("Config/Level").text.Split('\n'))
            {
                var parts = line.Trim().Split(' ');
                if (parts.Length != 3 || parts[0].StartsWith("#"))
                {
                    continue;
                }
                var list = new List<CircleData>();
                for (int i = 1; i <= int.Parse(parts[2]); i++)
                {
                    list.Add(new CircleData { id = i.ToString() });
                }
                allcircle[parts[0] + parts[1]] = list;
            }
        }
        List<CircleData> circles;
        return allcircle.TryGetValue(type.ToString() + config, out circles) ? circles : new List<CircleData>();
    }

    string PassKey(GameType type, LevelConfigType config)
    {
        return string.Format("key_pass_{0}_{1}", type, config);
    }

    /// <summary>
    /// The highest level passed, 0 when none.
    /// </summary>
    public int GetLastPassLevel(GameType type, LevelConfigType config)
    {
        return PlayerPrefs.GetInt(PassKey(type, config));
    }

    public int GetPassNum(GameType type, LevelConfigType config)
    {
        return Math.Min(GetLastPassLevel(type, config), GetCircleValue(type, config).Count);
    }

    /// <summary>
    /// Records a won level; replaying a lower level keeps the highest.
    /// </summary>
    public void SavePassLevel(GameType type, LevelConfigType config, int level)
    {
        if (level > GetLastPassLevel(type, config))
        {
            PlayerPrefs.SetInt(PassKey(type, config), level);
        }
    }

    public int GetBallNum()
    {
        return playerData.GetBallNum();
    }

    public void AddBall(int num)
    {
        playerData.AddBall(num);
        SingletonMono<GetItemsEffct>.instance.ShowEffect(num);
    }

    /// <summary>
    /// Claims made today; a new day starts again from 0.
    /// </summary>
    int GiftCountToday()
    {
        return playerData.GiftDay == Today ? playerData.GiftCount : 0;
    }

    public bool CanGetBall()
    {
        return GiftCountToday() < DAYGIFT_COUNT;
    }

    /// <summary>
    /// Seconds until the next free ball, 0 when it is ready.
    /// </summary>
    public int GetNeedTime()
    {
        double left = DAYGIFT_WAIT - (NowTime - playerData.GiftTime).TotalSeconds;
        return left > 0 ? (int)Math.Ceiling(left) : 0;
    }

    public void GetDayGift()
    {
        playerData.SetGift(Today, GiftCountToday() + 1, NowTime);
        AddBall(DAYGIFT_BALL);
    }

    public void UpdateBallByTime()
    {
        playerData.UpdateGetBallTime();
    }

    /// <summary>
    /// Whole days since the last login, 0 on a first start.
    /// </summary>
    public int GetLoginTimeInterval()
    {
        if (!PlayerPrefs.HasKey(key_logintime))
        {
            return 0;
        }
        return (int)(NowTime.Date - DateTime.Parse(PlayerPrefs.GetString(key_logintime))).TotalDays;
    }

    public void SaveLoginTime()
    {
        int interval = GetLoginTimeInterval();
        int days = GetLoginTimeContinuousForAD();
        if (!PlayerPrefs.HasKey(key_logintime) || interval > 1)
        {
            days = 1;
        }
        else if (interval == 1)
        {
            days++;
        }
        PlayerPrefs.SetInt(key_logincontinuous, days);
        PlayerPrefs.SetString(key_logintime, Today);
    }

    /// <summary>
    /// Days in a row with a login, today included.
    /// </summary>
    public int GetLoginTimeContinuousForAD()
    {
        return PlayerPrefs.GetInt(key_logincontinuous, 1);
    }

    /// <summary>
    /// Volume on (1) by default.
    /// </summary>
    public int GetVolume()
    {
        return PlayerPrefs.GetInt(key_volume, 1);
    }

    public void OpenVolume()
    {
        PlayerPrefs.SetInt(key_volume, 1);
        UpdateVolume();
    }

    public void CloseVolume()
    {
        PlayerPrefs.SetInt(key_volume, 0);
        UpdateVolume();
    }

    public void UpdateVolume()
    {
        SingletonMono<SoundManager>.instance.SetVolume(GetVolume());
    }

    public bool GetGotoMarket()
    {
        return SingletonMono<SdkTools>.instance.ShowState("gotomarket");
    }
}
