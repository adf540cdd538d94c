/*
 * Opens the settings panel through the panel manager when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSetting : MonoBehaviour
{
    public void OnClickedSetting()
    {
        SingletonMono<UIPanelManager>.instance.OpenPanel(PanelName.SettingPanel);
    }
}
