// Stand-in for the DragonBones Unity runtime's UnityFactory, UnityArmatureComponent and UnityUGUIDisplay: keeps loaded data by name and builds armatures as GameObjects (one per slot, with a MeshFilter and MeshRenderer that draw nothing).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DragonBones
{
	public class UnityFactory
	{
		static readonly UnityFactory instance = new UnityFactory();
		static ClockDriver driver;

		readonly Dictionary<string, DragonBonesData> dragonBonesDataMap = new Dictionary<string, DragonBonesData>();
		readonly Dictionary<string, List<UnityTextureAtlasData>> textureAtlasDataMap = new Dictionary<string, List<UnityTextureAtlasData>>();

		public static UnityFactory factory { get { return instance; } }

		public DragonBonesData LoadDragonBonesData(TextAsset dragonBonesJSON)
		{
			DragonBonesData data = DragonBonesData.Parse(dragonBonesJSON);
			DragonBonesData loaded;
			if (dragonBonesDataMap.TryGetValue(data.name, out loaded))
			{
				return loaded;
			}
			dragonBonesDataMap[data.name] = data;
			return data;
		}

		public UnityTextureAtlasData LoadTextureAtlasData(TextAsset textureAtlasJSON, string texturePath)
		{
			UnityTextureAtlasData data = UnityTextureAtlasData.Parse(textureAtlasJSON, texturePath);
			List<UnityTextureAtlasData> list;
			if (!textureAtlasDataMap.TryGetValue(data.name, out list))
			{
				textureAtlasDataMap[data.name] = list = new List<UnityTextureAtlasData>();
			}
			list.Add(data);
			return data;
		}

		public UnityArmatureComponent BuildArmatureComponent(string armatureName)
		{
			Armature armature = BuildArmature(armatureName);
			return armature == null ? null : armature.proxy;
		}

		// withHolder builds the armature inside a holder object of its name, which a slot takes as its display when the armature is set as its childArmature.
		public Armature BuildArmature(string armatureName, string dragonBonesName = null, string skinName = null, string textureAtlasName = null, bool withHolder = false)
		{
			DragonBonesData data = null;
			ArmatureData armatureData = null;
			foreach (DragonBonesData candidate in dragonBonesDataMap.Values)
			{
				if ((string.IsNullOrEmpty(dragonBonesName) || candidate.name == dragonBonesName) && candidate.armatures.TryGetValue(armatureName, out armatureData))
				{
					data = candidate;
					break;
				}
			}
			if (data == null)
			{
				Debug.LogWarning("DragonBones: no armature " + armatureName);
				return null;
			}

			List<UnityTextureAtlasData> atlases;
			Material material = textureAtlasDataMap.TryGetValue(string.IsNullOrEmpty(textureAtlasName) ? data.name : textureAtlasName, out atlases) ? atlases[0].material : null;

			GameObject root = new GameObject(armatureName);
			UnityArmatureComponent component = root.AddComponent<UnityArmatureComponent>();
			Armature armature = new Armature(armatureData, component);
			component.armature = armature;

			foreach (SlotData slotData in armatureData.slots)
			{
				Armature childArmature = null;
				GameObject display;
				if (slotData.displayIsArmature && (childArmature = BuildArmature(slotData.displayName, data.name)) != null)
				{
					display = childArmature.UnityTransform.gameObject;
					display.name = slotData.displayName + " (" + slotData.name + ")";
				}
				else
				{
					display = new GameObject(slotData.name);
					display.AddComponent<MeshFilter>();
					display.AddComponent<MeshRenderer>().sharedMaterial = material;
				}
				display.transform.SetParent(root.transform, false);
				armature.slots[slotData.name] = new Slot(slotData.name, armature, display.transform, childArmature);
			}
			if (withHolder)
			{
				root.transform.SetParent(new GameObject(armatureName).transform, false);
			}

			WorldClock.clock.Add(armature);
			if (driver == null)
			{
				GameObject driverObject = new GameObject("DragonBones Object");
				UnityEngine.Object.DontDestroyOnLoad(driverObject);
				driver = driverObject.AddComponent<ClockDriver>();
			}
			return armature;
		}

		/// <summary>
		/// Only texture and material are used in this stub: the names and displayIndex are ignored,
		/// and the texture goes onto the given material, which becomes the slot renderer's shared
		/// material, while the runtime looks the display up by those names in the loaded data.
		/// </summary>
		public void ReplaceSlotDisplay(string dragonBonesName, string armatureName, string slotName, string displayName, Slot slot, Texture2D texture, Material material, int displayIndex = -1)
		{
			material.mainTexture = texture;
			MeshRenderer renderer = slot.UnityTransform == null ? null : slot.UnityTransform.GetComponent<MeshRenderer>();
			if (renderer != null)
			{
				renderer.sharedMaterial = material;
			}
		}

		sealed class ClockDriver : MonoBehaviour
		{
			void Update()
			{
				WorldClock.clock.AdvanceTime(Time.deltaTime);
			}
		}
	}

	public class UnityArmatureComponent : MonoBehaviour
	{
		readonly Dictionary<string, List<Action<string, EventObject>>> listeners = new Dictionary<string, List<Action<string, EventObject>>>();

		public Armature armature { get; internal set; }

		public Animation anim { get { return armature == null ? null : armature.animation; } }

		public void AddEventListener(string type, Action<string, EventObject> listener)
		{
			List<Action<string, EventObject>> list;
			if (!listeners.TryGetValue(type, out list))
			{
				listeners[type] = list = new List<Action<string, EventObject>>();
			}
			list.Add(listener);
		}

		internal void DispatchEvent(string type, EventObject eventObject)
		{
			List<Action<string, EventObject>> list;
			if (listeners.TryGetValue(type, out list))
			{
				foreach (Action<string, EventObject> listener in list.ToArray())
				{
					listener(type, eventObject);
				}
			}
		}
	}

	public class UnityUGUIDisplay : MonoBehaviour
	{
		bool raycast = true;

		public UnityUGUIGraphic dbGraphic;

		public bool raycastTarget
		{
			get { return raycast; }
			set
			{
				raycast = value;
				if (dbGraphic != null)
				{
					dbGraphic.raycastTarget = value;
				}
			}
		}

		public void Enable(Transform root, Transform display, MeshFilter meshFilter, MeshRenderer meshRenderer)
		{
			if (dbGraphic == null)
			{
				dbGraphic = new GameObject(display.name).AddComponent<UnityUGUIGraphic>();
			}
			dbGraphic.transform.SetParent(root, false);
			dbGraphic.gameObject.SetActive(true);
			dbGraphic.meshFilter = meshFilter;
			dbGraphic.material = meshRenderer.sharedMaterial;
			dbGraphic.raycastTarget = raycast;
		}

		public void Disable()
		{
			if (dbGraphic != null)
			{
				dbGraphic.gameObject.SetActive(false);
			}
		}
	}

	public class UnityUGUIGraphic : MaskableGraphic
	{
		public MeshFilter meshFilter;
	}
}
