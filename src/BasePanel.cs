/*
 * Base class for UI panels: closing and destroying are handed to the UIPanelManager singleton,
 * keyed by panel_name or by this panel, while the default close hook just deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;
public class BasePanel : MonoBehaviour
{
    public PanelName panel_name;

    void Awake()
    {

    }

    public virtual void ClosePanel()
    {
        SingletonMono<UIPanelManager>.instance.ClosePanel(panel_name);
    }

    public virtual void OnOpenPanel(params object[] obj)
    {

    }

    public virtual void OnClosePanel(params object[] obj)
    {
        gameObject.SetActive(false);
    }

    public virtual void DestroyPanel()
    {
        SingletonMono<UIPanelManager>.instance.DestroyPanel(this);
    }

    public void ClearSound()
    {

    }
}
