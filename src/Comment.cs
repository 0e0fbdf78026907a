/*
 * Shows one comment row: a nickname or masked id, the comment text, and Visit, Add Friend and Send
 * Message buttons for the commenting account. InitAtOnce finds the children by name through the
 * CommentItemLabel keys, binds the buttons and subscribes to static level, friend-list and message
 * events, which OnDestroy removes again. Reset must run before any click or event handler, since
 * each of them reads AccountData. CommentData is a separate record parsed from JSON, with
 * field-wise equality.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;
public class BaseComment : Regist
{
	public Text Title;
	public Text ContentText;
	public Text AddFriendButtonTitle;
	public Text SendMessageButtonTitle;
	public Image NewMessageFlagImage;
	public Button VisitButton;
    public Button AddFriendButton;
	public Button SendMessageButton;
	public BestfitText VisitButtonTitle;
	public string Content;
    public AccountData AccountData;
	public override bool InitAtOnce()
	{
		// A true result from the base call passes straight through and skips all wiring; a false
		// one means the children are bound here.
		if(base.InitAtOnce())
		{
			return true;
		}
		Dictionary<string,Transform> ChildDic=new Dictionary<string, Transform>();
		Auxiliary.CompileDic(transform,ChildDic);
		Title=ChildDic[CommentItemLabel.Title].GetComponent<Text>();
		ContentText=ChildDic[CommentItemLabel.VisitButtonTitle].GetComponent<Text>();
		AddFriendButtonTitle=ChildDic[CommentItemLabel.AddFriendButtonTitle].GetComponent<Text>();
		SendMessageButtonTitle=ChildDic[CommentItemLabel.SendMessageButtonTitle].GetComponent<Text>();
		NewMessageFlagImage=ChildDic[CommentItemLabel.NewMessageFlagImage].GetComponent<Image>();
		VisitButton=ChildDic[CommentItemLabel.VisitButton].GetComponent<Button>();
        AddFriendButton=ChildDic[CommentItemLabel.AddFriendButton].GetComponent<Button>();
		SendMessageButton=ChildDic[CommentItemLabel.SendMessageButton].GetComponent<Button>();
		VisitButtonTitle=ChildDic[CommentItemLabel.Content].GetComponent<BestfitText>();
		VisitButtonTitle.VerticalMaxSize=20;
		LanguageManager.Add(AddFriendButtonTitle, new MulLanStr(LanguageLabel.CommentItem__AddFriend));
		LanguageManager.Add(SendMessageButtonTitle, new MulLanStr(LanguageLabel.CommentItem__SendMessage));
		// The content label mirrors the C_CostLab text now and again on every level change.
		ContentText.text=ResourceManager.Get<Text>(CanvasLabel.C_CostLab).text;
		VisitButton.onClick.AddListener(Visit);
		AddFriendButton.onClick.AddListener(OnAddFriendButtonClick);
		SendMessageButton.onClick.AddListener(OnSendMessageButtonClick);
		Manager.OnLevelChange+=OnLevelChange;
		FriendPanel.OnFriendListRefresh+=RefreshRelationship;
		MessagePanel.OnHaveNewMessage+=OnHaveNewMessage;
		MessagePanel.OnDontHaveNewMessage+=OnDontHaveNewMessage;
		return false;
	}
	void OnLevelChange(int level)
	{
		ContentText.text=ResourceManager.Get<Text>(CanvasLabel.C_CostLab).text;
	}
	void OnDestroy()
	{
		Manager.OnLevelChange-=OnLevelChange;
		FriendPanel.OnFriendListRefresh-=RefreshRelationship;
		MessagePanel.OnHaveNewMessage-=OnHaveNewMessage;
		MessagePanel.OnDontHaveNewMessage-=OnDontHaveNewMessage;
	}
	public virtual void Visit()
	{
		VisitManager.Visit(ConfigSource.SerialNumber,AccountData.SerialNumber);
	}
	/// <summary>
	/// Rebinds the row to an account. The new-message flag is cleared first and raised again only
	/// if FriendPanel reports a message from this account.
	/// </summary>
	public virtual void Reset(AccountData accountData,string content)
	{
		Content=content;
        AccountData=accountData;
        RefreshRelationship(FriendPanel.FriendAccountDatas);
        ExtensionComponent.SetActive(NewMessageFlagImage,false);
        if(FriendPanel.HaveNewMessage(accountData.SerialNumber))
        {
        	OnHaveNewMessage(accountData.SerialNumber);
        }
        // The player's own comment shows no buttons. Other rows show Visit plus Send Message for
        // friends or Add Friend for everyone else.
        if(accountData.SerialNumber==HttpManager.SerialNumber)
        {
        	ExtensionComponent.SetActive(VisitButton,false);
            ExtensionComponent.SetActive(AddFriendButton,false);
        	ExtensionComponent.SetActive(SendMessageButton,false);
        }
        else
        {
        	ExtensionComponent.SetActive(VisitButton,true);
        	if(FriendPanel.IsFriend(accountData.SerialNumber))
        	{
		    	ExtensionComponent.SetActive(AddFriendButton,false);
		        ExtensionComponent.SetActive(SendMessageButton,true);
        	}
        	else
        	{
        		ExtensionComponent.SetActive(AddFriendButton,true);
        		ExtensionComponent.SetActive(SendMessageButton,false);
        	}
        }
        if(!string.IsNullOrEmpty(accountData.Nickname))
        {
        	Title.text=accountData.Nickname;
        }
        else if(accountData.SerialNumber!=null&&accountData.SerialNumber.Length>=4)
        {
        	Title.text="****"+accountData.SerialNumber.Substring(accountData.SerialNumber.Length-4);
        }
        else
        {
			Title.text="****"+Random.Range(1000,10000);
        }
        VisitButtonTitle.text=content;
	}
    public void OnAddFriendButtonClick()
    {
        // The full-list check gates the request. The button stays non-interactable until either
        // callback turns it back on, so further taps are ignored while the request is pending.
        if(!FriendPanel.IsFriendFull(true))
        {
            AudioManager.PlayClip(ResourceLabel.BtnClip);
            AddFriendButton.interactable=false;
            HttpManager.ApplyBuddy(AccountData.SerialNumber,SendApplySucceed,SendApplyFailed);
        }
    }
    void SendApplyFailed()
    {
        AddFriendButton.interactable=true;
        Bubble.Show(null,Language.GetStr(LanguageLabel.PlazaroomMemberItem__ConnectError),null,null,null,null,true);
    }
    void SendApplySucceed()
    {
        AddFriendButton.interactable=true;
        Bubble.Show(null,Language.GetStr(LanguageLabel.PlazaroomMemberItem__SendApplySucceed),null,null,null,null,true);
        // Success hides the button but adds no friend locally; the row switches to Send Message
        // only through RefreshRelationship.
        ExtensionComponent.SetActive(AddFriendButton,false);
    }
    /// <summary>
    /// Only moves a row into the friend state; a list without this account leaves the buttons as
    /// they are.
    /// </summary>
    public void RefreshRelationship(List<AccountData> accountDatas)
    {
        if(IsFriend(accountDatas))
        {
        	ExtensionComponent.SetActive(AddFriendButton,false);
        	ExtensionComponent.SetActive(SendMessageButton,true);
        }
    }
    public bool IsFriend(List<AccountData> accountDatas)
    {
		// Matches by serial number against AccountData, so Reset must have run.
		return accountDatas.MyContains(item=>{return AccountData.SerialNumber==item.SerialNumber;});
    }
    public void OnSendMessageButtonClick()
    {
        AudioManager.PlayClip(ResourceLabel.BtnClip);
        MessagePanel.OpenPanel(AccountData);
    }
    /// <summary>
    /// Both message handlers receive every broadcast and act only on this row's serial number.
    /// </summary>
    public void OnHaveNewMessage(string serialNumber)
    {
    	if(serialNumber==AccountData.SerialNumber)
    	{
    		ExtensionComponent.SetActive(NewMessageFlagImage,true);
    	}
    }
    public void OnDontHaveNewMessage(string serialNumber)
    {
    	if(serialNumber==AccountData.SerialNumber)
    	{
    		ExtensionComponent.SetActive(NewMessageFlagImage,false);
    	}
    }
}
/// <summary>
/// Child object names used as keys into the dictionary filled by Auxiliary.CompileDic.
/// </summary>
public class CommentItemLabel
{
	public static string Title="Title";
    public static string VisitButtonTitle="VisitButtonTitle";
    public static string VisitButton="VisitButton";
    public static string Content="Content";
    public static string AddFriendButton="AddFriendButton";
    public static string AddFriendButtonTitle="AddFriendButtonTitle";
    public static string SendMessageButton="SendMessageButton";
	public static string SendMessageButtonTitle="SendMessageButtonTitle";
	public static string NewMessageFlagImage="NewMessageFlagImage";
}
/// <summary>
/// Comment record read from the JSON keys "s" for the serial, "c" for the content and "n" for the
/// nickname.
/// </summary>
public class CommentData
{
    public string SerialNumber;
    public string Content;
    public string NickName;
    public CommentData(JsonData jsonData)
    {
        SerialNumber=jsonData["s"].ToString();
        Content=jsonData["c"].ToString();
        NickName=jsonData["n"].ToString();
    }
    /// <summary>
    /// Two records are equal when serial, content and nickname all match as strings.
    /// </summary>
    public static bool operator ==(CommentData r1,CommentData r2)
    {
        if(r1.SerialNumber==r2.SerialNumber&&r1.Content==r2.Content&&r1.NickName==r2.NickName)
        {
            return true;
        }
        return false;
    }
    public static bool operator !=(CommentData r1,CommentData r2)
    {
        return !(r1==r2);
    }
    public override bool Equals (object obj)
    {
        return (CommentData)obj==this;
    }
    /// <summary>
    /// Summing the three string hashes gives equal records equal hashes, consistent with the
    /// operator.
    /// </summary>
    public override int GetHashCode()
    {
        return SerialNumber.GetHashCode()+Content.GetHashCode()+NickName.GetHashCode();
    }
}
