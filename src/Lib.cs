/*
 * Gathers shared sprites, materials, preference key names and colors as static members. Each
 * sprite and material property calls ResourceManager on every read instead of storing the result.
 * Whether repeated reads return the same object therefore depends on ResourceManager.
 */
using UnityEngine;

public class Lib {
	public static Sprite WifiOn {
		get {
			return ResourceManager.LoadSprite(ResourceLabel.WifiOn, Folder.UI);
		}
	}

	public static Sprite WifiOff {
		get {
			return ResourceManager.LoadSprite(ResourceLabel.WifiOff, Folder.UI); 
		}
	}

	public static Sprite PackSprite {
		get {
			return ResourceManager.LoadSprite(ResourceLabel.Pack, Folder.UI);
		}
	}

	public static Sprite GoldSprite {
		get {
			return ResourceManager.LoadSprite(ResourceLabel.Gold, Folder.UI); 
		}
	}
	
	public static Sprite DiamondSprite {
		get {
			return ResourceManager.LoadSprite(ResourceLabel.Diamond, Folder.UI);
		}
	}

	/// <summary>
	/// Unlike the other sprites, this one is loaded from the Scene folder rather than UI.
	/// </summary>
	public static Sprite BigGoldSprite 
	{
		get 
		{
            return ResourceManager.LoadSprite (ResourceLabel.BigGold, Folder.Scene);
		}
	}

	/// <summary>
	/// Loads a single Sprite from the Atlas folder under the Atlas label.
	/// </summary>
	public static Sprite Atlas
	{
		get 
		{
				return ResourceManager.LoadSprite (ResourceLabel.Atlas, Folder.Atlas);
		}
	}

	public static Material GrayMat {
		get {
			return ResourceManager.Load<Material>(ResourceLabel.GrayMat, Folder.UI); 
		}
	}

	public static Material UIMaskMat {
		get {
			return ResourceManager.Load<Material>(ResourceLabel.UIMaskMat, Folder.UI);
		}
	}

	public static Material GraySpriteMat {
		get {
			return ResourceManager.Load<Material>(ResourceLabel.GraySpriteMat, Folder.UI);
		}
	}

	public static Material GrayMeshMat {
		get {
			return ResourceManager.Load<Material>(ResourceLabel.GrayMeshMat, Folder.UI);
		}
	}

	/// <summary>
	/// This is the only material load that passes the extra ObjType.Null argument; the others use
	/// the two-argument form.
	/// </summary>
	public static Material DragonboneUGUIMat {
		get {
			return ResourceManager.Load<Material>(ResourceLabel.DragonboneUGUIMat, Folder.UI, ObjType.Null);
		}
	}

	/// <summary>
	/// These are plain public static strings, not constants, so any code can reassign them.
	/// </summary>
	public static string ConfigPrefs = "config";
	public static string AudioPrefs = "AudioOn";
	public static string MusicPrefs = "MusicOn";

	/// <summary>
	/// Colors are built from 0–255 channel values divided by 255; for example, SelfMessage red is
	/// 21/255 ≈ 0.082. Where alpha is omitted, as in Orange and LightGray, it defaults to 1.
	/// </summary>
	public static Color SelfMessage = new Color(21f / 255f, 96f / 255f, 96f / 255f, 1f);
	/// <summary>
	/// OtherMessage and PrivateMessageOtherBlack hold the same black at alpha 180/255 ≈ 0.706.
	/// </summary>
	public static Color OtherMessage = new Color(0f, 0f, 0f, 180f / 255f);
	public static Color FirstRank = new Color(1f, 128f / 255f, 171f / 255f, 1f);
	public static Color SecondRank = new Color(95f / 255f, 214f / 255f, 1f, 1f);
	/// <summary>
	/// 124 / 255f is still float division because the divisor is a float, giving ≈ 0.486 rather
	/// than 0.
	/// </summary>
	public static Color ThirdRank = new Color(54f / 255f, 205f / 255f, 124 / 255f, 1f); 
	public static Color NormalRank = new Color(185f / 255f, 185f / 255f, 185 / 255f, 1f); 
	/// <summary>
	/// Integer numerators over 255f divide as floats, so 255 / 255f is 1f and 128 / 255f is ≈
	/// 0.502.
	/// </summary>
	public static Color Pink = new Color(255 / 255f, 128 / 255f, 171 / 255f, 1f); 
	public static Color Orange = new Color(233 / 255f, 63 / 255f, 20 / 255f);
	public static Color LightGray = new Color(165 / 255f, 192 / 255f, 200 / 255f);
	public static Color RoomClosing = new Color(240 / 255f, 103 / 255f, 101 / 255f, 1f);
	public static Color RoomRunning = new Color(90 / 255f, 170 / 255f, 39 / 255f, 1f);

	public static Color PraiseTextWhite = new Color(1f, 1f, 1f, 1f);
	public static Color PraiseTextBlue = new Color(94f / 255f, 114f / 255f, 216f / 255f, 1f); 
	public static Color PrivateMessageSelfGreen = new Color(122 / 255f, 188 / 255f, 89 / 255f, 1f); 
	public static Color PrivateMessageOtherBlack = new Color(0f, 0f, 0f, 180f / 255f);


}
