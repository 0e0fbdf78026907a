/*
 * Runs the game's scripted tutorials: a long new-player sequence, plus shorter guides for
 * visiting, the memory and find minigames, the dressroom, the plaza room, the fashion show and
 * clicking the player. Each step is a static method that shows the tutorial canvas or mask, points
 * at a target with Tutorial.HightScreen or HightScene, and registers a one-time button or
 * tween-finish callback. That callback calls the step's End method, which reports completion to
 * StaticsManager, clears the highlight and starts the next step. Shared static state ties the
 * steps together: NewplayerTutorialIndex lets ThirdInit resume the new-player sequence, and the
 * pay and connect exemptions let the guided actions skip normal checks. ThirdInit must assign
 * Tutorial's static arrow and material before any step highlights.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : Regist{
	/// <summary>
	/// While true, every read of PayExempt returns true and no counted exemption is used up;
	/// EndShowTip and the other End methods reset only PayExemptAmt, not this flag.
	/// </summary>
	public static bool payExempt = false;
	/// <summary>
	/// Number of single-use pay exemptions still left; steps set it to 1 just before a guided
	/// unlock, and End methods zero it.
	/// </summary>
	public static int PayExemptAmt;
	/// <summary>
	/// Reading this has a side effect: when the flag is off and PayExemptAmt &gt; 0, each read uses
	/// up one exemption. With PayExemptAmt = 1, the first read returns true and leaves 0, and the
	/// second read returns false. Read it once per payment check, never for display or logging.
	/// </summary>
	public static bool PayExempt{
		get{
			if(payExempt){return true;}
			else if(PayExemptAmt>0){PayExemptAmt--;return true;}
			else{return false;}
		}set{
			// Sets only the flag. The count is left alone, so setting false still leaves any
			// pending PayExemptAmt exemptions usable.
			payExempt = value;
		}
	}

	public static bool connectExempt = false;
	public static int ConnectExemptAmt;
	/// <summary>
	/// Same rule as PayExempt: the flag wins, otherwise each read uses up one ConnectExemptAmt.
	/// UseBigSkill sets the flag, and EndShowTip turns it back off through this setter.
	/// </summary>
	public static bool ConnectExempt{
		get{
			if(connectExempt){return true;}
			else if(ConnectExemptAmt>0){ConnectExemptAmt--;return true;}
			else{return false;}
		}set{
			connectExempt = value;
		}
	}

	/// <summary>
	/// Builds the tutorial objects: the tutorial scene prefab under this transform with a Tutorial
	/// component, and the mask with a SceneMask component and a sprite-alpha tween that later steps
	/// play.
	/// </summary>
	public override void InstantiatePrefabs(){
		Extension.AddScript<Tutorial>(ResourceManager.Get(ResourceLabel.Tutorial,Folder.Scene,true,transform,false,ObjType.Tutorial));
		Extension.AddScript<SceneMask>(ResourceManager.Get(TutorialLabel.TutorialMask,true));
		ExtensionAnim.CreateTweenSr(ResourceManager.Get(TutorialLabel.TutorialMask,true),0,0.7058824f,.25f,true,true,Curve.EaseOutQuad,false,false);
	}
	/// <summary>
	/// Wires Tutorial's static references to canvas objects. When the new-player tutorial is
	/// active, it also sets up the character-pick tweens and resumes at the step stored in
	/// NewplayerTutorialIndex.
	/// </summary>
	public override void ThirdInit(){
		// The mask material is assigned first, so the Tutorial.Material read that follows picks up
		// Lib.UIMaskMat and not the image's earlier material.
		ResourceManager.Get<Image>(CanvasLabel.N_Mask,true).material = Lib.UIMaskMat;
		Tutorial.Arrow = ResourceManager.Get(CanvasLabel.N_Arrow,true);
		Tutorial.SceneArrow = ResourceManager.Get("ArrowParent",true);
		Tutorial.Material = ResourceManager.Get<Image>(CanvasLabel.N_Mask,true).material;
		// The three player-background scale tweens (0.75 to 0.9 over 1 s) are created on every
		// new-player start, even when resuming past character choice; EndChoseCharacter destroys
		// those objects.
		if(NewplayerTutorial){
			Vector3 fromScale = new Vector3(.75f,.75f,.75f);
			Vector3 toScale = new Vector3(.9f,.9f,.9f);
			ExtensionAnim.CreateTweenSr(ResourceManager.Get(TutorialLabel.Tutorial,true),0,1,1,true,true,Curve.EaseOutQuad,false,true).AlphaOnly = true;
			ExtensionAnim.CreateTweenScale(ResourceManager.Get(TutorialLabel.PlayerBk1,true),fromScale,toScale,1,true,true,Curve.EaseOutQuad,false);
			ExtensionAnim.CreateTweenScale(ResourceManager.Get(TutorialLabel.PlayerBk2,true),fromScale,toScale,1,true,true,Curve.EaseOutQuad,false);
			ExtensionAnim.CreateTweenScale(ResourceManager.Get(TutorialLabel.PlayerBk3,true),fromScale,toScale,1,true,true,Curve.EaseOutQuad,false);
			// Only these index values resume: 1, SetNicknameTutorialIndex (7), 2, 4 and 6. Steps
			// that set no index, such as PlayPunchMinigame or PlantFlower, leave the previous
			// value, so an interrupted punch game resumes at 2 and an interrupted planting resumes
			// at 4.
			if(NewplayerTutorialIndex == 1){
				ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.C_MiniGame,true));
				ChoseCharacter();
			}else if(NewplayerTutorialIndex == SetNicknameTutorialIndex){
				SetNickname();
			}else if(NewplayerTutorialIndex == 2){
				ClickEnterMinigame();
			}else if(NewplayerTutorialIndex == 4){
				// Resuming at the slot step enables the tutorial objects and highlights slot 0
				// directly. It does not call ClickSlot, which only highlights after the minigame
				// panel's backward tween finishes, and that tween is not running on a fresh start.
				ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.C_MiniGame,true));
				ResourceManager.SetActive(CanvasLabel.N_Tutorial,true);
				ResourceManager.SetActive(TutorialLabel.Tutorial,true);
				ResourceManager.SetActive(TutorialLabel.TutorialMask,true);
				ResourceManager.SetActive(TutorialLabel.TutorialCollider,true);
				Garden.Instance.TutorialToRegular();
				UIManager.Instance.TutorialToRegular();
				Transform slotTra = GardenManager.SlotList[0].transform;
				Tutorial.HightScene(.1f,.075f,slotTra.Find(SlotLabel.SlotArrow),slotTra);
			}else if(NewplayerTutorialIndex == 6){
				// Resuming at 6 leaves the minigame button faded out and goes straight to the
				// manage-panel step, which restores the coin and group widgets that
				// ClickEnterMinigame hid.
				ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.C_MiniGame,true));
				Garden.Instance.TutorialToRegular();
				UIManager.Instance.TutorialToRegular();
				ClickManagePanel();
			}
		}
	}

	/// <summary>
	/// The character's confirm fade ends here. The three background objects are destroyed, so
	/// nothing later in the flow may fetch them through ResourceManager.
	/// </summary>
	public static void EndChoseCharacter(){
		StaticsManager.GetInstance().TutoComplete("EndChoseCharacter");
		UnityEngine.Object.Destroy(ResourceManager.Get(TutorialLabel.PlayerBk1,true).gameObject);
		UnityEngine.Object.Destroy(ResourceManager.Get(TutorialLabel.PlayerBk2,true).gameObject);
		UnityEngine.Object.Destroy(ResourceManager.Get(TutorialLabel.PlayerBk3,true).gameObject);
		SetNickname();
	}
	/// <summary>
	/// Called through NickNameManager.OnSetNickNameSucceed, which SetNickname assigns.
	/// </summary>
	public static void EndSetNickname(){
		NickNameManager.CloseNickNameSettingPanel();
		// Clearing the callback keeps a later nickname change from re-running the rest of the
		// tutorial.
		NickNameManager.OnSetNickNameSucceed = null;
		StaticsManager.GetInstance().TutoComplete("EndSetNickname");
		ClickEnterMinigame();
	}
	/// <summary>
	/// Each End method follows the same pattern: report the step name, clear the highlight, start
	/// the next step. Changing the order means changing these direct calls.
	/// </summary>
	public static void EndClickEnterMinigame(){
		StaticsManager.GetInstance().TutoComplete("EndClickEnterMinigame");
		Tutorial.HightDisable();
		PlayPunchMinigame();
	}
	/// <summary>
	/// Re-shows D_Quit, which PlayPunchMinigame hid so the player could not leave the guided game.
	/// </summary>
	public static void EndPlayPunchMinigame(){
		StaticsManager.GetInstance().TutoComplete("EndPlayPunchMinigame");
		Tutorial.HightDisable();
		ResourceManager.SetActive(CanvasLabel.D_Quit,true);
		ClickSlot();
	}
	public static void EndClickSlot(){
		StaticsManager.GetInstance().TutoComplete("EndClickSlot");
		Tutorial.HightDisable();
		PlantFlower();
	}
	public static void EndPlantFlower(){
		StaticsManager.GetInstance().TutoComplete("EndPlantFlower");
		ClickManagePanel();
	}
	public static void EndClickManagePanel(){
		StaticsManager.GetInstance().TutoComplete("EndClickManagePanel");
		Tutorial.HightDisable();
		OpenUnlockPanel();
	}
	/// <summary>
	/// The Fe_Info panel is faded back by the caller just before this runs, so ClickConfirmButton
	/// registers its BackwardFinish handler while that fade is still playing.
	/// </summary>
	public static void EndOpenUnlockPanel(){
		StaticsManager.GetInstance().TutoComplete("EndOpenUnlockPanel");
		Tutorial.HightDisable(0,true);
		ClickConfirmButton();
	}
	public static void EndClickConfirmButton(){
		StaticsManager.GetInstance().TutoComplete("EndClickConfirmButton");
		Tutorial.HightDisable(0,true);
		UseBigSkill();
	}
	/// <summary>
	/// Clears only the highlight, with no completion report; the F_SkillBk11 handler calls ShowTip
	/// right after this.
	/// </summary>
	public static void EndUseBigSkill(){
		Tutorial.HightDisable(0,false);
	}
	/// <summary>
	/// Ends the whole new-player sequence. It turns the flag off, restores the minigame button and
	/// the player's colliders, hides the tutorial canvases and drops the guided pay and connect
	/// exemptions.
	/// </summary>
	public static void EndShowTip(){
		StaticsManager.GetInstance().TutoComplete("EndShowTip");
		NewplayerTutorial = false;
		AudioManager.PlayClip(AudioLabel.Close);
		AchieveManager.UpdateHint();
		Tutorial.HightDisable();
		ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.F_TipBK,true));
		ResourceManager.SetActive(CanvasLabel.F_TipBtn,false);
		ResourceManager.SetActive(TutorialLabel.Tutorial,false);
		ResourceManager.SetActive(CanvasLabel.N_Tutorial,false);
		ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.C_MiniGame,true));
        PlayerManager.Player.SetAllCollider(true);
        // ConnectExempt = false goes through the setter, so only the flag is cleared;
        // ConnectExemptAmt is left as it is.
        PayExemptAmt = 0;ConnectExempt = false;
	}

	public static bool NewplayerTutorial = false;
	/// <summary>
	/// Current new-player step: 1 choose character, 7 nickname, 2 enter minigame, 4 click slot, 6
	/// manage panel. ThirdInit reads it to resume.
	/// </summary>
	public static int NewplayerTutorialIndex;
	
	/// <summary>
	/// Shows the three default players on their backgrounds. The confirm button commits
	/// SelectedPlayer, grants its starting outfit, moves it into the garden and fades the tutorial
	/// out, which ends the step.
	/// </summary>
	public static void ChoseCharacter(){
		NewplayerTutorialIndex = 1;
		ExtensionAnim.CreateTweenScale(PlayerManager.DefaultPinkPlayer,.9f,1);
		ExtensionAnim.CreateTweenScale(PlayerManager.DefaultBlondPlayer,.9f,1);
		ExtensionAnim.CreateTweenScale(PlayerManager.DefaultBrownPlayer,.9f,1);
		// Only the middle background and the blond player are played forward, so that pair starts
		// enlarged, matching the scale-up tweens made for all three.
		ExtensionAnim.TweenForScale(ResourceManager.Get(TutorialLabel.PlayerBk2,true));
		ExtensionAnim.TweenForScale(PlayerManager.DefaultBlondPlayer);
		ResourceManager.SetActive(TutorialLabel.PlayerBk1,true);
		ResourceManager.SetActive(TutorialLabel.PlayerBk2,true);
		ResourceManager.SetActive(TutorialLabel.PlayerBk3,true);
		ResourceManager.SetActive(TutorialLabel.TutorialMask,true);
		ResourceManager.SetActive(TutorialLabel.TutorialCollider,true);
		ResourceManager.SetActive(CanvasLabel.N_Tutorial,true);
		ResourceManager.SetActive(CanvasLabel.N_Confirm,true);
		ResourceManager.SetActive(CanvasLabel.N_FormerPlayerButton,true);
		// This handler is permanent, not one-time. Every click fades in La_Info, hides the confirm
		// controls and adds a new one-time cancel handler that brings them back.
		ResourceManager.AddButtonEvent(CanvasLabel.N_FormerPlayerButton,()=>{
			AudioManager.PlayClip(AudioLabel.ClickButton);
			ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.La_Info,true));
			ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.N_Confirm,true));
			ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.N_FormerPlayerButton,true));
			ResourceManager.AddButtonEventOnetime(CanvasLabel.La_Cancel,()=>{
				ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.N_Confirm,true));
				ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.N_FormerPlayerButton,true));
			});
		});
		// One-time handler, so the commit below runs at most once per ChoseCharacter call.
		ResourceManager.AddButtonEventOnetime(CanvasLabel.N_Confirm,()=>{
			// Each branch appends twelve entry names to DressDatas for the chosen default player;
			// the blond and brown lists differ only in the first seven. If SelectedPlayer is none
			// of the three, nothing is appended, but the rest of the handler still runs.
			if(PlayerManager.SelectedPlayer == PlayerManager.DefaultPinkPlayer){
				PlayerManager.DressDatas.Add("脑壳3");PlayerManager.DressDatas.Add("裙子3");PlayerManager.DressDatas.Add("鞋子3");PlayerManager.DressDatas.Add("头饰品3");PlayerManager.DressDatas.Add("上衣3");PlayerManager.DressDatas.Add("眼睛3");PlayerManager.DressDatas.Add("嘴巴3");
				PlayerManager.DressDatas.Add("Empty");PlayerManager.DressDatas.Add("Empty");PlayerManager.DressDatas.Add("短袖1左");PlayerManager.DressDatas.Add("Empty");PlayerManager.DressDatas.Add("短袖1右");
			}else if(PlayerManager.SelectedPlayer == PlayerManager.DefaultBlondPlayer){
				PlayerManager.DressDatas.Add("脑壳1");PlayerManager.DressDatas.Add("裙子1");PlayerManager.DressDatas.Add("鞋子1");PlayerManager.DressDatas.Add("头饰品1");PlayerManager.DressDatas.Add("上衣1");PlayerManager.DressDatas.Add("眼睛1");PlayerManager.DressDatas.Add("嘴巴1");
				PlayerManager.DressDatas.Add("Empty");PlayerManager.DressDatas.Add("Empty");PlayerManager.DressDatas.Add("短袖2左");PlayerManager.DressDatas.Add("Empty");PlayerManager.DressDatas.Add("短袖2右");
			}else if(PlayerManager.SelectedPlayer == PlayerManager.DefaultBrownPlayer){
				PlayerManager.DressDatas.Add("脑壳2");PlayerManager.DressDatas.Add("裙子2");PlayerManager.DressDatas.Add("鞋子2");PlayerManager.DressDatas.Add("头饰品2");PlayerManager.DressDatas.Add("上衣2");PlayerManager.DressDatas.Add("眼睛2");PlayerManager.DressDatas.Add("嘴巴2");
				PlayerManager.DressDatas.Add("Empty");PlayerManager.DressDatas.Add("Empty");PlayerManager.DressDatas.Add("短袖2左");PlayerManager.DressDatas.Add("Empty");PlayerManager.DressDatas.Add("短袖2右");
			}
            // Names missing from CloseIDDictionary, such as "Empty", are skipped. Each found id
            // has its item unlocked and is recorded in BoughtCloseIDs before the dress data is
            // saved.
            foreach(string dataStr in PlayerManager.DressDatas){
                if(!PlayerManager.CloseIDDictionary.ContainsKey(dataStr)){continue;}
                int id = PlayerManager.CloseIDDictionary[dataStr];
                PlayerManager.CloseItemDictionary[id].Unlock();
                PlayerManager.BoughtCloseIDs.Add(id);
            }
			ConfigManager.SaveDress();
			Transform tra = PlayerManager.SelectedPlayer;
			PlayerManager.Player = tra.GetComponent<Player>();
			// Detaches the chosen player from the selection layout and registers it by name.
			// Dictionary.Add throws if that name is already a key, so this commit must not run
			// twice for the same transform.
			tra.parent = null;
			ResourceManager.TransformDictionary.Add(tra.name,tra);
			AudioManager.PlayClip(AudioLabel.ClickButton);
			// Each unchosen default fades its renderer to 0 over 0.25 s and is deactivated when
			// the fade ends.
			if(PlayerManager.DefaultPinkPlayer != PlayerManager.SelectedPlayer){
				ExtensionAnim.CreateTweenRenderer(PlayerManager.DefaultPinkPlayer.GetComponentInChildren<Renderer>(true),
				0, .25f, destActive:false).StartForward();
			}
			if(PlayerManager.DefaultBlondPlayer != PlayerManager.SelectedPlayer){
				ExtensionAnim.CreateTweenRenderer(PlayerManager.DefaultBlondPlayer.GetComponentInChildren<Renderer>(true),
				0, .25f, destActive:false).StartForward();
			}
			if(PlayerManager.DefaultBrownPlayer != PlayerManager.SelectedPlayer){
				ExtensionAnim.CreateTweenRenderer(PlayerManager.DefaultBrownPlayer.GetComponentInChildren<Renderer>(true),
				0, .25f, destActive:false).StartForward();
			}
			// Disables the background colliders so the player cannot change the selection during
			// the move.
			ExtensionCollider.SetCollider(ResourceManager.Get(TutorialLabel.PlayerBk1,true),false);
			ExtensionCollider.SetCollider(ResourceManager.Get(TutorialLabel.PlayerBk2,true),false);
			ExtensionCollider.SetCollider(ResourceManager.Get(TutorialLabel.PlayerBk3,true),false);
			// Tweens the chosen player to the garden player position's scale and position over 1
			// s, then parents it to the garden pivot.
			ExtensionAnim.CreateTweenScale(tra,ResourceManager.Get(GardenLabel.GardenPlayerPos,true).localScale,1);
			ExtensionAnim.CreateTweenVec3D(tra,ResourceManager.Get(GardenLabel.GardenPlayerPos,true).position,1,false);
			tra.SetParent(ResourceManager.Get(GardenLabel.GardenPivot,true));
			ExtensionAnim.TweenForVec(tra);
			ExtensionAnim.TweenForScale(tra);
			ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.N_Confirm,true));
			ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.N_FormerPlayerButton,true));
			// The next step starts only when the tutorial sprite has finished fading back.
			TweenRoot roatTween = ExtensionAnim.TweenBacSr(ResourceManager.Get(TutorialLabel.Tutorial,true));
			roatTween.AddEventOnetime(EventType.BackwardFinish,()=>{
				EndChoseCharacter();
			});
		});
	}
	/// <summary>
	/// Public and mutable. ThirdInit checks it before index 2, so if it were set to another step's
	/// value, the nickname step would win that comparison.
	/// </summary>
	public static int SetNicknameTutorialIndex = 7;
	/// <summary>
	/// Stores the index first so a restart during nickname entry resumes here, then opens the
	/// first-time nickname panel.
	/// </summary>
	public static void SetNickname(){
		NewplayerTutorialIndex = SetNicknameTutorialIndex;
		NickNameManager.ShowNickNameSettingPanelFirstTime();
		NickNameManager.OnSetNickNameSucceed = EndSetNickname;
	}
	/// <summary>
	/// Switches garden and UI to their regular modes, fades in the main group and the minigame
	/// button, and hides coin, the side groups and the close button until ClickManagePanel restores
	/// them.
	/// </summary>
	public static void ClickEnterMinigame(){
		NewplayerTutorialIndex = 2;
		Garden.Instance.TutorialToRegular();
		UIManager.Instance.TutorialToRegular();
		ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.C_Group,true));
		ExtensionAnim.TweenReForCG(ResourceManager.Get(CanvasLabel.C_MiniGame,true));
		ResourceManager.SetActive(CanvasLabel.C_Coin,false);
		ResourceManager.SetActive(CanvasLabel.C_Group1,false);
		ResourceManager.SetActive(CanvasLabel.C_Group3,false);
		ResourceManager.SetActive(CanvasLabel.C_CloseSidePanelButton,false);
		ResourceManager.SetActive(CanvasLabel.N_Tutorial,true);
		// The highlight is placed only after the mask has faded in fully.
		TweenRoot maskTween = ExtensionAnim.TweenForGra(ResourceManager.Get(CanvasLabel.N_Mask,true));
		maskTween.AddEventOnetime(EventType.ForwardFinish,()=>{
			Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.C_MiniArrow0,true),ResourceManager.Get(CanvasLabel.C_MiniArrow1,true),
			ResourceManager.Get(CanvasLabel.C_MiniGame,true));
		});
		ResourceManager.AddButtonEventOnetime(CanvasLabel.C_MiniGame,()=>{
			EndClickEnterMinigame();
		});
	}
	/// <summary>
	/// Guides one round of the punch minigame. D_Quit and the tutorial sprite's collider stay off
	/// until EndPlayPunchMinigame and ClickSlot turn them back on.
	/// </summary>
	public static void PlayPunchMinigame(){
		ExtensionCollider.SetCollider(ResourceManager.Get(TutorialLabel.Tutorial,true),false);
		ResourceManager.SetActive(CanvasLabel.D_Quit,false);
		// Attaches to the panel's existing tween instead of starting it; the highlight shows when
		// the panel finishes opening.
		TweenRoot panelTween = ExtensionAnim.GetTweenCG(ResourceManager.Get(CanvasLabel.D_MiniGame,true));
		panelTween.AddEventOnetime(EventType.ForwardFinish,()=>{
			Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.D_BeginArrow0,true),ResourceManager.Get(CanvasLabel.D_BeginArrow1,true),
			ResourceManager.Get(CanvasLabel.D_Begin,true));
		});
		ResourceManager.PushButtonEventOnetime(CanvasLabel.D_Begin,()=>{
			Tutorial.HightDisable();
		});
		// Collecting the award ends the step and fades the minigame button back out.
		ResourceManager.AddButtonEventOnetime(CanvasLabel.Da_GetAward,()=>{
			EndPlayPunchMinigame();
			ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.C_MiniGame,true));
		});
	}
	/// <summary>
	/// Waits for the minigame panel to close, then re-enables the tutorial collider, sets the mask
	/// material to full alpha and highlights the first garden slot.
	/// </summary>
	public static void ClickSlot(){
		NewplayerTutorialIndex = 4;
		TweenRoot panelTween = ExtensionAnim.GetTweenCG(ResourceManager.Get(CanvasLabel.D_MiniGame,true));
		panelTween.AddEventOnetime(EventType.BackwardFinish,()=>{
			ExtensionCollider.SetCollider(ResourceManager.Get(TutorialLabel.Tutorial,true),true);
			ExtensionAlpha.SetAlpha(ResourceManager.Get<SpriteRenderer>(TutorialLabel.TutorialMask,true).material,
			MaterialLabel.DefaultMatColor,1f);
			ResourceManager.SetActive(TutorialLabel.TutorialMask,true);
			ResourceManager.SetActive(TutorialLabel.TutorialCollider,true);
			Transform slotTra = GardenManager.SlotList[0].transform;
			Tutorial.HightScene(.1f,.075f,slotTra.Find(SlotLabel.SlotArrow),slotTra);
		});
	}
	/// <summary>
	/// Registers the whole planting chain at once on panel tweens and buttons: open flower panel,
	/// pick flower 1, tap H_Icon2 on its card, close the card, close the panel. The G_Flower
	/// BackwardFinish handler ends the step, so closing the flower panel in any way finishes it.
	/// </summary>
	public static void PlantFlower(){
		TweenRoot panelTween = ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.G_Flower,true));
		panelTween.AddEventOnetime(EventType.ForwardFinish,()=>{
			Transform flowerTra = ResourceManager.Get(CanvasLabel.G_RegularGrid,true).GetChild(0);
			Tutorial.HightScreen(flowerTra.Find(FlowerItemLabel.ArrowPos),flowerTra);
		});
		// Only flower info 1 has a one-time handler, and that handler only clears the highlight;
		// the card's forward tween places the next highlight.
		FlowerInfo flowerInfo = GardenManager.GetFlowerInfo(1);
		flowerInfo.Button.AddButtonEventOnetime(()=>{
			Tutorial.HightDisable(0,true);
		});
		// panelTween is reused. Each handler is attached before the variable is reassigned, so
		// each one stays on its own tween.
		panelTween = ExtensionAnim.GetTweenCG(ResourceManager.Get(CanvasLabel.H_FlowerCard,true));
		panelTween.AddEventOnetime(EventType.ForwardFinish,()=>{
			Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.H_ArrowPos,true),ResourceManager.Get(CanvasLabel.H_Icon2,true));
		});
		ResourceManager.AddButtonEventOnetime(CanvasLabel.H_Icon2,()=>{
			Tutorial.HightDisable(0,true);
			ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.H_FlowerCard,true));
		});
		panelTween = ExtensionAnim.GetTweenCG(ResourceManager.Get(CanvasLabel.H_FlowerCard,true));
		panelTween.AddEventOnetime(EventType.BackwardFinish,()=>{
			Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.G_Arrow0,true),ResourceManager.Get(CanvasLabel.G_Close,true));
		});
		ResourceManager.AddButtonEventOnetime(CanvasLabel.G_Close,()=>{
			Tutorial.HightDisable();
		});
		panelTween = ExtensionAnim.GetTweenCG(ResourceManager.Get(CanvasLabel.G_Flower,true));
		panelTween.AddEventOnetime(EventType.BackwardFinish,()=>{
			EndPlantFlower();
		});
	}
	/// <summary>
	/// Restores the widgets hidden in ClickEnterMinigame and highlights the manage button once the
	/// main group has faded in.
	/// </summary>
	public static void ClickManagePanel(){
		NewplayerTutorialIndex = 6;
		ResourceManager.SetActive(CanvasLabel.C_Coin,true);
		ResourceManager.SetActive(CanvasLabel.C_Group1,true);
		ResourceManager.SetActive(CanvasLabel.C_Group3,true);
		ResourceManager.SetActive(CanvasLabel.C_CloseSidePanelButton,true);
		ResourceManager.SetActive(CanvasLabel.N_Tutorial,true);
		TweenRoot panelTween = ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.C_Group,true));
		panelTween.AddEventOnetime(EventType.ForwardFinish,()=>{
			Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.C_ManageArrow0,true),ResourceManager.Get(CanvasLabel.C_Manage,true));
		});
		ResourceManager.AddButtonEventOnetime(CanvasLabel.C_Manage,()=>{
			EndClickManagePanel();
		});
	}
	/// <summary>
	/// Highlights Ability1 when the manage panel finishes sliding in. Clicking Ability1 grants one
	/// pay exemption, so its unlock costs nothing. Fe_Btn's handler is registered only inside
	/// Fe_Info's open handler, so it cannot fire before the info panel appears.
	/// </summary>
	public static void OpenUnlockPanel(){
		TweenRoot panelTween = ExtensionAnim.GetTweenVec(ResourceManager.Get(CanvasLabel.F_Manage0,true));
		panelTween.AddEventOnetime(EventType.ForwardFinish,()=>{
			Transform skillItemTra = Manager.SkillDictionary["Ability1"].SkillItem;
			Tutorial.HightScreen(skillItemTra.Find(SkillItemLabel.ArrowPosition),skillItemTra.Find(SkillItemLabel.ArrowDestination),skillItemTra.Find(SkillItemLabel.Button));
		});
		SkillRoot skillRoot =  Manager.SkillDictionary["Ability1"];
		// SkillDictionary must hold "Ability1" when this runs; the indexer throws
		// KeyNotFoundException otherwise.
		skillRoot.button.AddButtonEventOnetime(()=>{
			Tutorial.HightDisable(0,true);
			PayExemptAmt = 1;
		});
		panelTween = ExtensionAnim.GetTweenCG(ResourceManager.Get(CanvasLabel.Fe_Info,true));
		panelTween.AddEventOnetime(EventType.ForwardFinish,()=>{
			Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.Fe_Arrow0,true),ResourceManager.Get(CanvasLabel.Fe_Arrow1,true),ResourceManager.Get(CanvasLabel.Fe_Btn,true));
			ResourceManager.AddButtonEventOnetime(CanvasLabel.Fe_Btn,()=>{
				ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Fe_Info,true));
				EndOpenUnlockPanel();
			});
		});
	}
	/// <summary>
	/// Same pattern as OpenUnlockPanel for "Skill1". The first highlight waits for Fe_Info to
	/// close, and that close was started just before EndOpenUnlockPanel called this method.
	/// </summary>
	public static void ClickConfirmButton(){
		TweenRoot panelTween = ExtensionAnim.GetTweenCG(ResourceManager.Get(CanvasLabel.Fe_Info,true));
		panelTween.AddEventOnetime(EventType.BackwardFinish,()=>{
			Transform skillItemTra = Manager.SkillDictionary["Skill1"].SkillItem;
			Tutorial.HightScreen(skillItemTra.Find(SkillItemLabel.ArrowPosition),skillItemTra.Find(SkillItemLabel.ArrowDestination),skillItemTra.Find(SkillItemLabel.Button));
		});
		SkillRoot skillRoot =  Manager.SkillDictionary["Skill1"];
		skillRoot.button.AddButtonEventOnetime(()=>{
			Tutorial.HightDisable(0,true);
			PayExemptAmt = 1;
		});
		panelTween = ExtensionAnim.GetTweenCG(ResourceManager.Get(CanvasLabel.Fe_Info,true));
		panelTween.AddEventOnetime(EventType.ForwardFinish,()=>{
			Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.Fe_Arrow0,true),ResourceManager.Get(CanvasLabel.Fe_Arrow1,true),ResourceManager.Get(CanvasLabel.Fe_Btn,true));
			ResourceManager.AddButtonEventOnetime(CanvasLabel.Fe_Btn,()=>{
				ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Fe_Info,true));
				EndClickConfirmButton();
			});
		});
	}
	/// <summary>
	/// Once Fe_Info has closed, the connect exemption is switched on as a flag and the skill is
	/// highlighted. The flag stays on until EndShowTip clears it.
	/// </summary>
	public static void UseBigSkill(){
		TweenRoot panelTween = ExtensionAnim.GetTweenCG(ResourceManager.Get(CanvasLabel.Fe_Info,true));
		panelTween.AddEventOnetime(EventType.BackwardFinish,()=>{
			 // Setting the flag, not ConnectExemptAmt, means every connect check passes, not just
			 // one.
			 ConnectExempt = true;
			Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.F_Arrow0,true),ResourceManager.Get(CanvasLabel.F_Skill1,true));
		});
		ResourceManager.AddButtonEventOnetime(CanvasLabel.F_SkillBk11,()=>{
			EndUseBigSkill();
			ShowTip();
		});
	}
	/// <summary>
	/// Shows the closing tip panel. The button it enables calls EndShowTip.
	/// </summary>
	public static void ShowTip(){
		ExtensionAnim.TweenForGra(ResourceManager.Get(CanvasLabel.N_Mask,true));
		ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.F_TipBK,true));
		ResourceManager.SetText(CanvasLabel.F_Tip,Language.GetStr(LanguageLabel.UI__F_Tip));
		ResourceManager.SetActive(CanvasLabel.F_TipBtn,true);
		ResourceManager.AddButtonEventOnetime(CanvasLabel.F_TipBtn,()=>{
			EndShowTip();
		});
		// Forces the content size fitter to recompute before the highlights read the tip's size,
		// since the text was just replaced.
		ResourceManager.Get<ContentSizeFitter>(CanvasLabel.F_TipBK,true).SetLayoutVertical();
		ResourceManager.Get<ContentSizeFitter>(CanvasLabel.F_TipBK,true).SetLayoutHorizontal();
		Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.F_CoinLabArrow,true),ResourceManager.Get(CanvasLabel.F_TipBtn,true),3,false);
		Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.F_CoinLabArrow,true),ResourceManager.Get(CanvasLabel.F_TipBK,true));
		Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.F_CoinLabArrow,true),ResourceManager.Get(CanvasLabel.F_Tip,true),2,false);
		Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.F_CoinLabArrow,true),ResourceManager.Get(CanvasLabel.F_DataB,true),1,false);
		Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.F_CoinLabArrow,true),ResourceManager.Get(CanvasLabel.F_CoinLab,true),2,false);
		Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.F_CoinLabArrow,true),ResourceManager.Get(CanvasLabel.F_DiamondLab,true),2,false);
	}

	/// <summary>
	/// Level thresholds kept as public statics.
	/// </summary>
	public static int VisitTutorialLevel = 8;
	public static int CommentTutorialLevel = 8;
	public static bool VisitTutorial;
	public static bool visitTutorial;
	public static int VisitTutorialIndex;
	/// <summary>
	/// Closes the visit guide and resets both exemption counters, including the one ShowVisitBtn
	/// granted if it was not used.
	/// </summary>
	public static void EndClickVisitBtn(){
		StaticsManager.GetInstance().TutoComplete("EndClickVisitBtn");
		Tutorial.HightDisable();
		VisitTutorial = false;
		ResourceManager.SetActive(CanvasLabel.N_Tutorial,false);
        PayExemptAmt = 0;ConnectExemptAmt = 0;
	}
	/// <summary>
	/// Blocks the offline panel for the length of the guide. If the manage panel is open, the code
	/// closes Fe_Info, then F_Manage, and shows the visit button only after the panel has slid
	/// back.
	/// </summary>
	public static void ClickVisitBtn(){
		VisitTutorial = true;
		visitTutorial = false;
        UIManager.BlockOfflinePanel();
		TweenRoot panelTween = ExtensionAnim.GetTweenVec(ResourceManager.Get(CanvasLabel.F_Manage0,true));
		if(panelTween.InDestination){
			TweenRoot skillTween = ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Fe_Info,true));
			skillTween.AddEventOnetime(EventType.BackwardFinish,()=>{
				ExtensionAnim.TweenBacGra(ResourceManager.Get(CanvasLabel.F_Manage,true));
				panelTween = ExtensionAnim.GetTweenVec(ResourceManager.Get(CanvasLabel.F_Manage0,true));
				panelTween.AddEventOnetime(EventType.BackwardFinish,()=>{
					ShowVisitBtn();
				});
			});
		}else{
			ShowVisitBtn();
		}
		// The block is released only after returning with C_Return and after the black mask's
		// backward tween finishes.
		ResourceManager.AddButtonEventOnetime(CanvasLabel.C_Return,()=>{
			TweenRoot blackMaskTween = ExtensionAnim.GetTweenCG(ResourceManager.Get(CanvasLabel.I_BlackMask,true));
			blackMaskTween.AddEventOnetime(EventType.BackwardFinish,()=>{
                UIManager.UnblockOfflinePanel();
			});
		});
	}
	/// <summary>
	/// Fades in the main groups. After C_Group finishes, it fades in the mask; after that, it
	/// grants one pay exemption and shows and highlights the visit button.
	/// </summary>
	public static void ShowVisitBtn(){
		ExtensionAnim.TweenReForCG(ResourceManager.Get(CanvasLabel.C_Main,true));
		ExtensionAnim.TweenReForCG(ResourceManager.Get(CanvasLabel.C_Group,true));
		ExtensionAnim.TweenReForCG(ResourceManager.Get(CanvasLabel.C_Group0,true));
        TweenRoot panelTween = null;
		panelTween = ExtensionAnim.GetTweenCG(ResourceManager.Get(CanvasLabel.C_Group,true));
		panelTween.AddEventOnetime(EventType.ForwardFinish,()=>{
			ResourceManager.SetActive(CanvasLabel.N_Tutorial,true);
			// panelTween is captured by the outer lambda and reassigned inside it. The inner
			// handler is attached to the mask tween just assigned, not to the group tween.
			panelTween = ExtensionAnim.TweenForGra(ResourceManager.Get(CanvasLabel.N_Mask,true));
			panelTween.AddEventOnetime(EventType.ForwardFinish,()=>{
				PayExemptAmt = 1;
				ResourceManager.SetActive(CanvasLabel.C_Visit,true);
				// Relayouts the row right after C_Visit is activated so the highlight uses the
				// button's final position.
				ResourceManager.Get<HorizontalLayoutGroup>(CanvasLabel.C_Group4,true).SetLayoutHorizontal();
				Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.C_VisitArrow0,true),ResourceManager.Get(CanvasLabel.C_Visit,true));
				ResourceManager.AddButtonEventOnetime(CanvasLabel.C_Visit,()=>{
					EndClickVisitBtn();
				});
			});
		});
	}

	public static bool MemoryMinigameTutorial = false;
	public static int MemoryMinigameTutorialLevel = 18;
	public static bool memoryMinigameTutorial;
	public static int MemoryMinigameTutorialIndex;
	public static void EndShowFirstCorrectButton(){
		StaticsManager.GetInstance().TutoComplete("EndShowFirstCorrectButton");
		Tutorial.HightDisable(0,false);
	}
	public static void EndShowSecondCorrectButton(){
		StaticsManager.GetInstance().TutoComplete("EndShowSecondCorrectButton");
		Tutorial.HightDisable(0,false);
	}
	public static void EndShowThirdCorrectButton(){
		StaticsManager.GetInstance().TutoComplete("EndShowThirdCorrectButton");
		Tutorial.HightDisable(0,false);
	}
	public static void EndShowFourthCorrectButton(){
		StaticsManager.GetInstance().TutoComplete("EndShowFourthCorrectButton");
		Tutorial.HightDisable(0,false);
	}
	public static void EndShowFifthCorrectButton(){
		StaticsManager.GetInstance().TutoComplete("EndShowFifthCorrectButton");
		Tutorial.HightDisable(0,false);
	}
	/// <summary>
	/// Only the last step resets the highlight with default arguments, clears the memory-tutorial
	/// flag and unpauses the minigame.
	/// </summary>
	public static void EndShowSixthCorrectButton(){
		StaticsManager.GetInstance().TutoComplete("EndShowSixthCorrectButton");
		Tutorial.HightDisable();
		MemoryMinigameTutorial = false;
		MiniGameManager.Pause = false;
	}
	/// <summary>
	/// Pauses the minigame and walks through six correct presses. Each Show step looks up the
	/// target afresh and chains to the next in its one-time handler, so the End method runs before
	/// the next highlight is placed.
	/// </summary>
	public static void PlayMemoryGame(){
		memoryMinigameTutorial = false;
		ExtensionAnim.TweenForGra(ResourceManager.Get(CanvasLabel.N_Mask,true));
		ResourceManager.SetActive(CanvasLabel.N_Tutorial,true);
		MiniGameManager.Pause = true;
		// The button index comes from the head of FindSoloGameIndexList each time a step starts.
		// The highlight follows whatever is first in that list then; if the head has not changed,
		// the same button is pointed at again.
		int i = MiniGameManager.GetMemoryGameButtonIndex(MiniGameManager.FindSoloGameIndexList[0]);
		Button memoryGameButton = MiniGameManager.D_MemoryGameBtns[i].GetComponent<Button>();
		Tutorial.HightScreen(MiniGameManager.D_MemoryGameArrows[i],memoryGameButton.transform,scaleVec:new Vector3(.05f,.05f,.05f));
		memoryGameButton.AddButtonEventOnetime(()=>{
			EndShowFirstCorrectButton();
			ShowSecondCorrectButton();
		});
	}
	public static void ShowSecondCorrectButton(){
		int i = MiniGameManager.GetMemoryGameButtonIndex(MiniGameManager.FindSoloGameIndexList[0]);
		Button memoryGameButton = MiniGameManager.D_MemoryGameBtns[i].GetComponent<Button>();
		Tutorial.HightScreen(MiniGameManager.D_MemoryGameArrows[i],memoryGameButton.transform,scaleVec:new Vector3(.05f,.05f,.05f));
		memoryGameButton.AddButtonEventOnetime(()=>{
			EndShowSecondCorrectButton();
			ShowThirdCorrectButton();
		});
	}
	public static void ShowThirdCorrectButton(){
		int i = MiniGameManager.GetMemoryGameButtonIndex(MiniGameManager.FindSoloGameIndexList[0]);
		Button memoryGameButton = MiniGameManager.D_MemoryGameBtns[i].GetComponent<Button>();
		Tutorial.HightScreen(MiniGameManager.D_MemoryGameArrows[i],memoryGameButton.transform,scaleVec:new Vector3(.05f,.05f,.05f));
		memoryGameButton.AddButtonEventOnetime(()=>{
			EndShowThirdCorrectButton();
			ShowFourthCorrectButton();
		});
	}
	public static void ShowFourthCorrectButton(){
		int i = MiniGameManager.GetMemoryGameButtonIndex(MiniGameManager.FindSoloGameIndexList[0]);
		Button memoryGameButton = MiniGameManager.D_MemoryGameBtns[i].GetComponent<Button>();
		Tutorial.HightScreen(MiniGameManager.D_MemoryGameArrows[i],memoryGameButton.transform,scaleVec:new Vector3(.05f,.05f,.05f));
		memoryGameButton.AddButtonEventOnetime(()=>{
			EndShowFourthCorrectButton();
			ShowFifthCorrectButton();
		});
	}
	public static void ShowFifthCorrectButton(){
		int i = MiniGameManager.GetMemoryGameButtonIndex(MiniGameManager.FindSoloGameIndexList[0]);
		Button memoryGameButton = MiniGameManager.D_MemoryGameBtns[i].GetComponent<Button>();
		Tutorial.HightScreen(MiniGameManager.D_MemoryGameArrows[i],memoryGameButton.transform,scaleVec:new Vector3(.05f,.05f,.05f));
		memoryGameButton.AddButtonEventOnetime(()=>{
			EndShowFifthCorrectButton();
			ShowSixthCorrectButton();
		});
	}
	public static void ShowSixthCorrectButton(){
		int i = MiniGameManager.GetMemoryGameButtonIndex(MiniGameManager.FindSoloGameIndexList[0]);
		Button memoryGameButton = MiniGameManager.D_MemoryGameBtns[i].GetComponent<Button>();
		Tutorial.HightScreen(MiniGameManager.D_MemoryGameArrows[i],memoryGameButton.transform,scaleVec:new Vector3(.05f,.05f,.05f));
		memoryGameButton.AddButtonEventOnetime(()=>{
			EndShowSixthCorrectButton();
		});
	}
	
	public static bool FindMissingMinigameTutorial = false;
	public static int FindMissingMinigameTutorialLevel = 31;
	public static bool findMissingMinigameTutorial;
	public static int FindMissingMinigameTutorialIndex;
	public static int MinFlowerForFindMissingGame = 3;
	public static void EndClickFindMissingCorrectButton(){
		StaticsManager.GetInstance().TutoComplete("EndClickFindMissingCorrectButton");
		FindMissingMinigameTutorial = false;
		Tutorial.HightDisable();
		ResourceManager.SetActive(CanvasLabel.N_Tutorial,false);
		MiniGameManager.Pause = false;
	}
	/// <summary>
	/// Only arms the flags. The caller highlights the answer with ShowFindMissingCorrectButton and
	/// finishes with EndClickFindMissingCorrectButton.
	/// </summary>
	public static void PlayFindMissingGame(){
		FindMissingMinigameTutorial = true;
		findMissingMinigameTutorial = false;
	}
	/// <summary>
	/// Pauses the minigame while the answer is highlighted; EndClickFindMissingCorrectButton
	/// unpauses it.
	/// </summary>
	public static void ShowFindMissingCorrectButton(Transform arrowTra,Transform targetTra){
		MiniGameManager.Pause = true;
		ResourceManager.SetActive(CanvasLabel.N_Tutorial,true);
		Tutorial.HightScreen(arrowTra,targetTra,scaleVec:new Vector3(.05f,.05f,.05f));		
	}
	
	public static int DressroomTutorialLevel = 13;
	public static bool DressroomTutorial;
	public static bool dressroomTutorial;
	public static int DressroomTutorialIndex;
	/// <summary>
	/// Restores C_Main2 and hides the description label and the black mask. MaskFlag is set and the
	/// tutorial buttons are hidden only after the mask's backward tween ends.
	/// </summary>
	public static void EndClickDressroomButton(){
		StaticsManager.GetInstance().TutoComplete("EndClickDressroomButton");
		DressroomTutorial = false;
		ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.C_Main2,true));
	    Tutorial.HightDisable();
	    ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.N_LabBK,true));
        TweenRoot tweenRoot = ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.I_BlackMask,true));
        tweenRoot.AddEventOnetime(EventType.BackwardFinish,()=>{
            Tutorial.MaskFlag = true;
            ResourceManager.SetActive(CanvasLabel.N_Button,false);
            ResourceManager.SetActive(CanvasLabel.N_Tutorial,false);
        });

		// The offline-panel block from ClickDressroomButton is released through this P_Return
		// handler.
		ResourceManager.AddButtonEventOnetime(CanvasLabel.P_Return,()=>{
            tweenRoot = ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.I_BlackMask,true));
			tweenRoot.AddEventOnetime(EventType.ForwardFinish,()=>{
                UIManager.UnblockOfflinePanel();
			});
		});
	}
	/// <summary>
	/// When the manage panel is open, the ShowDressroomButton handler is attached to its slide-back
	/// tween before the Fe_Info and F_Manage closes start, so the button appears only once the
	/// panel is fully back.
	/// </summary>
	public static void ClickDressroomButton(){
		DressroomTutorial = true;
		dressroomTutorial = false;
        UIManager.BlockOfflinePanel();
		TweenRoot tweenRoot = ExtensionAnim.GetTweenVec(ResourceManager.Get(CanvasLabel.F_Manage0,true));
		if(tweenRoot.InDestination){
			tweenRoot.AddEventOnetime(EventType.BackwardFinish,()=>{
				ShowDressroomButton();
			});
			tweenRoot = ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Fe_Info,true));
			tweenRoot.AddEventOnetime(EventType.BackwardFinish,()=>{
				tweenRoot = ExtensionAnim.TweenBacGra(ResourceManager.Get(CanvasLabel.F_Manage,true));
			});
		}else{
			ShowDressroomButton();
		}
	}
	/// <summary>
	/// Unlike the visit and plaza steps, this highlights immediately without waiting for the group
	/// fade, and it shows a description line at C_DressRoomLabPos.
	/// </summary>
	public static void ShowDressroomButton(){
		ExtensionAnim.TweenReForCG(ResourceManager.Get(CanvasLabel.C_Main,true));
		ExtensionAnim.TweenReForCG(ResourceManager.Get(CanvasLabel.C_Group,true));
		ExtensionAnim.TweenReForCG(ResourceManager.Get(CanvasLabel.C_Group0,true));
		ResourceManager.SetActive(CanvasLabel.N_Tutorial,true);
		ExtensionAnim.TweenForGra(ResourceManager.Get(CanvasLabel.N_Mask,true));
		Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.C_DressRoomArrow,true),ResourceManager.Get(CanvasLabel.C_DressRoom,true));
		ResourceManager.AddButtonEventOnetime(CanvasLabel.C_DressRoom,()=>{
			EndClickDressroomButton();
		});
		ResourceManager.SetText(CanvasLabel.N_Lab,Language.GetStr(LanguageLabel.UI__N_Lab));
		Tutorial.ShowDescriptScreen(ResourceManager.Get(CanvasLabel.C_DressRoomLabPos,true).position);
	}

	/// <summary>
	/// Same structure as the find-missing section, with its own flags and level.
	/// </summary>
	public static bool FindSoloMinigameTutorial = false;
	public static int FindSoloMinigameTutorialLevel = 22;
	public static bool findSoloMinigameTutorial;
	public static int FindSoloMinigameTutorialIndex;
	public static int MinFlowerForFindSoloGame = 2;
	public static void EndClickFindSoloCorrectButton(){
		StaticsManager.GetInstance().TutoComplete("EndClickFindSoloCorrectButton");
		FindSoloMinigameTutorial = false;
		Tutorial.HightDisable();
		ResourceManager.SetActive(CanvasLabel.N_Tutorial,false);
		MiniGameManager.Pause = false;
	}
	public static void PlayFindSoloGame(){
		FindSoloMinigameTutorial = true;
		findSoloMinigameTutorial = false;
	}
	/// <summary>
	/// Pauses the minigame until EndClickFindSoloCorrectButton unpauses it.
	/// </summary>
	public static void ShowFindSoloCorrectButton(Transform arrowTra,Transform targetTra){
		MiniGameManager.Pause = true;
		ResourceManager.SetActive(CanvasLabel.N_Tutorial,true);
		Tutorial.HightScreen(arrowTra,targetTra,scaleVec:new Vector3(.05f,.05f,.05f));		
	}

	public static int PlazaRoomTutorialLevel = 28;
	public static bool PlazaRoomTutorial;
	public static bool plazaRoomTutorial;
	public static int PlazaRoomTutorialIndex;

	/// <summary>
	/// The offline-panel block from ClickPlazaRoomBtn stays until X_Quit is pressed and the
	/// V_BlackMask forward tween finishes.
	/// </summary>
	public static void EndClickPlazaRoomBtn(){
		StaticsManager.GetInstance().TutoComplete("EndClickPlazaRoomBtn");
		Tutorial.HightDisable();
		PlazaRoomTutorial = false;
		ResourceManager.SetActive(CanvasLabel.N_Tutorial,false);
		PayExemptAmt = 0;ConnectExemptAmt = 0;
		ResourceManager.AddButtonEventOnetime(CanvasLabel.X_Quit,()=>{
			TweenRoot blackMaskTween = ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.V_BlackMask,true));
			blackMaskTween.AddEventOnetime(EventType.ForwardFinish,()=>{
				UIManager.UnblockOfflinePanel();
			});
		});
	}
	/// <summary>
	/// Same close-then-show pattern as ClickVisitBtn, but no pay exemption is granted.
	/// </summary>
	public static void ClickPlazaRoomBtn(){
		PlazaRoomTutorial = true;
		plazaRoomTutorial = false;
        UIManager.BlockOfflinePanel();
		TweenRoot panelTween = ExtensionAnim.GetTweenVec(ResourceManager.Get(CanvasLabel.F_Manage0,true));
		if(panelTween.InDestination){
			TweenRoot skillTween = ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Fe_Info,true));
			skillTween.AddEventOnetime(EventType.BackwardFinish,()=>{
				ExtensionAnim.TweenBacGra(ResourceManager.Get(CanvasLabel.F_Manage,true));
				panelTween = ExtensionAnim.GetTweenVec(ResourceManager.Get(CanvasLabel.F_Manage0,true));
				panelTween.AddEventOnetime(EventType.BackwardFinish,()=>{
					ShowPlazaRoomBtn();
				});
			});
		}else{
			ShowPlazaRoomBtn();
		}
	}
	public static void ShowPlazaRoomBtn(){
		ExtensionAnim.TweenReForCG(ResourceManager.Get(CanvasLabel.C_Main,true));
		ExtensionAnim.TweenReForCG(ResourceManager.Get(CanvasLabel.C_Group,true));
		ExtensionAnim.TweenReForCG(ResourceManager.Get(CanvasLabel.C_Group0,true));
        TweenRoot panelTween = null;
		panelTween = ExtensionAnim.GetTweenCG(ResourceManager.Get(CanvasLabel.C_Group,true));
		panelTween.AddEventOnetime(EventType.ForwardFinish,()=>{
			ResourceManager.SetActive(CanvasLabel.N_Tutorial,true);
			panelTween = ExtensionAnim.TweenForGra(ResourceManager.Get(CanvasLabel.N_Mask,true));
			panelTween.AddEventOnetime(EventType.ForwardFinish,()=>{
				ResourceManager.SetActive(CanvasLabel.C_EnterPlazaRoom,true);
				ResourceManager.SetActive(CanvasLabel.C_EnterPlazaRoom0,true);
				// Calculating the input sizes before SetLayoutHorizontal makes the row include the
				// two entries just activated.
				ResourceManager.Get<HorizontalLayoutGroup>(CanvasLabel.C_Group4,true).CalculateLayoutInputHorizontal();
				ResourceManager.Get<HorizontalLayoutGroup>(CanvasLabel.C_Group4,true).SetLayoutHorizontal();
				Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.C_PlazaRoomArrow0,true),ResourceManager.Get(CanvasLabel.C_EnterPlazaRoom,true));
				ResourceManager.AddButtonEventOnetime(CanvasLabel.C_EnterPlazaRoom,()=>{
					EndClickPlazaRoomBtn();
				});
			});
		});
	}

	/// <summary>
	/// Fashion-show guide order: Begin, ClickFashionShowBtn, ShowHomePageDesc, ClickMineTabButton,
	/// ShowLeaveDesc, ShowCloseDesc, ClickShareButton, EndFashionShowTutorial. Each End method
	/// calls the next step directly.
	/// </summary>
	public static int FashionShowTutorialLevel = 21;
	public static bool FashionShowTutorial;
	public static bool fashionShowTutorial;
	public static int FashionShowTutorialIndex;
	public static void EndClickFashionShowBtn(){
		StaticsManager.GetInstance().TutoComplete("EndClickFashionShowBtn");
		Tutorial.HightDisable();
		ResourceManager.SetActive(CanvasLabel.N_Tutorial,false);
		ShowHomePageDesc();
	}
	/// <summary>
	/// Hides the home-page tip before the mine-tab step highlights its button.
	/// </summary>
	public static void EndHomePageDesc(){
		StaticsManager.GetInstance().TutoComplete("EndHomePageDesc");
		ResourceManager.SetActive(CanvasLabel.Pi_Tutorial,false);
		ResourceManager.SetActive(CanvasLabel.Pi_HomePageTipBK,false);
		ResourceManager.SetActive(CanvasLabel.Pi_HomePageTipBtn,false);
		ClickMineTabButton();
	}
	public static void EndClickMineTabButton(){
		StaticsManager.GetInstance().TutoComplete("EndClickMineTabButton");
	    Tutorial.HightDisable();
		ResourceManager.SetActive(CanvasLabel.N_Tutorial,false);
		ResourceManager.SetActive(CanvasLabel.Pi_Tutorial,true);
		// Moves both objects to last sibling so they draw above the panel's other children.
		ResourceManager.Get(CanvasLabel.Pi_Tutorial,true).SetAsLastSibling();
		ResourceManager.Get(CanvasLabel.Pi_LeaveTipBK,true).SetAsLastSibling();
		// ShowLeaveDesc runs after a 1 s delay through DelayCall.
		DelayCall.Call(1,ShowLeaveDesc);
	}
	public static void EndLeaveDesc(){
		StaticsManager.GetInstance().TutoComplete("EndLeaveDesc");
	    Tutorial.HightDisable();
		ResourceManager.SetActive(CanvasLabel.N_Tutorial,false);
		ResourceManager.SetActive(CanvasLabel.Pi_Tutorial,false);
		ResourceManager.SetActive(CanvasLabel.Pi_LeaveTipBK,false);
		ShowCloseDesc();
	}
	public static void EndCloseDesc(){
		StaticsManager.GetInstance().TutoComplete("EndCloseDesc");
		ResourceManager.SetActive(CanvasLabel.P_Tutorial,false);
		ResourceManager.SetActive(CanvasLabel.P_CloseTipBK,false);
		ResourceManager.SetActive(CanvasLabel.P_CloseTipBtn,false);
		ClickShareButton();
	}
	/// <summary>
	/// Final fashion-show step: clears both flags and resets both exemption counters.
	/// </summary>
	public static void EndFashionShowTutorial(){
		StaticsManager.GetInstance().TutoComplete("EndFashionShowTutorial");
		ResourceManager.SetActive(CanvasLabel.P_Tutorial,false);
		ResourceManager.SetActive(CanvasLabel.P_CreateTipBK,false);
	    Tutorial.HightDisable();
		FashionShowTutorial = false;fashionShowTutorial = false;
		ResourceManager.SetActive(CanvasLabel.N_Tutorial,false);
		PayExemptAmt = 0;ConnectExemptAmt = 0;
	}
	/// <summary>
	/// All four tip texts are set up front so later steps only toggle their visibility.
	/// </summary>
	public static void BeginFashionShowTutorial(){
		FashionShowTutorial = true;
		ResourceManager.SetText(CanvasLabel.Pi_HomePageTip,Language.GetStr(LanguageLabel.Tutorial__ShowButtonDesc));
		ResourceManager.SetText(CanvasLabel.Pi_LeaveTip,Language.GetStr(LanguageLabel.Tutorial__ShareButtonDesc));
		ResourceManager.SetText(CanvasLabel.P_CloseTip,Language.GetStr(LanguageLabel.Tutorial__CloseDesc));
		ResourceManager.SetText(CanvasLabel.P_CreateTip,Language.GetStr(LanguageLabel.Tutorial__CreateButtonDesc));
		UIManager.BlockOfflinePanel();
		TweenRoot tween = ExtensionAnim.GetTweenVec(ResourceManager.Get(CanvasLabel.F_Manage0,true));
		// F_Manage0 at its destination means the manage panel is open; it is closed first so the
		// fashion button is not covered.
		if(tween.InDestination){
			tween = ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Fe_Info,true));
			tween.AddEventOnetime(EventType.BackwardFinish,()=>{
				ExtensionAnim.TweenBacGra(ResourceManager.Get(CanvasLabel.F_Manage,true));
				tween = ExtensionAnim.GetTweenVec(ResourceManager.Get(CanvasLabel.F_Manage0,true));
				tween.AddEventOnetime(EventType.BackwardFinish,()=>{
					ClickFashionShowBtn();
				});
			});
		}else{
			ClickFashionShowBtn();
		}
	}
	public static void ClickFashionShowBtn(){
		ExtensionAnim.TweenReForCG(ResourceManager.Get(CanvasLabel.C_Main,true));
		ExtensionAnim.TweenReForCG(ResourceManager.Get(CanvasLabel.C_Group,true));
		ExtensionAnim.TweenReForCG(ResourceManager.Get(CanvasLabel.C_Group0,true));
        TweenRoot tween = null;
		tween = ExtensionAnim.GetTweenCG(ResourceManager.Get(CanvasLabel.C_Group,true));
		tween.AddEventOnetime(EventType.ForwardFinish,()=>{
			ResourceManager.SetActive(CanvasLabel.N_Tutorial,true);
			tween = ExtensionAnim.TweenForGra(ResourceManager.Get(CanvasLabel.N_Mask,true));
			tween.AddEventOnetime(EventType.ForwardFinish,()=>{
				ResourceManager.SetActive(CanvasLabel.C_FashionShowButton,true);
				ResourceManager.Get<HorizontalLayoutGroup>(CanvasLabel.C_Group4,true).CalculateLayoutInputHorizontal();
				ResourceManager.Get<HorizontalLayoutGroup>(CanvasLabel.C_Group4,true).SetLayoutHorizontal();
				Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.C_FashionShowArrow,true),ResourceManager.Get(CanvasLabel.C_FashionShowButton,true));
				ResourceManager.AddButtonEventOnetime(CanvasLabel.C_FashionShowButton,()=>{
					EndClickFashionShowBtn();
				});
			});
		});
	}
	/// <summary>
	/// The layout is rebuilt right after activation so the tip box has its size before the
	/// highlight. The highlight waits for the fashion home panel to finish sliding in.
	/// </summary>
	public static void ShowHomePageDesc(){
		ResourceManager.SetActive(CanvasLabel.Pi_Tutorial,true);
		ResourceManager.SetActive(CanvasLabel.Pi_HomePageTipBK,true);
		ResourceManager.SetActive(CanvasLabel.Pi_HomePageTipBtn,true);
		LayoutRebuilder.ForceRebuildLayoutImmediate(ResourceManager.Get<RectTransform>(CanvasLabel.Pi_HomePageTipBK,true));
		TweenRoot tween = ExtensionAnim.GetTweenVec(ResourceManager.Get(CanvasLabel.Pi_FashionShowHomePanel,true));
		tween.AddEventOnetime(EventType.ForwardFinish,()=>{
			ResourceManager.SetActive(CanvasLabel.N_Tutorial,true);
			Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.Pi_HomePageArrow1,true),
				ResourceManager.Get(CanvasLabel.Pi_HomePageArrow0,true),ResourceManager.Get(CanvasLabel.Pi_ShareBg,true));
			// Pauses the mask's graphic tween and puts it at its origin. ClickMineTabButton later
			// sets it to its destination.
			ExtensionAnim.GetTweenGra(ResourceManager.Get(CanvasLabel.N_Mask,true)).Pause();
			ExtensionAnim.GetTweenGra(ResourceManager.Get(CanvasLabel.N_Mask,true)).InOrigin = true;		
			ResourceManager.AddButtonEventOnetime(CanvasLabel.Pi_HomePageTipBtn,EndHomePageDesc);
		});
	}
	public static void ClickMineTabButton(){
		ResourceManager.SetActive(CanvasLabel.N_Tutorial,true);
		// Puts the mask tween at its destination state for this highlight, undoing the origin
		// state that ShowHomePageDesc set.
		ExtensionAnim.GetTweenGra(ResourceManager.Get(CanvasLabel.N_Mask,true)).InDestination = true;		
		Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.Pi_MineTabButtonArrow,true),
			ResourceManager.Get(CanvasLabel.Pi_MineTabButton,true));
		ResourceManager.PushButtonEventOnetime(CanvasLabel.Pi_MineTabButton,()=>{
			EndClickMineTabButton();
		});
	}
	public static void ShowLeaveDesc(){
		ResourceManager.SetActive(CanvasLabel.Pi_LeaveTipBK,true);
		LayoutRebuilder.ForceRebuildLayoutImmediate(ResourceManager.Get<RectTransform>(CanvasLabel.Pi_LeaveTipBK,true));
		ResourceManager.SetActive(CanvasLabel.N_Tutorial,true);
		Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.Pi_ShareArrow,true),
			ResourceManager.Get(CanvasLabel.Pi_ShareBg,true));
		ExtensionAnim.GetTweenGra(ResourceManager.Get(CanvasLabel.N_Mask,true)).Pause();
		ExtensionAnim.GetTweenGra(ResourceManager.Get(CanvasLabel.N_Mask,true)).InOrigin = true;		
		ResourceManager.AddButtonEventOnetime(CanvasLabel.Pi_Share,EndLeaveDesc);
	}
	/// <summary>
	/// The tip button handler is registered at once. The layout rebuild and highlight come 0.5 s
	/// later, so a click inside that delay runs EndCloseDesc before the delayed highlight appears.
	/// </summary>
	public static void ShowCloseDesc(){
		ResourceManager.SetActive(CanvasLabel.P_Tutorial,true);
		ResourceManager.SetActive(CanvasLabel.P_CloseTipBtn,true);
		ResourceManager.SetActive(CanvasLabel.P_CloseTipBK,true);
		DelayCall.Call(.5f,()=>{
			LayoutRebuilder.ForceRebuildLayoutImmediate(ResourceManager.Get<RectTransform>(CanvasLabel.P_CloseTipBK,true));
			ResourceManager.SetActive(CanvasLabel.N_Tutorial,true);
			Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.P_CloseArrow0,true),
				ResourceManager.Get(CanvasLabel.P_CloseArrow1,true),ResourceManager.Get(CanvasLabel.Pi_ShareBg,true));
			ExtensionAnim.GetTweenGra(ResourceManager.Get(CanvasLabel.N_Mask,true)).Pause();
			ExtensionAnim.GetTweenGra(ResourceManager.Get(CanvasLabel.N_Mask,true)).InOrigin = true;		
		});
		ResourceManager.AddButtonEventOnetime(CanvasLabel.P_CloseTipBtn,EndCloseDesc);
	}
	/// <summary>
	/// Puts P_Tutorial in front and points from the Pi_LeaveTipBK transform at the fashion-show
	/// button. The create-tip layout is rebuilt after a 0.5 s delay.
	/// </summary>
	public static void ClickShareButton(){
		ResourceManager.Get(CanvasLabel.P_Tutorial,true).SetAsLastSibling();
		ResourceManager.SetActive(CanvasLabel.P_Tutorial,true);
		ResourceManager.SetActive(CanvasLabel.P_CreateTipBK,true);
		DelayCall.Call(.5f,()=>{
			LayoutRebuilder.ForceRebuildLayoutImmediate(ResourceManager.Get<RectTransform>(CanvasLabel.P_CreateTipBK,true));
		});
		ResourceManager.SetActive(CanvasLabel.N_Tutorial,true);
		Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.Pi_LeaveTipBK,true),
			ResourceManager.Get(CanvasLabel.P_FashionShowButton,true));
		ExtensionAnim.GetTweenGra(ResourceManager.Get(CanvasLabel.N_Mask,true)).Pause();
		ExtensionAnim.GetTweenGra(ResourceManager.Get(CanvasLabel.N_Mask,true)).InOrigin = true;		
		ResourceManager.AddButtonEventOnetime(CanvasLabel.P_FashionShowButton,()=>{
			EndFashionShowTutorial();
		});
	}

	public static bool changeMouseTutorial = false;
	public static int ChangeMouseTutorialLevel = 39;
	/// <summary>
	/// Unsubscribes itself from onClick, so it runs once per BeginChangeMouseTutorial. It fades the
	/// canvas back, hides the scene arrow and releases the offline-panel block from ClickPlayer.
	/// </summary>
	public static void EndChangeMouseTutorial(){
		ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Canvas,true));
		PlayerManager.Player.onClick-=EndChangeMouseTutorial;
		changeMouseTutorial = false;
		Tutorial.HightDisable();
		ExtensionComponent.SetActive(Tutorial.SceneArrow,false);
		UIManager.UnblockOfflinePanel();
	}
	/// <summary>
	/// Closes the manage panel if it is open, then waits for its slide-back before highlighting the
	/// player.
	/// </summary>
	public static void BeginChangeMouseTutorial(){
        TweenRoot tween = ExtensionAnim.GetTweenVec(ResourceManager.Get(CanvasLabel.F_Manage0,true));
		if(tween.InDestination){
			tween = ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Fe_Info,true));
			tween.AddEventOnetime(EventType.BackwardFinish,()=>{
				ExtensionAnim.TweenBacGra(ResourceManager.Get(CanvasLabel.F_Manage,true));
				tween = ExtensionAnim.GetTweenVec(ResourceManager.Get(CanvasLabel.F_Manage0,true));
				tween.AddEventOnetime(EventType.BackwardFinish,()=>{
					ClickPlayer();
				});
			});
		}else{
			ClickPlayer();
		}
	}
	/// <summary>
	/// Highlights the player in the scene using its "HighLightPos" child; ChildDic must contain
	/// that key.
	/// </summary>
	public static void ClickPlayer(){
		ExtensionComponent.SetActive(SceneMask.inst,true);
		Tutorial.HightScene(.1f,.22f,PlayerManager.Player.transform,PlayerManager.Player.ChildDic["HighLightPos"]);
		ExtensionComponent.SetActive(Tutorial.SceneArrow,true);
		// Fades the canvas out (its tween runs from alpha 1 to 0); EndChangeMouseTutorial fades it
		// back when the player is clicked.
		ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.Canvas,true));
		// Subscribe only once per run: every extra subscription adds another handler, and
		// EndChangeMouseTutorial removes only one.
		PlayerManager.Player.onClick+=EndChangeMouseTutorial;
        UIManager.BlockOfflinePanel();
	}
}
