/*
 * Each frame, moves this object to the screen point of PosTra as seen by Camera.main; while PosTra
 * is null the object stays where it is.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 图像跟随部分
/// </summary>
public class HudTarget : MonoBehaviour
{
    public Transform PosTra;

    void Update()
    {
        SetPosition();
    }

    public void SetPosition()
    {
        if (PosTra == null)
        {
            return;
        }

        transform.position = Camera.main.WorldToScreenPoint(PosTra.position);
    }
}
