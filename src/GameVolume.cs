/*
 * Volume toggle button: Start has ConfigControl apply the stored volume and syncs the icon. A
 * click flips the flag and opens or closes the volume, after which the flag and icon are derived
 * again from GetVolume.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameVolume : MonoBehaviour
{
    [SerializeField]
    Sprite spr_open;
    [SerializeField]
    Sprite spr_close;

    [SerializeField]
    Image img_volume;

    bool curvolum = false;

    private void Start()
    {
        SingletonMono<ConfigControl>.instance.UpdateVolume();
        UpdateVolum();
    }

    public void OnClickedVolume()
    {
        curvolum = !curvolum;
        if (curvolum)
        {
            SingletonMono<ConfigControl>.instance.OpenVolume();
        }
        else
        {
            SingletonMono<ConfigControl>.instance.CloseVolume();
        }

        UpdateVolum();
    }

    void UpdateVolum()
    {
        // The flag is re-read from config after each change, so the icon shows the real volume,
        // not just the toggled value.
        curvolum = SingletonMono<ConfigControl>.instance.GetVolume() > 0;
        if (curvolum)
        {
            this.img_volume.sprite = this.spr_open;
        }
        else
        {
            this.img_volume.sprite = this.spr_close;
        }
    }
}
