/*
 * One store row, bound to a Purchaser product by SetValue. It starts a purchase only when the
 * SDK's "pay_estimate" state allows payments.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreItem : MonoBehaviour
{
    Purchaser.ProductValue product;
    public Text text_productName;
    public Text text_productDesc;
    public Text text_price;

    public void SetValue(Purchaser.ProductValue _product)
    {
        product = _product;
        // The price is shown as stored, prefixed with the full-width ￥ sign.
        text_price.text = string.Format("￥{0}", product.price);
    }

    public void OnClickedBuy()
    {
        if (PayState())
        {
            SingletonMono<Purchaser>.instance.BuyProductID(product);
        }
    }


    /// <summary>
    /// When "pay_estimate" is off, an alert with text id 36 opens and the purchase does not start.
    /// </summary>
    bool PayState()
    {
        if (!SingletonMono<SdkTools>.instance.ShowState("pay_estimate"))
        {
            SingletonMono<UIPanelManager>.instance.OpenPanel(PanelName.Alert, SingletonMono<LanguageManager>.instance.GetTextById("36"));

            return false;
        }

        return true;
    }
}
