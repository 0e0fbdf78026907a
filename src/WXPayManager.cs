/*
 * Starts a payment through an Android Java class and receives its answer on a hidden, persistent
 * GameObject. Pay remembers packName, which OnPayResult later uses on success as the key into
 * IAPManager.BuyProductCallbackDictionary.
 */
using System;
using UnityEngine;
using UnityEngine.UI;  

public class WXPayManager : MonoBehaviour {
    private static bool inited = false;
    private static GameObject go;
    
    public static void Pay(string pid, string packName)
    {
        if (!inited)
        {
            inited = true;
            // The Java side is given this object's name so it can send OnPayResult back, and
            // DontDestroyOnLoad keeps the object across scene loads.
            go = new GameObject("WXPayManagerGo");
            go.AddComponent<WXPayManager>();
            DontDestroyOnLoad(go);
        }
        WXPayManager.packName = packName;

        AndroidJavaObject obj = new AndroidJavaObject("com.valsanor.unity.UnityTool");
        obj.Call("setResponseGameObject", go.name);
        obj.Call("payWX", pid, "YOUR_WECHAT_APP_ID");
    }

    public void OnPayResult(string result)
    {
        // Any result other than exactly "success" shows the failure bubble and makes the pay card
        // interactable again.
        if (result == "success")
        {
            IAPManager.BuyProductCallbackDictionary[packName].Invoke();
            PayCard.Hide();
        }
        else
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.IAP__PurchaseFail), null , null , null , null , true);
            ResourceManager.Get<CanvasGroup>(CanvasLabel.AK_PayCard, true).interactable = true;
        }
    }

    private static String packName;
}
