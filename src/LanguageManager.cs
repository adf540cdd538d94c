using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by id, read from Config/Language: each line is id, Chinese text and English text, split by tabs.
/// </summary>
public class LanguageManager : MonoBehaviour
{
    Dictionary<string, string[]> texts;

    /// <summary>
    /// The Chinese text for a language whose name contains "Chinese", else the English one; an unknown id gives "".
    /// </summary>
    public string GetTextById(string id)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string[]>();
            foreach (var line in Resources.Load<TextAsset>("Config/Language").text.Split('\n'))
            {
                var parts = line.TrimEnd('\r').Split('\t');
                if (parts.Length == 3)
                {
                    texts[parts[0]] = parts;
                }
            }
        }
        string[] text;
        if (id == null || !texts.TryGetValue(id, out text))
        {
            return string.Empty;
        }
        return AppConst.CurLanguage.ToString().Contains("Chinese") ? text[1] : text[2];
    }
}
