// Stand-in of the phone's platform SDK, which cannot be had here: switches come from Sdk/SdkSettings.txt,
// the clock is this machine's, and what the phone would do (share, call, copy, market, QQ group) is logged.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class SdkTools : MonoBehaviour
{
    Dictionary<string, bool> switches;

    /// <summary>Set when the market was opened, as the phone leaves the game for it.</summary>
    public bool IsGotoMarket;

    public DateTime NowTime
    {
        get { return DateTime.Now; }
    }

    /// <summary>An on/off switch of the settings file; a key it lacks is off.</summary>
    public bool ShowState(string key)
    {
        if (switches == null)
        {
            switches = new Dictionary<string, bool>();
            foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Sdk", "SdkSettings.txt")))
            {
                var parts = line.Split('=');
                if (parts.Length == 2) switches[parts[0].Trim()] = parts[1].Trim() == "1";
            }
        }
        bool on;
        return switches.TryGetValue(key, out on) && on;
    }

    public bool ShowAdTip()
    {
        return true;
    }

    public void Share(string content)
    {
        Debug.Log("SDK: share " + content);
    }

    public void CallPhone(string number)
    {
        Debug.Log("SDK: call " + number);
    }

    public bool CopyContent(string content)
    {
        Debug.Log("SDK: copied " + content);
        return true;
    }

    public void joinQQGroup(string group)
    {
        Debug.Log("SDK: join QQ group " + group);
    }

    public void GotoMarket()
    {
        Debug.Log("SDK: open the market");
        IsGotoMarket = true;
    }

    public void ExitSDK()
    {
        Debug.Log("SDK: exit");
        Application.Quit();
    }
}
