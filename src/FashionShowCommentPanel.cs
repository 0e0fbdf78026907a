/*
 * Runs a static comment panel for one fashion show. RegistReference wires the widgets, localised
 * labels, fade tween and scroll callback once, and ShowPanel resets state for a show and fades in.
 * Comments load in pages: OnGetNextItem spawns the buffered entry at currentCommentIndex and, when
 * the buffer is used up, requests page currentCommentPage. The requesting flag keeps only one
 * request in flight. Sending disables the button until the request ends and, on success, rebuilds
 * the panel from page 0.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Cell = System.Collections.Generic.Dictionary<string, string>;
using Store = System.Collections.Generic.Dictionary<string, string>;
using DataDictionary = System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, string>>;
using EventDelegate = UIEventListener.VoidDelegate;

public class FashionShowCommentPanel : Regist
{
	//ui
	static Text NicknameTitle;
	static Text ContentTitle;
	static Text Title;
	static Text CloseButtonText;
	static Text SendCommentButtonText;
	static Text Placeholder;
	
	static Button CloseButton;
	static Button SendCommentButton;
	static Transform Mask;
	static InputField commentInputField;
	static VirtualScrollRectPlus VirtualScrollRectPlus;

	//param
	static int currentCommentPage;
	/// <summary>
	/// This is the position in commentDatas of the next comment to spawn.
	/// </summary>
	static int currentCommentIndex;
	static bool requesting;
	/// <summary>
	/// The panel keeps the last request so that reset and close can set its disable flag.
	/// </summary>
	static ShowCommentsHttp commentDataHttp;
	static GetFashionShowData showData;

	public override void RegistReference ()
	{
		base.RegistReference ();
		NicknameTitle = ResourceManager.Get<Text>(CanvasLabel.Ph_NicknameTitle, true);
		ContentTitle = ResourceManager.Get<Text>(CanvasLabel.Ph_ContentTitle, true);
		Title = ResourceManager.Get<Text>(CanvasLabel.Ph_Title, true);
		CloseButtonText = ResourceManager.Get<Text>(CanvasLabel.Ph_CloseButtonText, true);
		SendCommentButtonText = ResourceManager.Get<Text>(CanvasLabel.Ph_SendCommentButtonText, true);
		Placeholder = ResourceManager.Get<Text>(CanvasLabel.Ph_Placeholder, true);

		CloseButton = ResourceManager.Get<Button>(CanvasLabel.Ph_CloseButton, true);
		SendCommentButton = ResourceManager.Get<Button>(CanvasLabel.Ph_SendCommentButton, true);
		Mask = ResourceManager.Get(CanvasLabel.Ph_CommentMask, true);
		commentInputField = ResourceManager.Get<InputField>(CanvasLabel.Ph_InputField, true);
		VirtualScrollRectPlus = ResourceManager.Get<VirtualScrollRectPlus>(CanvasLabel.Ph_ScrollRect, true);

		LanguageManager.Add (Title, new MulLanStr(LanguageLabel.UI__Ph_Tit));
		LanguageManager.Add (NicknameTitle, new MulLanStr (LanguageLabel.UI__Ph_NicknameTitle));
		LanguageManager.Add (ContentTitle, new MulLanStr (LanguageLabel.UI__Ph_ContentTitle));
		LanguageManager.Add (CloseButtonText, new MulLanStr (LanguageLabel.UI__Ph_CloseLab));
		LanguageManager.Add (SendCommentButtonText, new MulLanStr (LanguageLabel.UI__Ph_CommentLab));
		LanguageManager.Add (Placeholder, new MulLanStr (LanguageLabel.UI__Ph_Placeholder));

		Mask.CreateTweenCG (0f, 1f, 0.25f, false, true, Curve.EaseOutQuad);

		VirtualScrollRectPlus.Init(1,1000000);
		// OnGetNextItem always returns null. It creates comments through
		// ResourceManager.GetShowComment and tracks them in commentItems.
		VirtualScrollRectPlus.OnGetNextItem += OnGetNextItem;

		CloseButton.onClick.AddListener(OnCloseButtonClick);
		SendCommentButton.onClick.AddListener(OnSendCommentButtonClick);
	}
	public static void ShowPanel(GetFashionShowData data)
	{
		ResetPanel(data);
		Mask.TweenForCG();
	}
	static void ResetPanel(GetFashionShowData data)
	{
		showData = data;
		// Clearing requesting after flagging the old request lets the page-0 fetch below go out
		// even while an older one is pending.
		if(commentDataHttp != null){
			commentDataHttp.disable = true;
		}
		requesting = false;
		currentCommentPage = 0;
		currentCommentIndex = 0;
		commentDatas = new List<ShowCommentData>();
		// Spawned comment objects are destroyed at once before the list is replaced.
		foreach (ShowComment item in commentItems) {
			UnityEngine.Object.DestroyImmediate(item.gameObject);
		}
		commentItems = new List<ShowComment>();
		commentInputField.text = string.Empty;
		// Because commentDatas is empty here, this call takes the else branch and requests page 0.
		OnGetNextItem(0);
	}
	public static void HidePanel()
	{
		Mask.TweenBacCG();
	}
	static void OnCloseButtonClick()
	{
		if(commentDataHttp != null){
			commentDataHttp.disable = true;
		}
		AudioManager.PlayClip(ResourceLabel.CloseClip);
		HidePanel();
	}

	static List<ShowCommentData> commentDatas = new List<ShowCommentData>();
	static List<ShowComment> commentItems = new List<ShowComment>();
	static VirtualScrollRectItem OnGetNextItem(int index)
	{
		// The index argument is ignored; position comes from currentCommentIndex. For example,
		// with 3 buffered entries and an index of 3, the next page is requested.
		if(commentDatas.Count > currentCommentIndex){
			ShowCommentData data = commentDatas[currentCommentIndex];
			ShowComment item = ResourceManager.GetShowComment(data);
			commentItems.Add(item);
			currentCommentIndex++;
			return null;
		}else{
			GetCommentData();
			return null;
		}
	}
	static void OnSendCommentButtonClick()
	{
		AudioManager.PlayClip(ResourceLabel.BtnClip);
		SendComment();
	}
	static void SendComment ()
	{
		string text = commentInputField.text;
		// A rejected text returns before the button is disabled, so the button stays usable.
		if(text.ContainSensitiveWord()){
			Bubble.Show (null, Language.GetStr(LanguageLabel.Common__ContainSensitiveWord), null, null, null, null, true);
			return;
		}

		// Both the success and the fail callbacks re-enable the button.
		SendCommentButton.interactable = false;
		long id = HttpManager.GetPlayerId ();
		CommentShowHttp.Comment (id, showData.showId, text, OnSendCommentSuccees, OnSendCommentFail);
	}
	static void OnSendCommentSuccees ()
	{
		commentInputField.text = string.Empty;
		SendCommentButton.interactable = true;
		// Reloads from page 0, so the list is rebuilt including the new comment.
		ResetPanel(showData);

		CommentRewardManager.GetReward();
	}
	static void OnSendCommentFail ()
	{
		SendCommentButton.interactable = true;
	}
	static void GetCommentData ()
	{
		// Calls made while a request is pending do nothing.
		if(requesting) return;
		requesting = true;
		commentDataHttp = ShowCommentsHttp.Get(currentCommentPage, showData.showId, OnGetCommentDataSuccess, OnGetCommentDataFail);
	}
	static void OnGetCommentDataSuccess (object obj)
	{
		requesting = false;
		// The page advances only on success. After a failure, the next call retries the same page.
		currentCommentPage++;
		List<ShowCommentData> datas = (List<ShowCommentData>)obj;
		foreach (var item in datas) {
			// Entries are deduplicated by id, so pages that overlap add no repeats.
			commentDatas.AddUnique(item,(data0 ,data1)=>data0.id == data1.id);
		}
		// Fills the empty list up to five. For example, if the first page brings 3 entries, three
		// calls spawn them, the fourth requests page 1, and the fifth returns because requesting
		// is set.
		if(commentItems.Count == 0 && datas.Count > 0){
			OnGetNextItem(0);
			OnGetNextItem(0);
			OnGetNextItem(0);
			OnGetNextItem(0);
			OnGetNextItem(0);
		}
	}

	static void OnGetCommentDataFail ()
	{
		// A failure only clears the flag and keeps the page number and buffered data.
		requesting = false;
	}
}
