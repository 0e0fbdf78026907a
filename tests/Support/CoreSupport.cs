using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

/// <summary>An Initializer for tests that host the game's coroutines without running the boot.</summary>
public class HostInitializer : Initializer
{
	void Awake()
	{
	}
}

/// <summary>A core test leaves the game's statics at their start values for the tests after it.</summary>
public abstract class CoreTest : IDisposable
{
	public void Dispose()
	{
		Environment.SetEnvironmentVariable("GARDEN_BUNDLE_DIR", null);
		CoreWorld.Restart();
	}
}

/// <summary>Game-side setup for core tests: the game's static state back to its start values, scene 0, named UI nodes, bundles.</summary>
public static class CoreWorld
{
	public static string BundleDir { get { return Path.Combine(Application.streamingAssetsPath, "Bundle", "Windows"); } }

	static readonly List<KeyValuePair<FieldInfo, object>> start = new List<KeyValuePair<FieldInfo, object>>();

	/// <summary>Notes every static field of the game's types (and their closed generic bases) at its start value, before any test runs.</summary>
	[ModuleInitializer]
	internal static void NoteStartValues()
	{
		HashSet<Type> types = new HashSet<Type>();
		foreach (Type t in typeof(Initializer).Assembly.GetTypes())
			for (Type b = t; b != null && b.Assembly == t.Assembly; b = b.BaseType)
				if (!b.ContainsGenericParameters && !b.IsDefined(typeof(CompilerGeneratedAttribute)) && !b.Name.Contains('<'))
					types.Add(b);
		foreach (Type t in types)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral)
					start.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null), null)));
	}

	/// <summary>A collection's copy (into `into` when given), other values as they are.</summary>
	static object Copy(object value, object into)
	{
		if (value is Array a)
			return a.Clone();
		if (value is IList list)
		{
			IList c = (IList)(into ?? Activator.CreateInstance(value.GetType()));
			c.Clear();
			foreach (object o in list)
				c.Add(o);
			return c;
		}
		if (value is IDictionary dic)
		{
			IDictionary c = (IDictionary)(into ?? Activator.CreateInstance(value.GetType()));
			c.Clear();
			foreach (DictionaryEntry e in dic)
				c.Add(e.Key, e.Value);
			return c;
		}
		return value;
	}

	/// <summary>A fresh engine world, persistent folder and PlayerPrefs (GameWorld.Fresh), and the game's statics at their start values.</summary>
	public static void Fresh(bool server = false)
	{
		GameWorld.Fresh(server);
		Restart();
	}

	/// <summary>The game started again on the same device: a new engine world and the game's statics at their start values; persistent data and PlayerPrefs stay.</summary>
	public static void Restart()
	{
		EngineHost.Host.Reset();
		foreach (KeyValuePair<FieldInfo, object> pair in start)
			if (pair.Key.IsInitOnly)
				Copy(pair.Value, pair.Key.GetValue(null));
			else
				pair.Key.SetValue(null, Copy(pair.Value, null));
	}

	/// <summary>An Initializer that hosts coroutines (no boot), with Initializer.DebugText.</summary>
	public static Initializer Host()
	{
		Initializer.Instance = new GameObject(LogoSceneLabel.ManagerGame).AddComponent<HostInitializer>();
		Initializer.DebugText = Node<Text>("U_DebugLab");
		return Initializer.Instance;
	}

	/// <summary>Reads a bundle from StreamingAssets as Bundle's loaders do.</summary>
	public static AssetBundle Bundle(string name)
	{
		return AssetBundle.LoadFromFile(Path.Combine(BundleDir, name));
	}

	/// <summary>A named node with component T, registered for ResourceManager.Get as Auxiliary.CompileDic does for the Canvas prefab's children.</summary>
	public static T Node<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		ResourceManager.TransformDictionary[name] = go.transform;
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	/// <summary>The three language documents from a bundle (prefix "default_" for the default bundle's), added as UIManager.Init and Bundle.FinishDownloadAndLoad add them.</summary>
	public static void Languages(AssetBundle bundle, string prefix = "")
	{
		foreach (CurrentLanguage language in new[] { CurrentLanguage.English, CurrentLanguage.ChineseSimplified, CurrentLanguage.ChineseTraditional })
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(bundle.LoadAsset<TextAsset>(prefix + language).text);
			Language.AddLanguageDocument(language, document);
		}
	}

	/// <summary>The confirm dialog's nodes (K_*), with Bubble added on K_Bubble as UIManager.Init adds it.</summary>
	public static void Bubble()
	{
		Node<Transform>(CanvasLabel.K_Bubble0);
		foreach (string name in new[] { CanvasLabel.K_Tit, CanvasLabel.K_Lab, CanvasLabel.K_Lab1, CanvasLabel.K_Lab2, CanvasLabel.K_Lab3, CanvasLabel.K_NotifyLab, CanvasLabel.K_CancelLab, CanvasLabel.K_ConfirmLab })
			Node<Text>(name);
		foreach (string name in new[] { CanvasLabel.K_Cancel, CanvasLabel.K_Confirm, CanvasLabel.K_LinkButton })
			Node<Button>(name);
		Node<Image>(CanvasLabel.K_Icon);
		Node<Image>(CanvasLabel.K_Bubble).AddScript<Bubble>();
	}
}
