/*
 * Startup scene script: Awake stores the main camera and applies saved audio settings, then after
 * a delay calls Finish in debug mode. Finish stops async loading, hides the camera, initializes
 * the UI and loads build scene 1, setting Complete.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// 进入界面时的一个空白加载器。<see cref="Logo"/> class.
/// 本脚本挂载到场景Logo上,并被主摄像机引用
/// </summary>
public class Logo : MonoBehaviour
{
    public static bool Complete = false;
    public static GameObject Camera;

    public void Awake()
    {
        Camera = GameObject.Find("Main Camera");
        AudioManager.LoadPrefs();
        AudioManager.SetLogoVolume();

        DelayCall.Call(1, () =>
        {
            if (Initializer.Instance.DebugMode)
            {
                Finish();
            }

        });
        


    }

    public void Begin()
    {
        Complete = false;
    }

    public void Finish()
    {

        ResourceManager.Instance.StopAllAsync();
        Camera.SetActive(false);
        UIManager.Init(Initializer.Instance.DebugMode);
        SceneManager.LoadScene(1);
        Complete = true;
    }
}
