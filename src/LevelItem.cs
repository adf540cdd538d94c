/*
 * A single level button: it shows the level id, uses either the given colour or the lock colours,
 * and on click raises a static event with the id parsed as an int. Whether the level may start is
 * decided by the subscriber.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour
{
    [SerializeField]
    private Text text_levelidx;

    [SerializeField]
    private Image img_color;

    [SerializeField]
    Image img_case;

    [SerializeField] Color lock_text;
    [SerializeField] Color lock_light;
    [SerializeField] Color lock_case;

    private CircleData leveldata;

    public void SetValue(CircleData data, Color color, bool islock)
    {
        this.leveldata = data;
        this.text_levelidx.text = leveldata.id;
        if (!islock)
        {
            this.img_color.color = color;
            this.text_levelidx.color = Color.white;
            this.img_case.color = Color.white;
        }
        else
        {
            this.text_levelidx.color = lock_text;
            this.img_case.color = lock_case;
            this.img_color.color = lock_light;
        }
    }

    /// <summary>
    /// Shared by every LevelItem instance; subscribers receive the clicked level number.
    /// </summary>
    public static event Action<int> eventChooseLevel;
    /// <summary>
    /// 点击选择关卡
    /// </summary>
    public void OnClickedLevel()
    {
        // The null check makes a click with no subscriber do nothing.
        if (eventChooseLevel != null)
            eventChooseLevel(int.Parse(leveldata.id));
    }
}
