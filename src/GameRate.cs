/*
 * Forwards a click through a private helper to SdkTools' GotoMarket call.
 */
using UnityEngine;

public class GameRate : MonoBehaviour
{
    public void OnClicked()
    {
        openAPPinMarket(Application.identifier);
    }
    void openAPPinMarket(string appid)
    {
        SingletonMono<SdkTools>.instance.GotoMarket();
    }
}
