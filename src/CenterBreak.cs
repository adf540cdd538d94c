/*
 * Forwards effect steps to shared singletons: shaking the panel, clearing the circle, showing the
 * win UI and opening the break trail, with named sounds for the explosion and the win.
 */
using UnityEngine;

public class CenterBreak : MonoBehaviour
{
    public GameObject[] alleff;

    private int curidx = -1;

    public string sound_explode = "break_center";

    public string sound_win = "win";

    public void StartShake() {
        GamePanel.instance.ShakePanel();
    }

    /// <summary>
    /// The explosion sound starts before the circle is cleared.
    /// </summary>
    public void ClearCircle() {
        SingletonMono<SoundManager>.instance.PlayEffectOneShot(PathExtension.PathE.toSoundPath(sound_explode));
        CircleControl.Instance.ClearCircle();
    }

    public void PlayWin() {
        SingletonMono<SoundManager>.instance.PlayEffectOneShot(PathExtension.PathE.toSoundPath(sound_win));
        GamePanel.instance.ShowWinUI();
    }

    public void PlayTrailBreak()
    {
        GamePanel.instance.OpenBreakTrail();
    }
}
