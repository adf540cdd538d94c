/*
 * Singleton overlay that shows a number of gained items and hides again on the next key press or
 * click. Start hides it at launch. ShowEffect fills in the count and reveals it, and Update closes
 * it on any input.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetItemsEffct : SingletonMono<GetItemsEffct>
{
    public GameObject obj_eff;
    public Text text_num;
    protected override void Start()
    {
        base.Start();
        CloseEffect();
    }

    public void ShowEffect(int num)
    {
        // Closing first resets any effect that is still visible before the new count is shown.
        CloseEffect();
        text_num.text = num.ToString();
        obj_eff.SetActive(true);
    }

    void Update()
    {
        // Input.anyKeyDown also covers mouse buttons and taps, so any press dismisses the overlay.
        if (Input.anyKeyDown)
        {
            CloseEffect();
        }
    }

    public void CloseEffect()
    {
        obj_eff.SetActive(false);
    }
}
