/*
 * Routes purchases through an Android Java helper that replies to this object by its name; Init
 * must run first, Pay remembers the pack name, and OnPayResult uses it to run that pack's purchase
 * callback when the first '|'-separated field is "9000", or re-enables the pay card otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class AliplayManager : UnitySingleton<AliplayManager>
{
    AndroidJavaObject androidUnityTool;
    string packName;

    public void Init()
    {
        androidUnityTool = new AndroidJavaObject("com.valsanor.unity.UnityTool");

        androidUnityTool.Call("setResponseGameObject", name);

        IAPManager.Inited = true;
    }

    public void Pay(string id, string packName)
    {
        // The id must contain 'a'; everything before its first 'a' is dropped.
        int c_Index = id.IndexOf('a');
        id = id.Substring(c_Index);

        this.packName = packName;

        androidUnityTool.Call("pay", WWW.UnEscapeURL(id));
    }

    public void OnPayResult(string result)
    {
        if(result.Split('|')[0] == "9000")
        {
            IAPManager.BuyProductCallbackDictionary[packName].Invoke();
            
            PayCard.Hide();
        }
        else
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.IAP__PurchaseFail), null, null, null, null, true);
            ResourceManager.Get<CanvasGroup>(CanvasLabel.AK_PayCard, true).interactable = true;
        }
    }
}
