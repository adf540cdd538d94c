/*
 * Plays a one-shot click sound whenever the attached Button is pressed, mapping the sound_click
 * name to a path through PathE.toSoundPath.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 命名解释
/// 控制点击时候的行为
/// </summary>
public class BtnClicked : MonoBehaviour
{
    [SerializeField]
    private string sound_click = "ui";

    // Use this for initialization
    void Start()
    {
        // Without a Button no listener is added, but OnClicked can still be called directly.
        Button btn = GetComponent<Button>();
        if (btn != null) {
            btn.onClick.AddListener(()=>{ OnClicked(); });
        }
    }

    public void OnClicked() {
        SingletonMono<SoundManager>.instance.PlayEffectOneShot(PathExtension.PathE.toSoundPath(sound_click));
    }
}
