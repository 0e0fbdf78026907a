/*
 * Binds one purchasable item entry to its UI. Init finds the icons, buy button, label and box
 * button by child name, takes the item from PlayerManager.CloseItemDictionary by id, and lets the
 * item fill the icons and buy button. It then hides the buy button so the whole box acts as the
 * click target. An already bought item gets a non-interactable box and visible bought text.
 * Clicking an unbought box opens its buy panel and refreshes the edit page's total cost through
 * the first callback.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Cell = System.Collections.Generic.Dictionary<string, string>;
using Store = System.Collections.Generic.Dictionary<string, string>;
using DataDictionary = System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, string>>;
using EventDelegate = UIEventListener.VoidDelegate;

public class FashionShowCloseItem
{
	Image Icon1;
	Image Icon2;
	Image Icon3;

	Button BuyButton;
	TextPlus  BuyButtonText;

	public Text Text;
	public Button BoxButton;
	public Transform Transform;
	public CloseItem CloseItem;

	public void Init(int closeID, Transform fashionShowCloseItem)
	{
		Dictionary<string, Transform> dict = new Dictionary <string, Transform>();
		Auxiliary.CompileDic(fashionShowCloseItem, dict, true);

		Icon1 = dict[FashionShowCloseItemLabel.Icon1].GetComponent<Image>();
		Icon2 = dict[FashionShowCloseItemLabel.Icon2].GetComponent<Image>();
		Icon3 = dict[FashionShowCloseItemLabel.Icon3].GetComponent<Image>();

		BuyButton = dict[FashionShowCloseItemLabel.BuyButton].GetComponent<Button>();
		// The box button is read from the FashionShowCloseItem key of the same dictionary.
		BoxButton = dict[FashionShowCloseItemLabel.FashionShowCloseItem].GetComponent<Button>();
		BuyButtonText = dict[FashionShowCloseItemLabel.BuyButtonText].GetComponent<TextPlus>();
		Text = dict[FashionShowCloseItemLabel.Text].GetComponent<Text>();

		Transform = fashionShowCloseItem;
		LanguageManager.Add (Text, new MulLanStr (LanguageLabel.UI__Pg_Bought));


		// The dictionary indexer throws KeyNotFoundException when closeID has no entry.
		CloseItem = PlayerManager.CloseItemDictionary[closeID];
		CloseItem.SetupStandardItem(Icon1, Icon2, Icon3, BuyButton, BuyButtonText);

		// The button is hidden after SetupStandardItem, so purchases start from BoxButton instead.
		BuyButton.SetActive (false);
		// Only the bought branch changes Text. The else branch leaves its active state as it was.
		if (CloseItem.IsBought) {
			BoxButton.interactable = false;
			Text.SetActive(true);
		} else {

			BoxButton.interactable = true;
		}

		// Items are pooled, so the previous item's listener is dropped first.
		BoxButton.onClick.RemoveAllListeners();
		BoxButton.onClick.AddListener(OnBoxButtonClick);
	}
	void OnBoxButtonClick()
	{
		AudioManager.PlayClip(ResourceLabel.BtnClip);
		// The first callback refreshes FashionShowEditPage's total; the second argument is null.
		CloseItem.OpenBuyPanel(() => {
			FashionShowEditPage.UpdateTotalCost(true);
		},null);
	}
}
public class FashionShowCloseItemLabel
{
	public static string FashionShowCloseItem = "FashionShowCloseItem";
	/// <summary>
	/// BuyButtonImagePlus is not read in this file.
	/// </summary>
	public static string Icon1 = "Icon1";
	public static string Icon3 = "Icon3";
	public static string Icon2 = "Icon2";
	public static string BuyButton = "BuyButton";
	public static string BuyButtonText = "BuyButtonText";
	public static string BuyButtonImagePlus = "BuyButtonImagePlus";
	public static string Text = "Text";
}
