/*
 * Runs the add-friend panel: it shows one candidate account at a time and sends a friend
 * application for it. All widget references and the candidate list are static fields, so every
 * call works on the same state. RegistReference looks up the widgets, registers localized titles
 * and wires the buttons. ThirdInit and ClosePanel request the server's recommended list. Search
 * replaces that list with nickname matches, and a successful application removes the shown account
 * and moves to the next one. The success callback writes TipText, so it relies on RegistReference
 * having filled the fields.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AddFriendPanel : Regist
{
    /// <summary>
    /// Only stores the fetched list. The nickname label changes later, when OpenPanel calls
    /// ResetRecommendStatus.
    /// </summary>
    public override void ThirdInit()
    {
      AddFriendPanel.RefreshRecommendBuddyList();
    }

    public override void RegistReference()
    {
      AddFriendPanel.Title = ResourceManager.Get<Text>(CanvasLabel.AG_Title, true);
      AddFriendPanel.SearchButtonTitle = ResourceManager.Get<Text>(CanvasLabel.AG_SearchButtonTitle, true);
      AddFriendPanel.TipText = ResourceManager.Get<Text>(CanvasLabel.AG_TipText, true);
      AddFriendPanel.NicknameText = ResourceManager.Get<Text>(CanvasLabel.AG_NicknameText, true);
      AddFriendPanel.ChangeButtonUnderline = ResourceManager.Get<Text>(CanvasLabel.AG_ChangeButtonUnderline, true);
      AddFriendPanel.ApplyButtonTitle = ResourceManager.Get<Text>(CanvasLabel.AG_ApplyButtonTitle, true);
      AddFriendPanel.ApplyButton = ResourceManager.Get<Button>(CanvasLabel.AG_ApplyButton, true);
      AddFriendPanel.SearchButton = ResourceManager.Get<Button>(CanvasLabel.AG_SearchButton, true);
      AddFriendPanel.ChangeButton = ResourceManager.Get<Button>(CanvasLabel.AG_ChangeButton, true);
      AddFriendPanel.CloseButton = ResourceManager.Get<Button>(CanvasLabel.AG_CloseButton, true);
      AddFriendPanel.AddFriendPanelMask = ResourceManager.Get(CanvasLabel.AG_AddFriendPanelMask, true);
      AddFriendPanel.InputField = ResourceManager.Get<InputField>(CanvasLabel.AG_InputField, true);
      // The change button's title is read from a Text on the button's own GameObject, so that
      // component must sit there.
      AddFriendPanel.ChangeButtonTitle = AddFriendPanel.ChangeButton.GetComponent<Text>();
      AddFriendPanel.InputField.image.sprite = ResourceManager.LoadSprite(ResourceLabel.Expression_InputField, Folder.Scene);
      // Builds the mask's fade tween (0 to 1 over 0.25). OpenPanel plays it forward and ClosePanel
      // plays it back.
      AddFriendPanel.AddFriendPanelMask.CreateTweenCG(0.0f, 1f, 0.25f, false, true, Curve.EaseOutQuad);
      LanguageManager.Add(AddFriendPanel.Title, new object[1]
      {
        new MulLanStr(LanguageLabel.UI__AG_Title)
      });
      LanguageManager.Add(AddFriendPanel.SearchButtonTitle, new object[1]
      {
        new MulLanStr(LanguageLabel.UI__AG_SearchButtonTitle)
      });
      LanguageManager.Add(AddFriendPanel.ApplyButtonTitle, new object[1]
      {
        new MulLanStr(LanguageLabel.UI__AG_ApplyButtonTitle)
      });
      // Apply and Change go to instance methods on this object, while Search and Close go to
      // static methods.
      AddFriendPanel.ApplyButton.onClick.AddListener(new UnityAction(this.OnApplyButtonClick));
      AddFriendPanel.SearchButton.onClick.AddListener(new UnityAction(AddFriendPanel.Search));
      AddFriendPanel.ChangeButton.onClick.AddListener(new UnityAction(this.OnChangeButtonClick));
      AddFriendPanel.CloseButton.onClick.AddListener(new UnityAction(AddFriendPanel.ClosePanel));
    }

    /// <summary>
    /// Makes the first list entry the current candidate. With an empty list it clears the name and
    /// sets the candidate to null, so Apply shows a bubble instead of sending. It also disables
    /// Change, so OnChangeButtonClick is not reached with nothing to pick.
    /// </summary>
    private static void ResetRecommendStatus()
    {
      if (AddFriendPanel.RecommendDatas.Count > 0)
      {
        AddFriendPanel.NicknameText.text = AddFriendPanel.RecommendDatas[0].Nickname;
        AddFriendPanel.CurrentRecommendData = AddFriendPanel.RecommendDatas[0];
        AddFriendPanel.ChangeButton.interactable = true;
      }
      else
      {
        AddFriendPanel.NicknameText.text = string.Empty;
        AddFriendPanel.CurrentRecommendData = null;
        AddFriendPanel.ChangeButton.interactable = false;
      }
    }

    private static void RefreshRecommendBuddyList()
    {
      // The failure callback does nothing, so RecommendDatas keeps its previous contents.
      HttpManager.GetRecommendBuddyList(new Action<List<AccountData>>(AddFriendPanel.RefreshRecommendSucceedCallback), () => { });
    }

    /// <summary>
    /// Replaces the list but leaves the shown nickname and CurrentRecommendData alone until the
    /// next ResetRecommendStatus.
    /// </summary>
    private static void RefreshRecommendSucceedCallback(List<AccountData> accountDatas)
    {
      AddFriendPanel.RecommendDatas = accountDatas;
      AddFriendPanel.TipText.text = Language.GetStr(LanguageLabel.UI__AG_TipTitle0);
    }

    public static void OpenPanel()
    {
      AddFriendPanel.TipText.text = Language.GetStr(LanguageLabel.UI__AG_TipTitle0);
      AddFriendPanel.ChangeButtonTitle.text = Language.GetStr(LanguageLabel.UI__AG_ChangeButtonTitle);
      AddFriendPanel.ResetRecommendStatus();
      // Scales the underline horizontally to match the localized title's width. For example, a
      // title 120 wide over an underline 100 wide gives a scale of 1.2.
      float preferredWidth = AddFriendPanel.ChangeButtonTitle.preferredWidth;
      float width = AddFriendPanel.ChangeButtonUnderline.rectTransform.rect.width;
      float setScaleX = preferredWidth / width;
      AddFriendPanel.ChangeButtonUnderline.transform.SetLocalScaleX(setScaleX);
      AddFriendPanel.AddFriendPanelMask.TweenForCG();
    }

    public static void ClosePanel()
    {
      AudioManager.PlayClip(ResourceLabel.CloseClip);
      AddFriendPanel.AddFriendPanelMask.TweenBacCG();
      // Refetching here discards any search result, so the next open shows recommendations again.
      AddFriendPanel.RefreshRecommendBuddyList();
      AddFriendPanel.InputField.text = string.Empty;
    }

    /// <summary>
    /// Empty input only shows a bubble. Otherwise Apply stays disabled until a search callback
    /// runs, so no application goes out for a candidate that is about to be replaced.
    /// </summary>
    private static void Search()
    {
      if (string.IsNullOrEmpty(AddFriendPanel.InputField.text))
      {
        Bubble.Show(null, Language.GetStr(LanguageLabel.UI__AG_SearchNameEmpty), null, null, null, null, true);
      }
      else
      {
        AudioManager.PlayClip(ResourceLabel.BtnClip);
        AddFriendPanel.ApplyButton.interactable = false;
        HttpManager.SearchBuddyByNickname(AddFriendPanel.InputField.text, new Action<List<AccountData>>(AddFriendPanel.OnSearchSucceed), new Action(AddFriendPanel.OnSearchFailed));
      }
    }

    /// <summary>
    /// Re-enables Apply and shows the no-result tip. It then shows the first entry of the list as
    /// it stands, which is still the previous recommendations or the last search result.
    /// </summary>
    private static void OnSearchFailed()
    {
      AddFriendPanel.ApplyButton.interactable = true;
      AddFriendPanel.TipText.text = Language.GetStr(LanguageLabel.UI__AG_TipTitle1);
      AddFriendPanel.ResetRecommendStatus();
    }

    /// <summary>
    /// An empty result is handled exactly like a failed request.
    /// </summary>
    private static void OnSearchSucceed(List<AccountData> accountDatas)
    {
      if (accountDatas.Count > 0)
      {
        AddFriendPanel.ApplyButton.interactable = true;
        AddFriendPanel.TipText.text = Language.GetStr(LanguageLabel.UI__AG_TipTitle2);
        AddFriendPanel.RecommendDatas = accountDatas;
        AddFriendPanel.CurrentRecommendData = AddFriendPanel.RecommendDatas[0];
        AddFriendPanel.NicknameText.text = AddFriendPanel.CurrentRecommendData.Nickname;
        AddFriendPanel.ChangeButton.interactable = true;
      }
      else
        AddFriendPanel.OnSearchFailed();
    }

    /// <summary>
    /// A null candidate reuses the empty-search message. When IsFriendFull(true) reports a full
    /// friend list, nothing is sent.
    /// </summary>
    private void OnApplyButtonClick()
    {
      if (AddFriendPanel.CurrentRecommendData == null)
        Bubble.Show(null, Language.GetStr(LanguageLabel.UI__AG_SearchNameEmpty), null, null, null, null, true);
      else if (!FriendPanel.IsFriendFull(true))
      {
        AddFriendPanel.ApplyButton.interactable = false;
        AudioManager.PlayClip(ResourceLabel.BtnClip);
        HttpManager.ApplyBuddy(AddFriendPanel.CurrentRecommendData.SerialNumber, new Action(this.ApplySucceed), new Action(this.ApplyFailed));
      }
    }

    private void ApplySucceed()
    {
      AddFriendPanel.ApplyButton.interactable = true;
      Bubble.Show(null, Language.GetStr(LanguageLabel.UI__AG_SendApplySucceed), null, null, null, null, true);
      // Dropping the applied account makes ResetRecommendStatus show the next entry, or clear the
      // panel if none are left.
      AddFriendPanel.RecommendDatas.Remove(AddFriendPanel.CurrentRecommendData);
      AddFriendPanel.ResetRecommendStatus();
    }

    private void ApplyFailed()
    {
      AddFriendPanel.ApplyButton.interactable = true;
      Bubble.Show(null, Language.GetStr(LanguageLabel.UI__AG_ConnectError), null, null, null, null, true);
    }

    private void OnChangeButtonClick()
    {
      AudioManager.PlayClip(ResourceLabel.BtnClip);
      // Picks an entry through Roll. ResetRecommendStatus and OnSearchSucceed enable this button
      // only when the list has entries.
      AddFriendPanel.CurrentRecommendData = AddFriendPanel.RecommendDatas.Roll<AccountData>();
      AddFriendPanel.NicknameText.text = AddFriendPanel.CurrentRecommendData.Nickname;
    }

    public static Text Title;
    public static Text SearchButtonTitle;
    public static Text TipText;
    public static Text NicknameText;
    public static Text ChangeButtonUnderline;
    public static Text ApplyButtonTitle;
    public static Text ChangeButtonTitle;
    public static Button ApplyButton;
    public static Button SearchButton;
    public static Button ChangeButton;
    public static Button CloseButton;
    public static Transform AddFriendPanelMask;
    /// <summary>
    /// The candidates the panel shows, taken either from the server's recommendations or from the
    /// latest search.
    /// </summary>
    private static List<AccountData> RecommendDatas = new List<AccountData>();
    public static InputField InputField;
    /// <summary>
    /// The account Apply sends to. It is null while the list is empty.
    /// </summary>
    private static AccountData CurrentRecommendData;
}
