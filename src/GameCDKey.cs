/*
 * Swaps between a redemption code panel and its opening button, and passes the typed text to
 * Purchaser's UseRedemptionCode.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCDKey : MonoBehaviour
{
    public GameObject obj_ui;
    public GameObject obj_back;
    public InputField input_cdkey;

    public void OnClickedOpen()
    {
        obj_back.SetActive(false);
        obj_ui.SetActive(true);
    }

    public void OnClickedClose()
    {
        obj_back.SetActive(true);
        obj_ui.SetActive(false);
        // Closing clears the input so the next opening starts empty.
        input_cdkey.text = string.Empty;
    }

    public void OnClickedCDKEY()
    {
        SingletonMono<Purchaser>.instance.UseRedemptionCode(input_cdkey.text);
    }
}
