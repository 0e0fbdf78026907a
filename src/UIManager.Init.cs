/*
 * Builds the UI once: creates a UI node under the manager, loads the canvas, camera and event
 * system through ResourceManager, fits the camera to the screen, shows the main canvas and loading
 * panel, loads three language documents outside debug mode, and attaches Bubble. InitAtOnce must
 * run before Init, because Init parents the UI node to Instance.transform.
 */
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public partial class UIManager : Regist
{
    /// <summary>
    /// Set only at the end of Init, so a call that returns early can be retried.
    /// </summary>
    public static bool Initd = false;
    public static Transform Canvas;
    public static Transform Camera;
    public static Transform EventSystem;
    public static Coroutine StopPlayCreditsRoutine;
    public new static UIManager Instance;

    public static void Init(bool debugMode)
    {
        if (Initd) return;

        if (Bundle.UI == null && !debugMode)
        {
            return;
        }

        var ui = new GameObject(ResourceLabel.UI).transform;
        ui.parent = Instance.transform;

        Canvas = ResourceManager.Get(ResourceLabel.Canvas, Folder.UI, true, ui, false, ObjType.Canvas);
        // The canvas stays hidden while ScreenAdapt fits the camera to its CanvasScaler.
        Canvas.SetActive(false);
        Camera = ResourceManager.Get(ResourceLabel.MainCamera, Folder.UI, true, ui, false, ObjType.MainCamera);
        EventSystem = ResourceManager.Get(ResourceLabel.EventSystem, Folder.UI, false, ui, false, ObjType.EventSystem);
        var cameraAdapt = Camera.AddComponent<ScreenAdapt>();
        cameraAdapt.cam = Camera.GetComponent<UnityEngine.Camera>();
        cameraAdapt.scaler = Canvas.GetComponent<CanvasScaler>();
        cameraAdapt.AdaptScreen();
        Canvas.SetActive(true);

        ResourceManager.SetActive(CanvasLabel.C_Main, true);
        ResourceManager.SetActive(CanvasLabel.U_LoadingPanel, true);

        // This reads Initializer's flag, not the debugMode parameter. Each language gets a fresh
        // XmlDocument before SetWarningText runs.
        if (!Initializer.Instance.DebugMode)
        {
            var xmlDocument = new XmlDocument();
            var xml = Bundle.Defaul.LoadAsset<TextAsset>(ResourceLabel.DefaultEnglish);
            xmlDocument.LoadXml(xml.text);
            Language.AddLanguageDocument(CurrentLanguage.English, xmlDocument);
            xmlDocument = new XmlDocument();
            xml = Bundle.Defaul.LoadAsset<TextAsset>(ResourceLabel.DefaultChineseSimplified);
            xmlDocument.LoadXml(xml.text);
            Language.AddLanguageDocument(CurrentLanguage.ChineseSimplified, xmlDocument);
            xmlDocument = new XmlDocument();
            xml = Bundle.Defaul.LoadAsset<TextAsset>(ResourceLabel.DefaultChineseTraditional);
            xmlDocument.LoadXml(xml.text);
            Language.AddLanguageDocument(CurrentLanguage.ChineseTraditional, xmlDocument);
            Initializer.SetWarningText();
        }

        ResourceManager.Get(CanvasLabel.K_Bubble, true).AddScript<Bubble>();

        Initd = true;
    }

    public override bool InitAtOnce()
    {
        // If the base call returns true, Instance is left unchanged.
        if (base.InitAtOnce()) return true;

        Instance = this;

        return false;
    }
}
