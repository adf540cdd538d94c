/*
 * Panel registry and stack: allpanels holds every registered panel, and openpanels holds open ones
 * in order with the topmost last. Opening by name loads a prefab from Resources on first use,
 * registers it and opens it. Opening resets the panel's transform, moves it to the last sibling,
 * activates it and calls OnOpenPanel. Closing removes it from the stack and calls OnClosePanel.
 * The tip panel is opened without joining the stack.
 */
using System.Collections.Generic;
using PathExtension;
using UnityEngine;
/// <summary>
/// UI面板管理器
/// </summary>
public class UIPanelManager : SingletonMono<UIPanelManager>
{
    private Transform _panelparent;
    /// <summary>
    /// Found by name on first use and cached; Unity's null check finds it again if the cached
    /// object was destroyed.
    /// </summary>
    public Transform PanelParent
    {
        get
        {
            if (_panelparent == null)
            {
                _panelparent = GameObject.Find("PanelParent").transform;
            }
            return _panelparent;
        }
    }
    List<BasePanel> allpanels = new List<BasePanel>();//面板列表
    List<BasePanel> openpanels = new List<BasePanel>();//打开的面板列表

    /// <summary>
    /// 添加一个面板
    /// </summary>
    /// <param name="panel"></param>
    public void AddPanel(BasePanel panel)
    {
        // A panel registered twice is logged and not added again.
        if (allpanels.Contains(panel))
        {
            Debug.Log("重复的panel = " + panel.panel_name);
        }
        else
        {
            allpanels.Add(panel);
        }
    }

    /// <summary>
    /// 关闭一个面板
    /// </summary>
    /// <param name="pname"></param>
    public void ClosePanel(PanelName pname, params object[] obj)
    {
        // Only registered panels are searched; unlike OpenPanel, an unknown name is logged and no
        // prefab is loaded.
        var tempoanel = allpanels.Find(item => item.panel_name == pname);
        if (tempoanel == null)
        {
            Debug.Log("没有找到面板 = " + pname);
            return;
        }
        ClosePanel(tempoanel, obj);
    }

    /// <summary>
    /// 关闭面板
    /// </summary>
    /// <param name="temppanel"></param>
    public void ClosePanel(BasePanel temppanel, params object[] obj)
    {
        // The panel is taken off the stack if present, and OnClosePanel runs even when it was not
        // on it.
        if (openpanels.Count > 0)
        {
            if (openpanels.Contains(temppanel))
            {
                openpanels.Remove(temppanel);
            }
        }
        Close(temppanel, obj);
    }

    /// <summary>
    /// Calls the panel's close hook without touching openpanels.
    /// </summary>
    private void Close(BasePanel temppanel, params object[] obj)
    {
        temppanel.OnClosePanel(obj);
    }

    /// <summary>
    /// 关闭当前面板的上一层
    /// </summary>
    public void BackPanel(params object[] obj)
    {
        // Needs at least two open panels: the second from top is shown again through Open, which
        // leaves the stack order alone, then the top is closed, e.g. [Home, Choose] becomes
        // [Home].
        var count = openpanels.Count;
        if (count < 2)
        {
            return;
        }
        if (count > 0)
        {
            Open(openpanels[count - 2]);
        }
        ClosePanel(openpanels[count - 1], obj);
    }

    /// <summary>
    /// 打开一个面板
    /// </summary>
    /// <param name="pname"></param>
    public void OpenPanel(PanelName pname, params object[] obj)
    {
        // The prefab must be named after the PanelName value and carry a BasePanel whose
        // panel_name matches; otherwise the second Find returns null and nothing opens.
        var tempoanel = allpanels.Find(item => item.panel_name == pname);
        if (tempoanel == null)
        {
            Debug.Log("没有找到面板 = " + pname);
            var obj_tran = IniPrefab(pname.ToString());
            AddPanel(obj_tran.GetComponent<BasePanel>());
            tempoanel = allpanels.Find(item => item.panel_name == pname);
            if (tempoanel != null)
            {
                OpenPanel(tempoanel, obj);
            }
            return;
        }
        OpenPanel(tempoanel, obj);
    }

    /// <summary>
    /// 打开一个面板
    /// </summary>
    /// <param name="pname"></param>
    public void OpenPanel(BasePanel temppanel, params object[] obj)
    {
        // Opening an already open panel moves it to the top of the stack.
        if (!openpanels.Contains(temppanel))
        {
            openpanels.Add(temppanel);
        }
        else
        {
            openpanels.Remove(temppanel);
            openpanels.Add(temppanel);
        }
        Open(temppanel, obj);
    }

