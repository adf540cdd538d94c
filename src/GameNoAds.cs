/*
 * Exposes one public click handler, OnClickedCloseBanner, whose body is empty.
 */
using UnityEngine;

public class GameNoAds : MonoBehaviour
{
    public void OnClickedCloseBanner()
    {
    }
    
}
