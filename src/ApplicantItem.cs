/*
 * Represents one row in a virtual scroll list of pending friend applications. Init resolves child
 * widgets by name and wires the buttons, and Reset binds an account each time the row is reused.
 * Accept and refuse send server requests with their button disabled until the reply arrives. On
 * success the row passes itself to FriendPanel.SaveApplicantItem, and an accepted account is also
 * added as a friend. Visit closes the friend panel and reopens it when the visit to the garden
 * ends.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ApplicantItem : VirtualScrollRectItem
{
    public override bool Init()
    {
      // When base.Init returns true, this returns true at once and skips the lookups and listener
      // wiring below.
      if (base.Init())
        return true;
      Dictionary<string, Transform> dictionary = new Dictionary<string, Transform>();
      // The lookups below index by ApplicantItemLabel names and throw KeyNotFoundException if
      // CompileDic did not add that name.
      Auxiliary.CompileDic(this.transform, dictionary, true);
      this.NicknameTitle = dictionary[ApplicantItemLabel.Nickname].GetComponent<Text>();
      this.ContentTitle = dictionary[ApplicantItemLabel.Content].GetComponent<Text>();
      this.VisitButtonTitle = dictionary[ApplicantItemLabel.VisitButtonTitle].GetComponent<Text>();
      this.AcceptButtonText = dictionary[ApplicantItemLabel.AcceptButtonText].GetComponent<Text>();
      this.RefuseButtonText = dictionary[ApplicantItemLabel.RefuseButtonText].GetComponent<Text>();
      this.VisitButton = dictionary[ApplicantItemLabel.VisitButton].GetComponent<Button>();
      this.AcceptButton = dictionary[ApplicantItemLabel.AcceptButton].GetComponent<Button>();
      this.RefuseButton = dictionary[ApplicantItemLabel.RefuseButton].GetComponent<Button>();
      LanguageManager.Add(this.AcceptButtonText, new object[1]
      {
        new MulLanStr(LanguageLabel.ApplicantItem__Accept)
      });
      LanguageManager.Add(this.RefuseButtonText, new object[1]
      {
        new MulLanStr(LanguageLabel.ApplicantItem__Deny)
      });
      this.VisitButton.onClick.AddListener(new UnityAction(this.OnVisitButtonClick));
      this.AcceptButton.onClick.AddListener(new UnityAction(this.OnAcceptButtonClick));
      this.RefuseButton.onClick.AddListener(new UnityAction(this.OnRefuseButtonClick));
      // The visit title copies the text of the C_CostLab label. The OnLevelChange handler copies
      // it again on every level change, and because that lambda captures this row, it stays
      // subscribed while the event holds it.
      this.VisitButtonTitle.text = ResourceManager.Get<Text>(CanvasLabel.C_CostLab, true).text;
      Manager.OnLevelChange += level => this.VisitButtonTitle.text = ResourceManager.Get<Text>(CanvasLabel.C_CostLab, true).text;
      return false;
    }

    public void Reset(AccountData accountData)
    {
      this.AccountData = accountData;
      this.NicknameTitle.text = accountData.Nickname;
      // The second line shows the time since the account's last login, formatted by HttpManager.
      this.ContentTitle.text = HttpManager.GetTimespanAndTransfer(accountData.LastLoginDate);
    }

    public void OnVisitButtonClick()
    {
      FriendPanel.CloseRootFriendPanel();
      // A CounterAction with count 1, bound to OnExitVisteeGarden, reopens the root friend panel
      // after leaving the visited garden.
      CounterAction counterAction = new CounterAction(new Action(FriendPanel.OpenRootFriendPanel), 1);
      counterAction.Bind(ref VisitManager.OnExitVisteeGarden);
      VisitManager.Visit(ConfigSource.SerialNumber, this.AccountData.SerialNumber);
    }

    public void OnAcceptButtonClick()
    {
      // Nothing is sent when the player's own friend list is full.
      if (FriendPanel.IsFriendFull(true))
        return;
      AudioManager.PlayClip(ResourceLabel.BtnClip);
      this.AcceptButton.interactable = false;
      HttpManager.AcceptApplicant(this.AccountData.SerialNumber, new Action<JsonData>(this.AcceptApplicantSucceed), new Action(this.AcceptApplicantFailed));
    }

    public void AcceptApplicantFailed()
    {
      this.AcceptButton.interactable = true;
      Bubble.Show(null, Language.GetStr(LanguageLabel.ApplicantItem__ConnectError), null, null, null, null, true);
    }

    public void AcceptApplicantSucceed(JsonData jsonData)
    {
      this.AcceptButton.interactable = true;
      // The reply carries an error code. If either side's friend list is full, a message is shown
      // and the row stays. Any other code is treated as acceptance.
      if ((int) jsonData[ResultCode.Error] == ResultCode.FriendFullSelf)
      {
        Bubble.Show(null, Language.GetStr(LanguageLabel.ApplicantItem__FriendFullSelf), null, null, null, null, true);
      }
      else
      {
        if ((int) jsonData[ResultCode.Error] == ResultCode.FriendFullOther)
        {
          Bubble.Show(null, Language.GetStr(LanguageLabel.ApplicantItem__FriendFullOther), null, null, null, null, true);
        }
        else
        {
          Bubble.Show(null, Language.GetStr(LanguageLabel.ApplicantItem__AcceptFriendSucceed), null, null, null, null, true);
          // The row is handed back before the account is added to the friend list.
          FriendPanel.SaveApplicantItem(this);
          FriendPanel.AddFriendItem(this.AccountData);
        }
      }
    }

    public void OnRefuseButtonClick()
    {
      AudioManager.PlayClip(ResourceLabel.BtnClip);
      this.RefuseButton.interactable = false;
      HttpManager.DeleteBuddy(this.AccountData.SerialNumber, new Action(this.RefuseApplicantSucceed), new Action(this.RefuseApplicantFailed));
    }

    public void RefuseApplicantFailed()
    {
      this.RefuseButton.interactable = true;
      Bubble.Show(null, Language.GetStr(LanguageLabel.ApplicantItem__ConnectError), null, null, null, null, true);
    }

    /// <summary>
    /// A refusal goes through DeleteBuddy, and on success the row is recycled without adding a
    /// friend.
    /// </summary>
    public void RefuseApplicantSucceed()
    {
      this.RefuseButton.interactable = true;
      FriendPanel.SaveApplicantItem(this);
    }

    public Text NicknameTitle;
    public Text ContentTitle;
    public Text VisitButtonTitle;
    public Text AcceptButtonText;
    public Text RefuseButtonText;
    public Button VisitButton;
    public Button AcceptButton;
    public Button RefuseButton;
    public AccountData AccountData;
}