    /// <summary>
    /// The panel must be a UITips; it is opened with no arguments and not pushed on openpanels, so
    /// PanelIsOpen(Tips) stays false, and the content is applied after OnOpenPanel.
    /// </summary>
    public void OpenTipPanel(UITips.TipsType ttype, System.Action<UITips.TipsBtnType> func, string content, string title = "")
    {
        var pname = PanelName.Tips;
        var tempoanel = allpanels.Find(item => item.panel_name == pname);
        if (tempoanel == null)
        {
            Debug.Log("没有找到面板 = " + pname);
            var obj_tran = IniPrefab(pname.ToString());
            AddPanel(obj_tran.GetComponent<BasePanel>());
            tempoanel = allpanels.Find(item => item.panel_name == pname);
            if (tempoanel != null)
            {
                Open(tempoanel);
                var ui = tempoanel as UITips;
                ui.OnOpenTipsPanel(ttype, func, content, title);
            }
            return;
        }
        Open(tempoanel);
        var uitips = tempoanel as UITips;
        uitips.OnOpenTipsPanel(ttype, func, content, title);
    }

    /// <summary>
    /// 面板设置成显示
    /// </summary>
    /// <param name="temppanel"></param>
    private void Open(BasePanel temppanel, params object[] obj)
    {
        // Zero offsets and size delta make a panel that is anchored to stretch fill its parent.
        Transform t = temppanel.transform;
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;
        t.localEulerAngles = Vector3.zero;
        RectTransform r = t as RectTransform;
        r.sizeDelta = Vector2.zero;
        r.anchoredPosition = Vector2.zero;
        // As last sibling the panel draws above the panels opened before it.
        temppanel.transform.SetAsLastSibling();
        temppanel.gameObject.SetActive(true);
        temppanel.OnOpenPanel(obj);
    }

    /// <summary>
    /// 改变面板 关闭当前面板 打开目标面板
    /// </summary>
    /// <param name="pname"></param>
    public void ChangePanel(PanelName pname, params object[] obj)
    {
        // The top panel is hidden without being removed from openpanels, then the target is opened
        // and pushed on top.
        var count = openpanels.Count;
        if (count > 0)
        {
            Close(openpanels[count - 1]);
        }
        OpenPanel(pname, obj);
    }

    /// <summary>
    /// 销毁面板
    /// </summary>
    /// <param name="panel"></param>
    public void DestroyPanel(BasePanel panel)
    {
        // Removing the panel from both lists before destroying it keeps later lookups from
        // returning a destroyed panel.
        if (allpanels.Contains(panel))
        {
            allpanels.Remove(panel);
        }

        if (openpanels.Contains(panel))
        {
            openpanels.Remove(panel);
        }

        Object.Destroy(panel.gameObject);
    }

    /// <summary>
    /// 初始化移动端面板
    /// </summary>
    /// <param name="pname"></param>
    /// <returns></returns>
    private Transform IniPrefab(string pname)
    {
        // The Resources path is built from the panel name by PathE, and the loaded asset must be a
        // GameObject.
        GameObject panelprefab = Resources.Load(PathE.toPrefabPath(pname)) as GameObject;

        GameObject go_op = Object.Instantiate(panelprefab);

        Transform panel = go_op.transform;

        // SetParent keeps the world position by default, so the local transform is reset right
        // after.
        panel.SetParent(this.PanelParent);

        panel.localPosition = Vector3.zero;
        panel.localScale = Vector3.one;
        panel.localEulerAngles = Vector3.zero;
        RectTransform r = panel as RectTransform;
        r.sizeDelta = Vector2.zero;
        r.anchoredPosition = Vector2.zero;

        return panel;
    }

    /// <summary>
    /// Both this and GetPanel search only open panels, so a registered but closed panel is not
    /// found.
    /// </summary>
    public bool PanelIsOpen(PanelName pname)
    {
        var panel = openpanels.Find(item => item.panel_name == pname);
        return panel != null;
    }

    public BasePanel GetPanel(PanelName pname)
    {
        var panel = openpanels.Find(item => item.panel_name == pname);
        return panel;
    }
}
public enum PanelName
{
    HomePanel,
    ChoosePanel,
    SettingPanel,
    GamePanel,
    RateUsPanel,
    StorePanel,
    SignPanel,
    Tips,
    Alert,
    GetDiamondPanel,
    GetBallPanel,
    LeaderBoardPanel,
    GetAdPanel,
    GiftPanel,
    GetTaskPanel,
    MailPanel,
    AwardPanel,
    GDPRPanel,
    LoadingPanel,
}
