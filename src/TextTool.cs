/*
 * Localises a Text component each time it is enabled. It picks the font, the size and, if an id is
 * set, the text for the current language, then toggles optional per-language objects. The Text
 * component is looked up on first use and cached, and SetTextValue shares that cache.
 */
using UnityEngine;
using UnityEngine.UI;
public class TextTool : MonoBehaviour
{

    /// <summary>
    /// When not empty, the Text is overwritten on every enable with the LanguageManager entry for
    /// this id.
    /// </summary>
    public string id;
    Text text;

    public string fontname_chinese;
    public int fontsize_chinese;

    public string fontname_english;
    public int fontsize_english;

    public GameObject obj_chinese;
    public GameObject obj_english;

    // Use this for initialization
    void Start()
    {

    }

    public void OnDisable()
    {

    }

    public void OnEnable()
    {
        UpdateLanguage();
    }

    public void UpdateLanguage() {
        // Fetched on first use because Start does nothing, and OnEnable runs before Start.
        if (text == null) {
            text = GetComponent<Text>();
        }
        if (text != null) {
            if (AppConst.CurLanguage.ToString().Contains("Chinese"))
            {
                if (fontname_chinese != string.Empty) {
                    // Fonts come from a Resources "Font" folder, e.g. "Arial" loads "Font/Arial";
                    // if no font is found, the current font is kept.
                    Font font = Resources.Load<Font>(string.Format("Font/{0}", fontname_chinese));
                    if (font != null) {
                        text.font = font;
                    }
                }
                // A size of zero or less leaves the current font size unchanged.
                if (fontsize_chinese > 0) {
                    text.fontSize = fontsize_chinese;
                }
            }
            else
            {
                if (fontname_english != string.Empty)
                {
                    Font font = Resources.Load<Font>(string.Format("Font/{0}", fontname_english));
                    if (font != null)
                    {
                        text.font = font;
                    }
                }
                if (fontsize_english > 0)
                {
                    text.fontSize = fontsize_english;
                }
            }
            if (id != string.Empty) {
                text.text = SingletonMono<LanguageManager>.instance.GetTextById(id);
            }
        }

        // This toggle runs even without a Text component, and unassigned objects are skipped.
        if (AppConst.CurLanguage.ToString().Contains("Chinese")) {
            if (obj_chinese != null) {
                obj_chinese.SetActive(true);
            }
            if (obj_english != null) {
                obj_english.SetActive(false);
            }
        }
        else {
            if (obj_chinese != null) {
                obj_chinese.SetActive(false);
            }
            if (obj_english != null) {
                obj_english.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Text set here is replaced again on the next enable if id is set.
    /// </summary>
    public void SetTextValue(string content) {
        if (text == null) {
            text = GetComponent<Text>();
        }
        text.text = content;
    }
}
