/*
 * Each time this object is enabled, shows the Chinese or the English object to match the current
 * language.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLanguage : MonoBehaviour
{
    public GameObject obj_chinese;
    public GameObject obj_english;

    void OnEnable()
    {
        UpdateLanguage();
    }

    void UpdateLanguage() {
        // Contains matches ChineseSimplified and ChineseTraditional as well as Chinese.
        bool chinese = AppConst.CurLanguage.ToString().Contains("Chinese");
        obj_chinese.SetActive(chinese);
        obj_english.SetActive(!chinese);
    }
}
