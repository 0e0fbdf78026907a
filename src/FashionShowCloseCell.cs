/*
 * Drives one outfit card in the fashion show. The constructor wires the praise, share and display
 * buttons, and Init binds a show record and dresses a fresh player model inside the display
 * button. Praise toggles locally and sends the change without waiting for a reply. Share rebuilds
 * the outfit on one shared photo model, then crops the camera render, writes it to disk and shares
 * it. Display hides the side panel and opens the rating panel when that tween finishes, and Save
 * hides the card and destroys its model.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FashionShowCloseCell
{
    public FashionShowCloseCell(Text praiseText, Image shadowImg, Button praiseButton, Button shareButton, Button displayButton)
    {
      this.PraiseText = praiseText;
      this.ShadowImg = shadowImg;
      this.PraiseButton = praiseButton;
      this.ShareButton = shareButton;
      this.DisplayButton = displayButton;
      this.PraiseButton.onClick.AddListener(new UnityAction(this.OnPraiseButtonClick));
      this.ShareButton.onClick.AddListener(new UnityAction(this.OnShareButtonClick));
      this.DisplayButton.onClick.AddListener(new UnityAction(this.OnDisplayButtonClick));
    }

    public void Init(float uiScale, Vector3 playerScale, GetFashionShowData data)
    {
      this.FashionShowData = data;
      this.RefreshPraiseButton();
      this.PraiseText.text = data.praiseCnt.ToString();
      this.DisplayButton.transform.SetActive(true);
      this.Player = PlayerManager.Instance.GetRawPlayer();
      this.Player.transform.SetParent(this.DisplayButton.transform);
      // Sibling index 1 places the model directly after the display button's first child.
      this.Player.transform.SetSiblingIndex(1);
      this.Player.transform.localPosition = Vector3.zero;
      this.Player.transform.localScale = playerScale;
      using (List<int>.Enumerator enumerator = data.GetCloseIds().GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          int num = enumerator.Current;
          PlayerManager.CloseItemDictionary[num].ChangeDress(this.Player, false);
        }
      }
      // DisplayInUI and ResetDepth are deferred through DelayCall with 1 and run after all dress
      // changes above.
      DelayCall.Call(1, () =>
      {
        this.Player.DisplayInUI(uiScale, false);
        this.Player.ResetDepth();
      });
    }

    public void Save()
    {
      this.DisplayButton.SetActive(false);
      // Only destroys a model that was created. DestroyImmediate removes it at once rather than at
      // the end of the frame.
      if (!(this.Player != null))
        return;
      UnityEngine.Object.DestroyImmediate(this.Player.gameObject);
    }

    private void OnShareButtonClick()
    {
      // Only one photo model exists at a time, and any earlier one is destroyed before a new one
      // is built.
      if (FashionShowCloseCell.photoShopPlayer != null)
        UnityEngine.Object.Destroy(FashionShowCloseCell.photoShopPlayer.gameObject);
      AudioManager.PlayClip(ResourceLabel.BtnClip);
      ResourceManager.Get("PhotoShop", true).SetParent(null);
      ResourceManager.Get("PhotoShop", true).SetActive(true);
      FashionShowCloseCell.photoShopPlayer = PlayerManager.Instance.GetRawPlayer();
      PlayerManager.BuildPlayer(this.Player.GetAllDressNames(), FashionShowCloseCell.photoShopPlayer, true);
      FashionShowCloseCell.photoShopPlayer.SetParent(ResourceManager.Get("PhotoShopPlayer", true));
      FashionShowCloseCell.photoShopPlayer.transform.localPosition = new Vector3(0.0f, 0.0f, -1f);
      FashionShowCloseCell.photoShopPlayer.ResetDepth();
      Camera camera = ResourceManager.Get<Camera>("PhotoShopCamera", true);
      PhotoShopCamera component = camera.GetComponent<PhotoShopCamera>();
      if (component == null)
        component = camera.AddComponent<PhotoShopCamera>();
      // Clearing earlier subscribers ensures only this cell's ScreenShot handles the next render.
      component.onRenderFinish = null;
      component.onRenderFinish += new Action<Texture2D>(this.ScreenShot);
    }

    private void ScreenShot(Texture2D tex)
    {
      // Crops a fixed fraction of the render, from 2% to 40% of the width and from 5% to 80% of
      // the height, measured from the bottom as GetPixels counts. For example, a 1000x2000 render
      // gives a 380x1500 crop starting 100 pixels up.
      float left = 0.02f;
      float right = 0.4f;
      float top = 0.8f;
      float bottom = 0.05f;
      int width = (int) (tex.width * ((double) right - (double) left));
      int height = (int) (tex.height * ((double) top - (double) bottom));
      int x = (int) (tex.width * (double) left);
      int y = (int) (tex.height * (double) bottom);
      Texture2D texture2D = new Texture2D(width, height);
      texture2D.SetPixels(tex.GetPixels(x, y, width, height));
      texture2D.Apply();
      // Each share overwrites the same file at path.
      File.WriteAllBytes(this.path, texture2D.EncodeToJPG());
      ResourceManager.Get("PhotoShop", true).SetActive(false);
      IAPManager.Share(this.path, Language.GetStr(LanguageLabel.Common__ScreenShotShareContent));
    }

    private void OnPraiseButtonClick()
    {
      AudioManager.PlayClip(ResourceLabel.BtnClip);
      // The praised flag and count change locally first. Praise gets null callbacks, so the
      // display is never reconciled with the server reply.
      this.FashionShowData.praised = !this.FashionShowData.praised;
      if (this.FashionShowData.praised)
        ++this.FashionShowData.praiseCnt;
      else
        --this.FashionShowData.praiseCnt;
      this.RefreshPraiseButton();
      PraiseShowHttp.Praise(HttpManager.GetPlayerId(), this.FashionShowData.showId, null, null);
    }

    public void RefreshPraiseButton()
    {
      if (this.FashionShowData.praised)
      {
        this.PraiseButton.image.color = Lib.Pink;
        this.PraiseText.color = Color.white;
      }
      else
      {
        this.PraiseButton.image.color = Color.white;
        this.PraiseText.color = Lib.PraiseTextBlue;
      }
      this.PraiseText.text = this.FashionShowData.praiseCnt.ToString();
    }

    private void OnDisplayButtonClick()
    {
      FashionShowEditPage.closeCell = this;
      AudioManager.PlayClip(ResourceLabel.BtnClip);
      TweenRoot tweenRoot = FashionShowHomePage.HideSidePanel();
      // The show counts as the player's own when its playerId equals SerialNumber parsed as a
      // long. long.Parse throws if SerialNumber is not numeric.
      bool belongSelf = this.FashionShowData.playerId == long.Parse(HttpManager.SerialNumber);
      // The rating panel opens only after the side panel's backward tween finishes, and the
      // handler runs once.
      tweenRoot.AddEventOnetime(EventType.BackwardFinish, () => {
        FashionShowEditPage.ShowRatePanel(belongSelf, this.FashionShowData);
        FashionShowEditPage.LeaveToHomePage = true;
      });
    }

    public Text PraiseText;
    public Image ShadowImg;
    public Button PraiseButton;
    public Button ShareButton;
    public Button DisplayButton;
    public Player Player;
    /// <summary>
    /// The share image file inside the app's persistent data folder.
    /// </summary>
    public string path = Application.persistentDataPath + Path.DirectorySeparatorChar + "FashionShow" + ".png";
    public GetFashionShowData FashionShowData;

    /// <summary>
    /// Shared by all cells, so sharing from one card replaces the model built by another.
    /// </summary>
    public static Player photoShopPlayer;
}
