/*
 * Sets up the plaza room scene once, animates its background every frame, and turns taps on the
 * room into move orders. Initialize loads the scene prefab and attaches a PlazaRoom component.
 * That component's Update spawns stars through two static StarCreater instances, and re-stacks the
 * UI overlays whenever any player's transform has changed. ResetDepth merges each player's message
 * box and nickname with the entries other code registers in ControllDepthDictionary, then reorders
 * them by world z. Language changes decide which of two greeting sprites is visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DragonBones;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Lookup names passed to ResourceManager to fetch scene objects such as the clouds, the phonograph
/// and the greeting sprites.
/// </summary>
public class PlazaRoomLabel {
	public static string	PlayerLeftDownBorder = "PlayerLeftDownBorder";
	public static string	PlayerRightTopBorder = "PlayerRightTopBorder";
	public static string	PlazaRoomDefaultPosition = "PlazaRoomDefaultPosition";
	public static string	PlazaRoomSky = "PlazaRoomSky";
	public static string	PlazaRoomCameraLeftBorder = "PlazaRoomCameraLeftBorder";
	public static string	PlazaRoomCameraRightBorder = "PlazaRoomCameraRightBorder";
	public static string	PlazaRoomChestPos = "PlazaRoomChestPos";
	public static string	PlazaRoom = "PlazaRoom";
	public static string	HeartSprite = "HeartSprite";
	public static string	WelcomeSprite = "WelcomeSprite";
	public static string	PhonoGraph = "PhonoGraph";
	public static string	PlazaRoomCloud1 = "PlazaRoomCloud1";
	public static string	PlazaRoomCloud2 = "PlazaRoomCloud2";
	public static string	PlazaRoomCloud3 = "PlazaRoomCloud3";
}

public class PlazaRoom : MonoBehaviour, IPointerClickHandler {
	private static string	PhonoGraphAnimName = "newAnimation";
	/// <summary>
	/// Guards Initialize so the scene, the star creators and the language subscription are set up
	/// only once; nothing in this class clears it.
	/// </summary>
	public static bool		Initialized;

	/// <summary>
	/// Added to every raycast hit, so a hit at (2, 1, 0) becomes the destination (2, 1, -3).
	/// </summary>
	private static Vector3	HitPosOffset = new Vector3(0,0,-3);

	public static void	Initialize() {
		if (PlazaRoom.Initialized)
			return;

		// Set before LoadScene runs, so any call back into Initialize during loading returns at
		// once.
		PlazaRoom.Initialized = true;
		LoadScene();

		InitCloud();
	}

	/// <summary>
	/// Each cloud tweens to x = -21 and keeps its own y and z, with Repeat set so the motion loops.
	/// The three clouds get different numeric arguments, so they drift out of step.
	/// </summary>
	private static void	InitCloud() {
		Transform cloud = ResourceManager.Get(PlazaRoomLabel.PlazaRoomCloud1);
		TweenRoot cloudTween = cloud.CreateTweenVec2D(new Vector3(-21, cloud.localPosition.y, cloud.localPosition.z), 115, true, false, true, Curve.Linear, false);
		cloudTween.Repeat = true;
		cloudTween.StartForward();

		cloud = ResourceManager.Get(PlazaRoomLabel.PlazaRoomCloud2);
		cloudTween = cloud.CreateTweenVec2D(new Vector3(-21, cloud.localPosition.y, cloud.localPosition.z), 157.5f, true, false, true, Curve.Linear, false);
		cloudTween.Repeat = true;
		cloudTween.StartForward();

		cloud = ResourceManager.Get(PlazaRoomLabel.PlazaRoomCloud3);
		cloudTween = cloud.CreateTweenVec2D(new Vector3(-21, cloud.localPosition.y, cloud.localPosition.z), 200, true, false, true, Curve.Linear, false);
		cloudTween.Repeat = true;
		cloudTween.StartForward();
	}

	private static void LoadScene() {
		// Two independent spawners are ticked from one Update, so two stars can appear in the same
		// frame when both timers expire.
		StarCreaters.Add(new StarCreater());
		StarCreaters.Add(new StarCreater());

		Transform	plazaRoom = ResourceManager.Get(PlazaRoomLabel.PlazaRoom, Folder.Scene, true, null, true, ObjType.Null, null);
		// The attached component is what receives Update and pointer clicks; all the state it uses
		// is static and shared.
		plazaRoom.AddComponent<PlazaRoom>();
		// Skeleton and texture atlas data must be in the factory before BuildArmatureComponent can
		// build the phonograph armature.
		UnityFactory.factory.LoadDragonBonesData(ResourceManager.Load<TextAsset>( ResourceLabel.PhonoGraphSke,Folder.Config));
		UnityFactory.factory.LoadTextureAtlasData(ResourceManager.Load<TextAsset>( ResourceLabel.PhonoGraphTex,Folder.Config),ResourceLabel.PhonoGraphTexture);
		UnityArmatureComponent phonogroph = UnityFactory.factory.BuildArmatureComponent(PlazaRoomLabel.PhonoGraph);
		phonogroph.transform.parent = ResourceManager.Get(PlazaRoomLabel.PhonoGraph);
		phonogroph.anim.Play(PhonoGraphAnimName,-1);
		phonogroph.transform.localPosition = Vector3.zero;

		// Subscribing and then calling once with the current language sets the sprites straight
		// away instead of waiting for the first change event.
		LanguageManager.OnLanguageChange += OnLanguageChange;
		OnLanguageChange(CurrentLanguage.Default, LanguageManager.CurrentLanguage);
	}

	private static List<StarCreater> StarCreaters = new List<StarCreater>();

	public void Update() {
		CreateStarThread();

		ControllDepthThread();
	}

	public void CreateStarThread() {
		foreach(var starCreater in StarCreaters) {
			starCreater.Update();
		}
	}

	public static Dictionary<Transform,List<Transform>>		ControllDepthDictionary = new Dictionary<Transform, List<Transform>>();

	/// <summary>
	/// One changed player is enough to re-sort everything, so the loop stops at the first one
	/// found.
	/// </summary>
	public void ControllDepthThread() {
		foreach(var player in SFSManager.GardenSmartFox.PlazaRoomController.UserInstanceDictionary.Values) {
			if(player.Player.transform.hasChanged) {
				ResetDepth();
				break;
			}
		}
	}

	/// <summary>
	/// Builds a map from each depth key to the UI transforms that follow it. Keys must be distinct
	/// across players and registered entries, because Dictionary.Add throws on a repeat. The keys
	/// are ordered with MySort using a world-z comparison. Each key's transforms are then moved to
	/// the end of their sibling list in that order, so in Unity UI the last key's transforms end up
	/// drawn on top.
	/// </summary>
	public void ResetDepth() {
		Dictionary<Transform,List<Transform>> all = new Dictionary<Transform, List<Transform>>();
		foreach(var player in SFSManager.GardenSmartFox.PlazaRoomController.UserInstanceDictionary.Values) {
			all.Add(player.Player.transform, new List<Transform>() {
				player.MessageBox,player.NickNameTransform,
			});
		}
		foreach(var item in ControllDepthDictionary) {
			all.Add(item.Key, item.Value);
		}
		List<Transform> totalKeys = all.Keys.ToList();
		totalKeys.MySort((transform0, transform1) => {
			return transform0.position.z > transform1.position.z;
		} );
		for(int i=0;i<totalKeys.Count;i++) {
			for(int j=0;j<all[totalKeys[i]].Count;j++) {
				all[totalKeys[i]][j].SetAsLastSibling();
			}
		}
	}

	/// <summary>
	/// Spawns one pooled star under the plaza room each time its timer passes a randomly chosen
	/// interval. StarSpawnTime starts at 0, so the first Update already spawns a star.
	/// </summary>
	class StarCreater {
		public float	StarSpawnTime;
		public float	StarSpawnTimer;

		public float	MinStarSpawnTime = 0.1f;
		public float	MaxStarSpawnTime = 0.3f;
		public float	LeftStarBorder;
		public float	RightStarBorder = 16;
		public float	DownStarBorder;
		public float	UpStarBorder = 4.6f;
		public Vector3	MinStarScale = new Vector3(0.5f,0.5f,0.5f);
		public Vector3	MaxStarScale = new Vector3(1,1,1);

		public void Update() {
			StarSpawnTimer += Time.deltaTime;
			if(StarSpawnTimer >= StarSpawnTime) {
				// The next wait is drawn uniformly from 0.1 to 0.3 seconds; a draw of 0.2 spawns
				// roughly five stars a second per creator.
				StarSpawnTime = UnityEngine.Random.Range(MinStarSpawnTime, MaxStarSpawnTime);
				StarSpawnTimer = 0;
				Transform		star = ResourceManager.Get(ResourceLabel.PlazaRoomStar, Folder.Scene, false, ResourceManager.Get(PlazaRoomLabel.PlazaRoom), false, ObjType.PlazaRoomStar, typeof(PlazaRoomStar) );
				star.GetComponent<PlazaRoomStar>().Show();
				// The scale is interpolated between half size and full size; for example, a draw
				// of 0.5 gives a scale of 0.75 on every axis.
				star.localScale = Vector3.Lerp(MinStarScale,MaxStarScale,UnityEngine.Random.Range(0f, 1f));
				// Left and Down borders default to 0, so the position falls in x from 0 to 16 and
				// y from 0 to 4.6.
				star.SetX(UnityEngine.Random.Range(LeftStarBorder,RightStarBorder));
				star.SetY(UnityEngine.Random.Range(DownStarBorder,UpStarBorder));
			}
		}
	}

	/// <summary>
	/// Exactly one of the two sprites is active: the heart for Simplified Chinese, the welcome
	/// sprite for every other language.
	/// </summary>
	static void OnLanguageChange(CurrentLanguage fromLanguage, CurrentLanguage toLanguage) {
		if(toLanguage == CurrentLanguage.ChineseSimplified) {
			ResourceManager.SetActive(PlazaRoomLabel.WelcomeSprite, false);
			ResourceManager.SetActive(PlazaRoomLabel.HeartSprite, true);
		}
		else {
			ResourceManager.SetActive(PlazaRoomLabel.WelcomeSprite, true);
			ResourceManager.SetActive(PlazaRoomLabel.HeartSprite, false);
		}
	}

	public void OnPointerClick(PointerEventData eventData) {
		SFSManager.GardenSmartFox.PlazaRoomController.MoveTo(HitPositionToDestination(eventData.pointerCurrentRaycast.worldPosition));
	}

	public static Vector3 HitPositionToDestination(Vector3 hitPosition) {
		return hitPosition + HitPosOffset;
	}
}
