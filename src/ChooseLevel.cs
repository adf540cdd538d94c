/*
 * Builds the level-selection grid for one game type: it reads which difficulty toggle is on,
 * fetches that type's level data from ConfigControl, and cuts it into groups of ONPAGECOUNT
 * levels, each shown by a LevelGroupItem. Group objects are created on demand, kept in a pool and
 * reused by later calls, and leftover groups are closed instead of destroyed. SetValue stores the
 * game type and rebuilds. ResetLevelConfigType only moves the toggles, and the next UpdateLevel
 * picks the change up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChooseLevel : MonoBehaviour
{
    /// <summary>
    /// Levels per group; the level list is sliced into runs of this size.
    /// </summary>
    public const int ONPAGECOUNT = 20;

    [SerializeField]
    private GameObject obj_GroupItem;
        
    [SerializeField]
    private Toggle[] toggle_Type;

    /// <summary>
    /// Pool of group items where index i shows group i; it stays null until the first UpdateLevel
    /// and only grows.
    /// </summary>
    List<LevelGroupItem> allGroupItem;
    
    LevelConfigType curConfigType;

    GameType curGameType;

    /// <summary>
    /// Takes the index of the first toggle that is on as the config type, so toggle order must
    /// match LevelConfigType's values; with no toggle on, the previous value is kept.
    /// </summary>
    void ChangeConfigType()
    {
        for (int i = 0; i < toggle_Type.Length; i++)
        {
            if (toggle_Type[i].isOn)
            {
                curConfigType = (LevelConfigType)i;
                return;
            }
        }
    }

    public void SetValue(GameType gametype)
    {
        curGameType = gametype;

        UpdateLevel();
    }

    /// <summary>
    /// 重置关卡类型
    /// </summary>
    public void ResetLevelConfigType()
    {
        // Only the toggle states change here; curConfigType follows on the next UpdateLevel call.
        for (int i = 0; i < toggle_Type.Length; i++)
        {
            if (i==0)
            {
                toggle_Type[i].isOn = true;
            }
            else
            {
                toggle_Type[i].isOn = false;
            }
        }
    }

    public void UpdateLevel()
    {
        // The template's parent is the scroll content; resetting its position makes a rebuilt list
        // start at its first group, and new groups are created under it.
        var tranparent = this.obj_GroupItem.transform.parent as RectTransform;
        tranparent.anchoredPosition = Vector3.zero;

        // Toggles are read before fetching data so the levels match the difficulty now shown.
        ChangeConfigType();

        List<CircleData> circleDatas = SingletonMono<ConfigControl>.instance.GetCircleValue(this.curGameType, this.curConfigType);

        if (allGroupItem == null)
        {
            allGroupItem = new List<LevelGroupItem>();
        }

        // For example, 45 levels give CeilToInt(2.25) = 3 groups; an empty list gives 0, so every
        // existing group is closed below.
        int groupcount = Mathf.CeilToInt(circleDatas.Count * 1.0f / ONPAGECOUNT);

        int laststage = SingletonMono<ConfigControl>.instance.GetLastPassLevel(curGameType, curConfigType);

        for (int i = 0; i < groupcount; i++)
        {
            // New groups start collapsed on X so PlayOpen's tween visibly expands them.
            if (allGroupItem.Count <= i)
            {
                GameObject obj = AppConst.CreateObject(tranparent, obj_GroupItem);
                obj.transform.localScale = new Vector3(0, 1f, 1f); 
                allGroupItem.Add(obj.GetComponent<LevelGroupItem>());
            }

            allGroupItem[i].gameObject.SetActive(true);

            // Levels left from this group's start, e.g. 45 levels, group 2: 45 - 40 = 5, so
            // GetRange takes 5 instead of 20 and stays inside the list.
            var count = circleDatas.Count - i * ONPAGECOUNT;
            var startindex = i * ONPAGECOUNT;

            if (count >= ONPAGECOUNT)
            {
                allGroupItem[i].SetValue(i, circleDatas.GetRange(startindex, ONPAGECOUNT).ToArray(), laststage,curGameType, curConfigType);
            }
            else
            {
                allGroupItem[i].SetValue(i, circleDatas.GetRange(startindex, count).ToArray(), laststage,curGameType, curConfigType);
            }
            this.allGroupItem[i].PlayOpen();

        }
        // Groups left over from an earlier, longer list are collapsed and deactivated by
        // PlayClose.
        for (int i = groupcount; i < this.allGroupItem.Count; i++)
        {
            this.allGroupItem[i].PlayClose();
        }
    }

    public LevelConfigType GetLevelConfigType()
    {
        return this.curConfigType;
    }
}
