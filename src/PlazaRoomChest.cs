/*
 * Runs one chest in the plaza: its look, its idle shake, its refresh countdown, and the claim or
 * guessing flow when it is tapped. Init or SystemChestInit must run first. Both call BaseInit,
 * which caches renderers on the first call and picks a mesh and texture for the chest type. A tap
 * stores the chest in the static SelectedChest, then either asks the server for the award or opens
 * the guess panel, whose answer later reaches GetAward(string). Wrong guesses are counted in
 * ChestManager's shared operate data. The system chest counts down after use, then asks the server
 * for its status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Name of the child under the chest's parent that the timer HUD follows.
/// </summary>
public class PlazaRoomChestLabel {
	public static string	Hud = "Hud";
}

public class PlazaRoomChest : MonoBehaviour, IPointerClickHandler {
	// 摇晃的间隔时间
	public float			ShakeTime = 5;
	/// <summary>
	/// Accumulates frame time only while the chest is active, and goes back to 0 each time it
	/// reaches ShakeTime.
	/// </summary>
	public float			ShakeTimer;
	/// <summary>
	/// Backing field for Animator; it is filled from the children on first read when left unset.
	/// </summary>
	public Animator			Animator_;
	/// <summary>
	/// Assigned by BaseInit. Update, clicks and claims all read ChestType from it, so it must be
	/// set before any of them run.
	/// </summary>
	public ChestData		ChestData;
	// 宝箱是否能开
	public bool				IsActive = true;
	// 如果是答题宝箱，给出的颜色是什么，用于验证
	private string			AnswerColor;
	// 如果是答题宝箱，给出的花朵是什么，用于准备
	private FlowerInfo		AnswerInfo;

	// 系统宝箱再次启用的时间
	public float		ChestRefreshTime = 600;
	public Text			ChestTimerLab;
	public Transform	ChestTimerTransform;
	/// <summary>
	/// Counts down in seconds from ChestRefreshTime; Update shows it rounded to whole seconds, so
	/// 12.6 displays as 13.
	/// </summary>
	public float		ChestRefreshTimer;
	/// <summary>
	/// Set once the status request has gone out, so Update does not resend it every frame;
	/// ResetChestRefreshTimer clears it.
	/// </summary>
	public bool 		IsAwardAvailable;

	public DateTime		LastActivatedTime;

	/// <summary>
	/// Records that BaseInit has cached the renderers and built the tweens; a reused chest only
	/// replays its scale tween.
	/// </summary>
	public bool			Inited;
	public MeshFilter	ChestMF;
	public MeshFilter	ShadowMF;
	public MeshRenderer	ChestMR;
	public MeshRenderer	ParentMR;
	public MeshRenderer	ShadowMR;

	/// <summary>
	/// Mesh caches filled lazily by the properties below. Each texture field is filled in the same
	/// getter as its mesh, so a texture is only set after that mesh property has been read.
	/// </summary>
	private Mesh shadowMesh;
	private Mesh systemMesh;
	private Mesh luckyMesh;
	private Mesh numberMesh;
	private Mesh colorMesh;
	private Texture2D systemTexture;
	private Texture2D luckyTexture;
	private Texture2D numberTexture;
	private Texture2D colorTexture;
	public TweenGrayMesh TweenGrayMesh;
	public TweenRenderer TweenRenderer;
	public TweenScale TweenScale;

	public Animator Animator {
		get {
			if(Animator_ == null) {
				Animator_ = GetComponentInChildren<Animator>();
			}
			return Animator_;
		}
		set {
			Animator_ = value;
		}
	}

	/// <summary>
	/// Fills UV channel 1 with one constant per vertex, (0,1) here; SystemMesh is the only mesh
	/// that uses (1,1).
	/// </summary>
	Mesh ShadowMesh {
		get {
			if(shadowMesh == null) {
				shadowMesh = SpriteUtility.CreateMesh(ResourceManager.LoadSprite(ResourceLabel.FlowerShadow,Folder.Scene));
				shadowMesh.SetUVs(1, Enumerable.Repeat(new Vector2(0,1), shadowMesh.vertices.Length).ToList() );
			}
			return shadowMesh;
		}
	}


	Mesh SystemMesh {
		get {
			if(systemMesh == null) {
				systemMesh = SpriteUtility.CreateMesh(ResourceManager.LoadSprite(ResourceLabel.SystemChest,Folder.Scene));
				systemMesh.SetUVs(1, Enumerable.Repeat(new Vector2(1,1), systemMesh.vertices.Length).ToList() );
				// The sprite is loaded a second time only to take its texture, which GetMesh then
				// puts on the chest material.
				systemTexture = ResourceManager.LoadSprite(ResourceLabel.SystemChest,Folder.Scene).texture;
			}
			return systemMesh;
		}
	}

	Mesh LuckyMesh {
		get {
			if(luckyMesh == null) {
				luckyMesh = SpriteUtility.CreateMesh(ResourceManager.LoadSprite(ResourceLabel.DiamondChest,Folder.Scene));
				luckyMesh.SetUVs(1, Enumerable.Repeat(new Vector2(0,1), luckyMesh.vertices.Length).ToList() );
				luckyTexture = ResourceManager.LoadSprite(ResourceLabel.DiamondChest,Folder.Scene).texture;
			}
			return luckyMesh;
		}
	}

	Mesh NumberMesh {
		get {
			if(numberMesh == null) {
				numberMesh = SpriteUtility.CreateMesh(ResourceManager.LoadSprite(ResourceLabel.NumberChest,Folder.Scene));
				numberMesh.SetUVs(1, Enumerable.Repeat(new Vector2(0,1), numberMesh.vertices.Length).ToList() );
				numberTexture = ResourceManager.LoadSprite(ResourceLabel.NumberChest,Folder.Scene).texture;
			}
			return numberMesh;
		}
	}

	Mesh ColorMesh {
		get {
			if(colorMesh == null) {
				colorMesh = SpriteUtility.CreateMesh(ResourceManager.LoadSprite(ResourceLabel.FlowerChest,Folder.Scene));
				colorMesh.SetUVs(1, Enumerable.Repeat(new Vector2(0,1), colorMesh.vertices.Length).ToList() );
				colorTexture = ResourceManager.LoadSprite(ResourceLabel.FlowerChest,Folder.Scene).texture;
			}
			return colorMesh;
		}
	}

	/// <summary>
	/// While the chest is active, Count is reset to 0 every ShakeTime seconds, 5 by default;
	/// OnFinish raises the same parameter.
	/// </summary>
	public void Update() {
		if(IsActive) {
            ShakeTimer += Time.deltaTime;
			if (ShakeTimer >= ShakeTime) {
                ShakeTimer = 0;
                Animator.SetInteger("Count", 0);
            }
        }
		else {
			// 如果没有倒计时就请求服务器
			if(ChestData.ChestType == ChestType.System 
				&& IsAwardAvailable == false) {
				// When the countdown reaches 0 the status request is sent once; the request is not
				// repeated until ResetChestRefreshTimer clears IsAwardAvailable.
				if(ChestRefreshTimer <= 0) {
					SFSManager.GardenSmartFox.EventManager.PlazaRoomEvent.CheckDefaultChestStatus(ChestData.DatabaseRoomID);
					IsAwardAvailable = true;
				}
				else {
					ChestRefreshTimer -= Time.deltaTime;
					ChestTimerLab.text = ChestRefreshTimer.ToString("F0");
				}
			}
		}
	}

	/// <summary>
	/// Handles the answer from the guess panel: system and lucky chests ignore the input and claim
	/// directly, while guess chests check it.
	/// </summary>
	public void GetAward(string inputValue) {
		if(ChestData.ChestType == ChestType.System || ChestData.ChestType == ChestType.Lucky) {
			GetAward();
		}
		else {
			Guess(inputValue);
		}
	}

	/// <summary>
	/// The chest is deactivated and grayed locally before the server request. System chests keep
	/// their colliders, so a later tap still shows the inactive bubble.
	/// </summary>
	void GetAward() {
		Deactive();
		TurnGray();
		SFSManager.GardenSmartFox.EventManager.PlazaRoomEvent.GetChestAward(ChestData.ID);
		if(ChestData.ChestType != ChestType.System) {
			SetColliders(false);
		}
	}

	/// <summary>
	/// Empty or null input counts as a wrong guess. Other input is lowered and then trimmed, and
	/// AnswerColor was lowered at Init, so " Red " matches an answer of "red".
	/// </summary>
	void Guess(string inputValue) {
		if(string.IsNullOrEmpty(inputValue)) {
			GuessFailed();
		}
		else {
			inputValue = inputValue.ToLower();
			inputValue = inputValue.Trim();
			if(ChestData.ChestType == ChestType.GuessColor) {
				if(inputValue == AnswerColor) {
					GuessSucceed();
				}
				else {
					GuessFailed();
				}
			}
			else {
				// Only the last digit of the chest value is accepted: a Value of 47 needs the
				// input 7, which fits the one-character field limit.
				int cur = ChestData.Value % 10;
				int inputNum;
				if(int.TryParse(inputValue, out inputNum) && inputNum == cur) {
					GuessSucceed();
				}
				else {
					GuessFailed();
				}
			}
		}
	}

	/// <summary>
	/// Reads SelectedChest, so it relies on OnPointerClick having set it to this chest. The first
	/// miss counts from PlayerMaxGuessAmt - 1. With a maximum of 3, the bubble reports 2, then 1,
	/// then 0; the panel then closes and the chest turns gray and inactive.
	/// </summary>
	void GuessFailed() {
		ChestOperateData chestOperateData;
		ChestManager.OperateDataDictionary.TryGetValue(SelectedChest.ChestData.ID, out chestOperateData);
		int remainGuessAmt;
		if(chestOperateData == null) {
			chestOperateData = new ChestOperateData(false, SelectedChest.ChestData.ID, SelectedChest.ChestData.DatabaseRoomID);
			ChestManager.OperateDataDictionary.UniqueAdd(chestOperateData.ChestID, chestOperateData);
			remainGuessAmt = ChestManager.PlayerMaxGuessAmt-1;
		}
		else if(chestOperateData.RemainGuessAmt == null) {
			remainGuessAmt = ChestManager.PlayerMaxGuessAmt-1;
		}
		else {
			remainGuessAmt = chestOperateData.RemainGuessAmt.Value-1;
		}
		ChestManager.OperateDataDictionary[SelectedChest.ChestData.ID].RemainGuessAmt = remainGuessAmt;
		string bubbleText = Language.GetStr(LanguageLabel.UI__Y_GuessWrong);
		// The placeholder in the localized text is replaced with the remaining count.
		bubbleText = bubbleText.Replace(TransferLabel.Value, remainGuessAmt.ToString());
		Bubble.Show(null, bubbleText);
		if(remainGuessAmt <= 0) {
			ChestManager.CloseCreateChestPanel();
			Deactive();
			TurnGray();
		}
	}

	/// <summary>
	/// Turns off interaction on the chest panel so the answer is not sent twice. Unlike GetAward(),
	/// it leaves the chest active and in color here.
	/// </summary>
	void GuessSucceed() {
		ResourceManager.Get<CanvasGroup>(CanvasLabel.Y_Chest).interactable = false;
		SFSManager.GardenSmartFox.EventManager.PlazaRoomEvent.GetChestAward(ChestData.ID);
	}

	/// <summary>
	/// System chests return their timer HUD first. The fade-out then saves the whole parent object
	/// through the OnBackwardFinish set in BaseInit.
	/// </summary>
	public void RetriveChest() {
		if(ChestData.ChestType == ChestType.System) {
			ResourceManager.Save(ChestTimerTransform);
		}
		TweenRenderer.StartBackward();
	}

	/// <summary>
	/// For a color chest a random flower is drawn. Its lowered, localized color name becomes the
	/// expected answer, and its icon is shown on tap.
	/// </summary>
	public void Init(ChestData chestData) {
		BaseInit(chestData);
		if(chestData.ChestType == ChestType.GuessColor) {
			AnswerInfo = GardenManager.GetFlowerInfoDict().Random();
			AnswerColor = Language.GetStr(LanguageLabel.CombineLanguageLabel(LanguageLabel.FlowerColor, AnswerInfo.FullID)).ToLower();
		}
	}

	/// <summary>
	/// The system chest starts inactive and gray with a full countdown, then queries the server at
	/// once. A missing HudTarget marks the first setup, so the tween and the depth entry are added
	/// only once and Dictionary.Add is not repeated on reuse.
	/// </summary>
	public void SystemChestInit(ChestData chestData) {
		BaseInit(chestData);
		Deactive();
		TurnGray();
		ChestTimerTransform = ResourceManager.Get(ResourceLabel.ChestTimer, Folder.UI, false, ResourceManager.Get(CanvasLabel.W_HudParent), false, ObjType.ChestTimer);
		ChestTimerLab = ChestTimerTransform.GetComponentInChildren<Text>();
		HudTarget hudTarget = ChestTimerTransform.GetComponent<HudTarget>();
		if(hudTarget == null) {
			hudTarget = ChestTimerTransform.AddComponent<HudTarget>();
			ChestTimerTransform.CreateTweenCG(0,1,0.25f);
			PlazaRoom.ControllDepthDictionary.Add(transform, new List<Transform>() {
				ChestTimerTransform,
			});
		}
		// The HUD follows the Hud child under the chest's parent.
		hudTarget.PosTra = transform.parent.Find(PlazaRoomChestLabel.Hud);
		ResetChestRefreshTimer();
		SFSManager.GardenSmartFox.EventManager.PlazaRoomEvent.CheckDefaultChestStatus(chestData.DatabaseRoomID);
		SystemChest = this;
	}

	private void BaseInit(ChestData chestData) {
		ChestData = chestData;
		if(GuessInputField == null) {
			GuessInputField = ResourceManager.Get<InputField>(CanvasLabel.Y_InputField);
		}
		if(!Inited) {
			Inited = true;
			ParentMR = transform.parent.GetComponent<MeshRenderer>();
			ChestMF = this.transform.GetComponent<MeshFilter>();
			ChestMR = this.transform.GetComponent<MeshRenderer>();
			// The shadow is expected to be the parent's second child, at index 1.
			ShadowMF = this.transform.parent.GetChild(1).GetComponent<MeshFilter>();
			ShadowMR = this.transform.parent.GetChild(1).GetComponent<MeshRenderer>();
			ShadowMF.mesh = ShadowMesh;
			TweenRenderer = new TweenRenderer(ParentMR, new Color(1,1,1,0), Color.white, 0.25f);
			TweenRenderer.OnBackwardFinish = () => ResourceManager.Save(this.transform.parent.gameObject);
			TweenScale = this.transform.CreateTweenScale(0,0.8f,0.25f);
			TweenScale.StartForward();
		}
		else {
			// On reuse the existing scale tween is rewound and played again instead of being
			// rebuilt.
			TweenScale.InOrigin = true;
			TweenScale.StartForward();
		}
		SetColliders(true);

		// The parent, the chest and the shadow all share the current player's material.
		ParentMR.sharedMaterial = PlayerManager.Player.Material;
		ChestMR.sharedMaterial = PlayerManager.Player.Material;
		ShadowMR.sharedMaterial = PlayerManager.Player.Material;

		GetMesh(chestData.ChestType);
		// Rebuilt on every init and marked as already at its destination; TurnGray plays it
		// backward from there and TurnNormalColor plays it forward.
		TweenGrayMesh = new TweenGrayMesh(ChestMF,1,0,0.25f);
		TweenGrayMesh.InDestination = true;
	}

	/// <summary>
	/// The property getter runs in the comparison, so the texture field is loaded before SetTexture
	/// uses it. The mesh and texture change only when they differ, and a type not listed keeps the
	/// previous mesh.
	/// </summary>
	void GetMesh(ChestType chestType) {
		if(chestType == ChestType.System) {
			if(ChestMF.mesh != SystemMesh){
				ChestMF.mesh = SystemMesh;
				ChestMR.material.SetTexture("_MainTex", systemTexture);
			}
		}
		else if(chestType == ChestType.Lucky) {
			if(ChestMF.mesh != LuckyMesh) {
				ChestMF.mesh = LuckyMesh;
				ChestMR.material.SetTexture("_MainTex", luckyTexture);
			}
		}
		else if(chestType == ChestType.GuessColor) {
			if(ChestMF.mesh != ColorMesh) {
				ChestMF.mesh = ColorMesh;
				ChestMR.material.SetTexture("_MainTex", colorTexture);
			}
		}
		else if(chestType == ChestType.GuessNumber) {
			if(ChestMF.mesh != NumberMesh) {
				ChestMF.mesh = NumberMesh;
				ChestMR.material.SetTexture("_MainTex", numberTexture);
			}
		}
	}

	/// <summary>
	/// Restarts the countdown at ChestRefreshTime, 600 by default, and calls TweenForCG on the
	/// timer HUD.
	/// </summary>
	public void ResetChestRefreshTimer() {
		IsAwardAvailable = false;
		ChestTimerTransform.TweenForCG();
		ChestRefreshTimer = ChestRefreshTime;	
	}

	public void Deactive() {
		IsActive = false;
	}

	public void Active() {
		IsActive = true;
	}

	/// <summary>
	/// Unity's GetComponentsInChildren skips inactive objects, so colliders on inactive children
	/// keep their current state.
	/// </summary>
	public void SetColliders(bool enable) {
		var	colliders = GetComponentsInChildren<Collider>();
		foreach(var collider in colliders) {
			collider.enabled = enable;
		}
	}

	public void TurnGray() {
		TweenGrayMesh.StartBackward();
	}

	public void TurnNormalColor() {
		TweenGrayMesh.StartForward();
	}

	/// <summary>
	/// Records this chest as SelectedChest before anything else, because GuessFailed later reads
	/// it.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData) {
		SelectedChest = this;
		AudioManager.PlayClip(AudioLabel.ClickButton);
		if(ChestData.ChestType == ChestType.Lucky) {
			GetAward(null);
		}
		else if(ChestData.ChestType == ChestType.System) {
			if(IsActive) {
				GetAward(null);
			}
			else {
				Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Y_Unactive));
			}
		}
		else {
			if(IsActive) {
				// Shows the chest panel in guess mode and hides the claim and create sections.
				ResourceManager.Get(CanvasLabel.Y_Chest).TweenForCG();
				ResourceManager.SetActive(CanvasLabel.Ya_GetAward, false);
				ResourceManager.SetActive(CanvasLabel.Y_Guess, true);
				ResourceManager.SetActive(CanvasLabel.Yb_CreateChest, false);
				if(ChestData.ChestType == ChestType.GuessColor) {
					ResourceManager.SetActive(CanvasLabel.Y_RewardLab, false);
					ResourceManager.SetActive(CanvasLabel.Y_RewardIcon, true);
					ResourceManager.Get<Image>(CanvasLabel.Y_RewardIcon).sprite = AnswerInfo.Icon;
					ResourceManager.Get<Image>(CanvasLabel.Y_RewardIcon).Resize(true, 0.3125f, 0.3125f);
					ResourceManager.Get<Image>(CanvasLabel.Y_RewardIcon).color = Color.white;
					LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Y_Tit), new MulLanStr(LanguageLabel.UI__Yb_GuessColor));
					LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Y_Desc), new MulLanStr(LanguageLabel.UI__Y_GuessColorDesc));
					GuessInputField.text = string.Empty;
					// The color answer is a word, so it gets 30 characters; the number chest
					// allows 1, matching its single-digit answer.
					GuessInputField.characterLimit  = 30;
				}
				else {
					ResourceManager.SetActive(CanvasLabel.Y_RewardLab, true);
					ResourceManager.SetActive(CanvasLabel.Y_RewardIcon, false);
					LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Y_Tit), new MulLanStr(LanguageLabel.UI__Yb_GuessNumber));
					LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Y_Desc), new MulLanStr(LanguageLabel.UI__Y_GuessNumberDesc));
					GuessInputField.text = string.Empty;
					GuessInputField.characterLimit  = 1;
				}
			}
			else {
				// Guess chests become inactive once GuessFailed has used up their tries.
				Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Y_OutOfChance));
			}
		}
	}

	/// <summary>
	/// Shared by all chests: one input field, the chest last tapped, and the system chest
	/// registered by SystemChestInit.
	/// </summary>
	public static InputField GuessInputField;
	public static PlazaRoomChest SelectedChest;
	public static PlazaRoomChest SystemChest;

	/// <summary>
	/// Raises the animator's Count by one on each call; Update resets it to 0.
	/// </summary>
	public void OnFinish() {
        Animator.SetInteger("Count", Animator.GetInteger("Count") + 1);
    }

	/// <summary>
	/// Update does not run while the app is paused, so on resume the chest status is queried again.
	/// </summary>
	public void OnApplicationPause(bool pause) {
		if(!pause) {
			SFSManager.GardenSmartFox.EventManager.PlazaRoomEvent.CheckDefaultChestStatus(ChestData.DatabaseRoomID);
		}
	}
}
