/*
 * After the camera renders, copies its target RenderTexture into a new Texture2D. It passes that
 * texture to onRenderFinish and then destroys it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PhotoShopCamera : MonoBehaviour {

    public Camera shotCam;
    public Action<Texture2D> onRenderFinish;

    public void Awake() {
        shotCam = GetComponent<Camera>();
    }

    public void OnPostRender() {     // 只有摄像机上有该脚本才执行此事件

        RenderTexture renderTexture = shotCam.targetTexture;
        // ReadPixels reads from RenderTexture.active, so the camera's target must be made active
        // first.
        RenderTexture.active = renderTexture;
        Texture2D tex = new Texture2D(
            renderTexture.width, renderTexture.height);
        tex.ReadPixels(new Rect(
                0, 0, renderTexture.width, renderTexture.height), 0, 0);
        tex.Apply();

        onRenderFinish?.Invoke(tex);

        // Listeners get the texture only for the length of the callback and must copy anything
        // they need to keep.
        GameObject.Destroy(tex);

    }
}
