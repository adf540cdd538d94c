// Stand-in of billing and the redemption-code server, which cannot be had here: every purchase answers
// unpaid and every code is refused. Nothing is bought and no code, date or setting passes either.
using System;
using UnityEngine;

public class Purchaser : MonoBehaviour
{
    public class ProductValue
    {
        public string id;
        public float price;
    }

    public static event Action eventUpdateAllMonetary;

    int allMonetary;

    public ProductValue[] GetAllProduct()
    {
        return new ProductValue[]
        {
            new ProductValue { id = "ball_10", price = 1 },
            new ProductValue { id = "ball_60", price = 6 },
            new ProductValue { id = "ball_150", price = 12 },
        };
    }

    public void BuyProductID(ProductValue product)
    {
        Debug.Log("Billing: " + product.id + " unpaid");
        Answer("支付未完成");
    }

    public void UseRedemptionCode(string code)
    {
        Debug.Log("Redemption server: refused \"" + code + "\"");
        Answer("兑换码无效");
    }

    /// <summary>The loading overlay while the request runs, then the server's answer.</summary>
    void Answer(string message)
    {
        SingletonMono<UIPanelManager>.instance.OpenPanel(PanelName.LoadingPanel, 1f);
        SingletonMono<UIPanelManager>.instance.OpenPanel(PanelName.Alert, message);
    }

    /// <summary>The total paid, 0 here.</summary>
    public int GetAllMonetary()
    {
        return allMonetary;
    }

    /// <summary>For tests only: records a payment as the billing server would.</summary>
    public void SetAllMonetary(int value)
    {
        allMonetary = value;
        if (eventUpdateAllMonetary != null) eventUpdateAllMonetary();
    }
}
