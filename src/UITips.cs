/*
 * Message dialog with three button layouts and one callback. OnOpenTipsPanel sets the layout,
 * title, text and callback. Each click handler calls the callback with its button type and then
 * closes the panel. OnOpenPanel maps the plain Alert opening, which passes only a message, onto
 * the Ok layout with no callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UITips : BasePanel
{
    public enum TipsType
    {
        Ok,
        SureCancel,
        CancelSure,
    }
    public enum TipsBtnType
    {
        OK,
        Cancel,
        Sure
    }

    public Text text_title, text_tips;

    /// <summary>
    /// There are two Sure/Cancel pairs: SureCancel uses the first pair and CancelSure the second.
    /// Each layout turns all five buttons on or off.
    /// </summary>
    public Button btn_sure, btn_cancle, btn_ok,btn_sure2, btn_cancle2;
    /// <summary>
    /// Replaced on every OnOpenTipsPanel, so an earlier dialog's callback cannot fire. It can be
    /// null; the click handlers then just close.
    /// </summary>
    private Action<TipsBtnType> func;


    void Start()
    {
        // Takes the Canvas from this object or its children and sorts it on its own, like the
        // other overlay panels.
        Canvas canvas = GetComponentInChildren<Canvas>();
        canvas.overrideSorting = true;
    }

    /// <summary>
    /// Opened as the Alert with a message, it shows that message in the Ok layout.
    /// </summary>
    public override void OnOpenPanel(params object[] obj)
    {
        base.OnOpenPanel(obj);
        // Opening with no arguments leaves the text and buttons as they were.
        if (obj.Length > 0)
        {
            OnOpenTipsPanel(TipsType.Ok, null, obj[0].ToString());
        }
    }

    public void OnOpenTipsPanel(TipsType ttype, Action<TipsBtnType> tfunc, string content, string title = "")
    {
        ShowBtnType(ttype);

        text_title.text = title;
        text_tips.text = content;

        func = tfunc;
    }


    /// <summary>
    /// The callback runs before ClosePanel, so it can still read the panel's state.
    /// </summary>
    public void OnClickedCancel()
    {
        if (func != null)
        {
            func(TipsBtnType.Cancel);
        }
        ClosePanel();
    }

    public void OnClickedSure()
    {
        if (func != null)
        {
            func(TipsBtnType.Sure);
        }
        ClosePanel();
    }

    public void OnClickedOk()
    {
        if (func != null)
        {
            func(TipsBtnType.OK);
        }
        ClosePanel();
    }

    void ShowBtnType(TipsType ttype)
    {
        switch (ttype)
        {
            case TipsType.Ok:
                btn_ok.gameObject.SetActive(true);
                btn_cancle.gameObject.SetActive(false);
                btn_sure.gameObject.SetActive(false);
                btn_cancle2.gameObject.SetActive(false);
                btn_sure2.gameObject.SetActive(false);
                break;
            case TipsType.SureCancel:
                btn_ok.gameObject.SetActive(false);
                btn_cancle.gameObject.SetActive(true);
                btn_sure.gameObject.SetActive(true);
                btn_cancle2.gameObject.SetActive(false);
                btn_sure2.gameObject.SetActive(false);
                break;
            case TipsType.CancelSure:
                btn_ok.gameObject.SetActive(false);
                btn_cancle.gameObject.SetActive(false);
                btn_sure.gameObject.SetActive(false);
                btn_cancle2.gameObject.SetActive(true);
                btn_sure2.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

}
