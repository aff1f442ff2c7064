/*
 * Wraps a Java plugin object on Android. Each method forwards to the Java method of the same name
 * through AndroidJavaObject.Call, and none returns a value here.
 */
using UnityEngine;

public class WalletElement : MonoBehaviour
{
    AndroidJavaObject aObj;
    string walletElement;

    /// <summary>
    /// The Java object is created only here, so the other methods need an instance built through
    /// this constructor; otherwise aObj is null.
    /// </summary>
    public WalletElement (string walletElement)
    {
        aObj = new AndroidJavaObject("com.vmax.unity.plugin.android.WalletElementPlugin",walletElement);
        this.walletElement=walletElement;
    }

    public void setWalletListener()
    {
        aObj.Call("setWalletListener");
    }
    
    public void setCallbackHandlerName(string callbackHandlerName)
    {
        aObj.Call("setCallbackHandlerName",callbackHandlerName);
    }
    
    public void getTotalVirtualCurrency()
    {
        aObj.Call("getTotalVirtualCurrency");
    }

    public void awardVirtualCurrency(string currency)
    {
        aObj.Call("awardVirtualCurrency",currency);
    }

    public void spendVirtualCurrency(string currency)
    {
        aObj.Call("spendVirtualCurrency",currency);
    }

    public void setCurrencyIcon(string drawableIconName)
    {
        aObj.Call("setCurrencyIcon",drawableIconName);
    }
}
