/*
 * An Image whose mesh holds none of its own sprite quads, only quads copied from a vertex list it
 * is given. UpdateStatus reads that list four vertices at a time, tints each vertex by this
 * image's color, stores the quads and fills the passed VertexHelper. OnPopulateMesh emits the
 * stored quads only while Draw is true. In play mode with no sprite assigned, a sprite is loaded
 * one frame later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 生成图片文本
/// </summary>
public class ImagePlus : Image
{
    private Text Text_;

    public bool Draw;

    public List<UIVertex[]> VerticesList;

    public Text Text
    {
        get
        {
            if (Text_ == null)
            {
                Text_ = GetComponentInParent<Text>();
            }
            return Text_;
        }

        set
        {
            Text_ = value;
        }
    }

    /// <summary>
    /// 刷新，变化后调用
    /// </summary>
    public void UpdateStatus(bool draw, VertexHelper empty, List<UIVertex> vertexList)
    {
        Draw = draw;

        if (Draw)
        {
            if (Application.isPlaying)
            {
                if (sprite == null)
                {
                    Auxiliary.Instance.DelayCall(() =>
                    {
                        sprite = ResourceManager.LoadSprite("Atlas", Folder.Atlas);
                    }, 1);
                }
            }

            VerticesList = new List<UIVertex[]>();

            if (vertexList.Valid())
            {
                // Every four vertices form one quad, so 8 vertices give two entries.
                for (int j = 0; j < vertexList.Count; j += 4)
                {
                    UIVertex v1 = vertexList[j];
                    UIVertex v2 = vertexList[j + 1];
                    UIVertex v3 = vertexList[j + 2];
                    UIVertex v4 = vertexList[j + 3];

                    v1.color = (Color)v1.color * color;
                    v2.color = (Color)v2.color * color;
                    v3.color = (Color)v3.color * color;
                    v4.color = (Color)v4.color * color;

                    VerticesList.Add(new UIVertex[] { v1, v2, v3, v4 });
                }
            }

            // The passed VertexHelper is cleared and filled directly here, and the mesh is also
            // marked dirty two frames later whether or not Draw is set.
            OnPopulateMesh(empty);
        }

        Auxiliary.Instance.DelayCall(() =>
        {
            SetVerticesDirty();
        }, 2);
    }

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        toFill.Clear();

        // With Draw false, the mesh stays empty after Clear.
        if (Draw && VerticesList.Valid())
        {
            for (int i = 0; i < VerticesList.Count; i++)
            {
                toFill.AddUIVertexQuad(VerticesList[i]);
            }
        }
    }
}
