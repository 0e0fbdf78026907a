/*
 * A static panel for choosing a payment channel. Init wires the buttons once. Show fades the panel
 * in and stores the callback to run. Each channel button records its channel in
 * IAPManager.PayChannel, locks the panel and runs that callback. Hide fades the panel out and
 * clears the callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PayCard {
    public static Action onPayChannelSelect;
    private static bool inited = false;

    public static void Init() {

        // Without this guard, a second Init would add every listener again, and each click would
        // then run its handler twice.
        if (inited) { return; }
        inited = true;

        ResourceManager.Get<CanvasGroup>(CanvasLabel.AK_PayCard).CreateTweenCG(
            1, 0.25f, false, true
            );

        ResourceManager.Get<Button>(CanvasLabel.AK_Alipay).onClick.AddListener(OnAlipayClick);
        ResourceManager.Get<Button>(CanvasLabel.AK_WXPay).onClick.AddListener(OnWXPayClick);
        ResourceManager.Get<Button>(CanvasLabel.AK_Close).onClick.AddListener(Hide);

        LanguageManager.Add(
            ResourceManager.Get<Text>(CanvasLabel.AK_Desc),
            new MulLanStr(LanguageLabel.UI__AK_Desc));


    }

    public static void Show(Action callback) {
        ResourceManager.Get<CanvasGroup>(CanvasLabel.AK_PayCard).interactable = true;
        ResourceManager.Get(CanvasLabel.AK_PayCard).TweenForCG();
        // Each Show replaces the previous callback, so only the latest one runs.
        onPayChannelSelect = callback;
    }
    public static void Hide() {
        AudioManager.PlayClip(ResourceLabel.BtnClip);
        ResourceManager.Get(CanvasLabel.AK_PayCard).TweenBacCG();
        onPayChannelSelect = null;
    }

    // 点击支付宝
    private static void OnAlipayClick() {
        AudioManager.PlayClip(ResourceLabel.BtnClip);
        IAPManager.PayChannel = PayChannel.AliPay;
        // Locking the panel stops a second channel pick while the callback runs. Show makes the
        // panel interactable again.
        ResourceManager.Get<CanvasGroup>(CanvasLabel.AK_PayCard).interactable = false;
        // PayChannel is set just before this call, so the callback can read which channel was
        // chosen.
        onPayChannelSelect();
    }

    // 点击微信
    private static void OnWXPayClick() {
        AudioManager.PlayClip(ResourceLabel.BtnClip);
        IAPManager.PayChannel = PayChannel.WXPay;
        ResourceManager.Get<CanvasGroup>(CanvasLabel.AK_PayCard).interactable = false;
        onPayChannelSelect();
    }
}
