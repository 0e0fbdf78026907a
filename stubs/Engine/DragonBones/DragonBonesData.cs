// Stand-in for the DragonBones runtime's data (DragonBonesData, UnityTextureAtlasData): reads the JSON exports' armature, slot, display and animation names, durations and end-of-animation actions; no geometry.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace DragonBones
{
	public class DragonBonesData
	{
		public string name;
		internal readonly Dictionary<string, ArmatureData> armatures = new Dictionary<string, ArmatureData>();

		internal static DragonBonesData Parse(TextAsset asset)
		{
			using (JsonDocument document = JsonDocument.Parse(asset.text))
			{
				JsonElement root = document.RootElement;
				DragonBonesData data = new DragonBonesData();
				data.name = GetString(root, "name", asset.name);
				float frameRate = GetNumber(root, "frameRate", 24f);
				foreach (JsonElement armature in GetArray(root, "armature"))
				{
					ArmatureData armatureData = ArmatureData.Parse(armature, frameRate);
					data.armatures[armatureData.name] = armatureData;
				}
				return data;
			}
		}

		internal static string GetString(JsonElement element, string key, string fallback)
		{
			JsonElement value;
			return element.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.String ? value.GetString() : fallback;
		}

		internal static float GetNumber(JsonElement element, string key, float fallback)
		{
			JsonElement value;
			return element.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.Number ? value.GetSingle() : fallback;
		}

		internal static IEnumerable<JsonElement> GetArray(JsonElement element, string key)
		{
			JsonElement value;
			if (element.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.Array)
			{
				foreach (JsonElement item in value.EnumerateArray())
				{
					yield return item;
				}
			}
		}
	}

	internal class ArmatureData
	{
		public string name;
		public readonly List<SlotData> slots = new List<SlotData>();
		public readonly Dictionary<string, AnimationData> animations = new Dictionary<string, AnimationData>();

		public static ArmatureData Parse(JsonElement armature, float frameRate)
		{
			ArmatureData data = new ArmatureData();
			data.name = DragonBonesData.GetString(armature, "name", "");
			frameRate = DragonBonesData.GetNumber(armature, "frameRate", frameRate);

			Dictionary<string, List<JsonElement>> displays = new Dictionary<string, List<JsonElement>>();
			foreach (JsonElement skin in DragonBonesData.GetArray(armature, "skin"))
			{
				foreach (JsonElement slot in DragonBonesData.GetArray(skin, "slot"))
				{
					string slotName = DragonBonesData.GetString(slot, "name", "");
					if (!displays.ContainsKey(slotName))
					{
						displays[slotName] = new List<JsonElement>(DragonBonesData.GetArray(slot, "display"));
					}
				}
			}

			foreach (JsonElement slot in DragonBonesData.GetArray(armature, "slot"))
			{
				SlotData slotData = new SlotData();
				slotData.name = DragonBonesData.GetString(slot, "name", "");
				int displayIndex = (int)DragonBonesData.GetNumber(slot, "displayIndex", 0f);
				List<JsonElement> slotDisplays;
				if (displays.TryGetValue(slotData.name, out slotDisplays) && displayIndex >= 0 && displayIndex < slotDisplays.Count)
				{
					slotData.displayName = DragonBonesData.GetString(slotDisplays[displayIndex], "name", null);
					slotData.displayIsArmature = DragonBonesData.GetString(slotDisplays[displayIndex], "type", "image") == "armature";
				}
				data.slots.Add(slotData);
			}

			foreach (JsonElement animation in DragonBonesData.GetArray(armature, "animation"))
			{
				AnimationData animationData = new AnimationData();
				animationData.name = DragonBonesData.GetString(animation, "name", "");
				animationData.duration = DragonBonesData.GetNumber(animation, "duration", 0f) / frameRate;
				animationData.playTimes = (int)DragonBonesData.GetNumber(animation, "playTimes", 1f);
				// The action frame at the animation's end (its "gotoAndPlay" actions); the data has no others.
				float position = 0f;
				foreach (JsonElement frame in DragonBonesData.GetArray(animation, "frame"))
				{
					foreach (JsonElement action in DragonBonesData.GetArray(frame, "actions"))
					{
						string play = DragonBonesData.GetString(action, "gotoAndPlay", null);
						if (play != null && position >= animationData.duration)
						{
							animationData.endActions.Add(play);
						}
					}
					position += DragonBonesData.GetNumber(frame, "duration", 0f) / frameRate;
				}
				data.animations[animationData.name] = animationData;
			}
			return data;
		}
	}

	internal class SlotData
	{
		public string name;
		public string displayName;
		public bool displayIsArmature;
	}

	internal class AnimationData
	{
		public string name;
		public float duration;
		public int playTimes;
		public readonly List<string> endActions = new List<string>();
	}

	public class UnityTextureAtlasData
	{
		public string name;
		public string texturePath;
		public Material material;

		/// <summary>
		/// The texture at texturePath is only recorded here and never loaded, so the material
		/// carries no texture, unlike the runtime, which puts the atlas texture on it.
		/// </summary>
		internal static UnityTextureAtlasData Parse(TextAsset asset, string texturePath)
		{
			using (JsonDocument document = JsonDocument.Parse(asset.text))
			{
				UnityTextureAtlasData data = new UnityTextureAtlasData();
				data.name = DragonBonesData.GetString(document.RootElement, "name", asset.name);
				data.texturePath = texturePath;
				data.material = new Material(Shader.Find("Sprites/Default"));
				return data;
			}
		}
	}
}
