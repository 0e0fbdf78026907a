/*
 * Extends Text so that markers of the form <(name)> are drawn as sprites sized to the line height.
 * After the base text mesh is built, OnPopulateMesh finds the markers, blanks their glyphs and
 * keeps each opening '<' as a placeholder for the sprite quad. Retract then closes the gaps after
 * sprites and re-aligns lines. Positions live in NewTextPos as six stream vertices per kept
 * character, parallel to NewTextIndex, while the mesh holds four vertices per character. Surviving
 * glyphs are written back to the mesh, and the sprite quads go to a child ImagePlus.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class ImageInfo
{
    public SpriteInfo SpriteInfo;
    /// <summary>
    /// Index of the '&lt;' that opens a marker; Right is the index of its closing '&gt;'.
    /// </summary>
    public int Left;
    public int Right;
}

public class TextPlus : Text {
    public float Scale=1;
    public float MaxLineHeight = float.PositiveInfinity;
    public float LineHeight;
    private ImagePlus ImagePlus_;
    public VertexHelper ToFill;
    public bool Draw;
    /// <summary>
    /// Working lists that Initialize resets on each rebuild. RemovePos and RemoveIndex hold
    /// ascending stream slots and character indices to drop. ImageIndex holds placeholder positions
    /// in the compacted text.
    /// </summary>
    public List<int> RemovePos = new List<int>();
    public List<int> ImageIndex = new List<int>();
    public List<int> RemoveIndex = new List<int>();
    public List<int> NewTextIndex = new List<int>();
    public List<Vector3> NewTextPos = new List<Vector3>();
    public List<UIVertex> TextVertex = new List<UIVertex>();
    public List<UIVertex> ImageVertex = new List<UIVertex>();
    public bool SetY;
    public float Y;
    /// <summary>
    /// Uses an ImagePlus among the children, and the first time none exists, creates a new
    /// "ImagePlus" object parented under this one.
    /// </summary>
    public ImagePlus ImagePlus
    {
        get
        {
            if (ImagePlus_ == null)
            {
                ImagePlus_ = GetComponentInChildren<ImagePlus>();
                if (ImagePlus_ == null)
                {
                    GameObject imagePlusGameObject = new GameObject("ImagePlus", typeof(ImagePlus));
                    RectTransform rectTransform = imagePlusGameObject.GetComponent<RectTransform>();
                    rectTransform.SetParent(this.rectTransform);
                    ImagePlus_ = imagePlusGameObject.GetComponent<ImagePlus>();
                }
            }
            return ImagePlus_;
        }

        set
        {
            ImagePlus_ = value;
        }
    }
    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        // The base pass fills toFill with four vertices per character, and every index mapping
        // below is built on that.
        base.OnPopulateMesh(toFill);
        List<ImageInfo> imageInfoList = this.GetImageList();
        if (imageInfoList.Count == 0)
        {
            Draw = false;
        }
        else
        {
            Draw = true;
        }
        if (Draw)
        {
            Draw = false;
            this.ToFill = toFill;
            Initialize();
            for (int i = 0; i < imageInfoList.Count; i++)
            {
                // Every marker character from '<' to '>' gets its UVs zeroed, but only Left + 1
                // through Right are dropped from layout. The '<' slot is reused to hold the
                // sprite's quad.
                for (int j = imageInfoList[i].Left; j <= imageInfoList[i].Right; j++)
                {
                    this.ClearChar(j);
                }
                this.RemoveChar(imageInfoList[i]);
                this.CreateImage(imageInfoList[i]);
            }
            // Subtracting i makes up for the shift caused by earlier removals, which needs
            // ascending entries. Example: removing slots 12 and 13 removes index 12 twice.
            for (int i = 0; i < this.RemovePos.Count; i++)
            {
                NewTextPos.RemoveAt(RemovePos[i]-i);
            }
            for (int i = 0; i < RemoveIndex.Count; i++)
            {
                NewTextIndex.RemoveAt(RemoveIndex[i]-i);
            }
            
            this.Retract();
            // Each sprite's corners are taken from its placeholder's stream slots 0, 1, 2 and 4,
            // then its six slots and its index entry are dropped. ImageIndex[i] - i accounts for
            // the placeholders already removed.
            for (int i = 0; i < this.ImageIndex.Count; i++)
            {
                var v1 = ImageVertex[i * 4];
                var v2 = ImageVertex[1+i * 4];
                var v3 = ImageVertex[2+i * 4];
                var v4 = ImageVertex[3+i * 4];
                v1.position = NewTextPos[(ImageIndex[i]-i) * 6];
                v2.position = NewTextPos[1+(ImageIndex[i]-i) * 6];
                v3.position = NewTextPos[2+(ImageIndex[i]-i) * 6];
                v4.position = NewTextPos[4+(ImageIndex[i]-i) * 6];
                ImageVertex[i * 4] = v1;
                ImageVertex[1 + i * 4] = v2;
                ImageVertex[2 + i * 4] = v3;
                ImageVertex[3 + i * 4] = v4;
                NewTextPos.RemoveAt((ImageIndex[i]-i) * 6);
                NewTextPos.RemoveAt((ImageIndex[i]-i) * 6);
                NewTextPos.RemoveAt((ImageIndex[i]-i) * 6);
                NewTextPos.RemoveAt((ImageIndex[i]-i) * 6);
                NewTextPos.RemoveAt((ImageIndex[i]-i) * 6);
                NewTextPos.RemoveAt((ImageIndex[i]-i) * 6);
                NewTextIndex.RemoveAt(ImageIndex[i]-i);
            }
            // NewTextIndex[i] is the original character, so its mesh vertices sit at that index
            // times four, while its compacted positions sit at i times six.
            for (int i = 0; i < this.NewTextIndex.Count; i++)
            {
                int n1 = NewTextIndex[i] * 6;
                int n2 = 1 + NewTextIndex[i] * 6;
                int n3 = 2 + NewTextIndex[i] * 6;
                int n4 = 4 + NewTextIndex[i] * 6;

                var v1 = TextVertex[n1];
                var v2 = TextVertex[n2];
                var v3 = TextVertex[n3];
                var v4 = TextVertex[n4];
                v1.position = NewTextPos[i * 6];
                v2.position = NewTextPos[1 + i * 6];
                v3.position = NewTextPos[2 + i * 6];
                v4.position = NewTextPos[4 + i * 6];
                toFill.SetUIVertex(v1, NewTextIndex[i]*4);
                toFill.SetUIVertex(v2, 1 + NewTextIndex[i] * 4);
                toFill.SetUIVertex(v3, 2 + NewTextIndex[i] * 4);
                toFill.SetUIVertex(v4, 3 + NewTextIndex[i] * 4);
            }
            this.ImagePlus.UpdateStatus(true, new VertexHelper(), ImageVertex);
        }
        else
        {
            this.ImagePlus.UpdateStatus(false, new VertexHelper(), null);
        }
    }

    protected void Initialize()
    {
        // Average line height of the laid-out text, then scaled and capped. A preferredHeight of
        // 60 over 3 lines with Scale 1.2 gives 24, and a MaxLineHeight of 20 lowers that to 20.
        LineHeight = preferredHeight / cachedTextGenerator.lineCount;
        LineHeight *= Scale;

        LineHeight = Mathf.Min(LineHeight, MaxLineHeight);
        ImageIndex = new List<int>();
        RemovePos = new List<int>();
        RemoveIndex = new List<int>();
        NewTextIndex = new List<int>();
        NewTextPos = new List<Vector3>();
        ImageVertex = new List<UIVertex>();

        // Reads the base mesh as a triangle stream: six vertices per character, in quad order 0,
        // 1, 2, 2, 3, 0.
        ToFill.GetUIVertexStream(this.TextVertex);
        for (int i = 0; i < this.text.Length; i++)
        {
            NewTextIndex.Add(i);
        }
        for (int i = 0; i < this.TextVertex.Count; i++)
        {
            NewTextPos.Add(this.TextVertex[i].position);
        }
    }

    /// <summary>
    /// Adds (x, y) to all six stream positions of compacted characters index1 through index2
    /// inclusive. Nothing moves if index1 is greater than index2.
    /// </summary>
    protected void Move(int index1, int index2, float x, float y)
    {
        Vector3 v = new Vector3(x, y);
        for (int i = index1; i <= index2; i++)
        {
            NewTextPos[i * 6] += v;
            NewTextPos[1 + i * 6] += v;
            NewTextPos[2 + i * 6] += v;
            NewTextPos[3 + i * 6] += v;
            NewTextPos[4 + i * 6] += v;
            NewTextPos[5 + i * 6] += v;
        }
    }

    protected void Retract()
    {
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < NewTextIndex.Count; i++)
        {
            stringBuilder.Append(this.text[NewTextIndex[i]]);
        }
        string text = stringBuilder.ToString();

        List<int> endIndex = new List<int>();
        List<int> lineHeadIndex = new List<int>();
        List<List<int>> imageList = new List<List<int>>();
        imageList.Add(new List<int>());
        lineHeadIndex.Add(0);
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == '\n')
            {
                endIndex.Add(i);
                lineHeadIndex.Add(i + 1);
                imageList.Add(new List<int>());
            }
            else if (text[i] == '<' && RemoveIndex.Contains(NewTextIndex[i] + 1))
            {
                // A kept '<' whose original successor was removed is a sprite placeholder, because
                // RemoveChar drops every marker character after the '<'.
                ImageIndex.Add(i);
            }
        }
        // The -1 sentinel ends the last line. No index is below -1, so images after the final
        // newline fall through to the last group, and endIndex and imageList stay the same length.
        endIndex.Add(-1);
        for (int i = 0; i < ImageIndex.Count; i++)
        {
            bool flag = false;
            for (int j = 0; j < endIndex.Count; j++)
            {
                if (ImageIndex[i] < endIndex[j])
                {
                    imageList[j].Add(ImageIndex[i]);
                    flag = true;
                    break;
                }
            }
            if (flag) continue;
            imageList.Back().Add(ImageIndex[i]);
        }

        for (int i = 0; i < imageList.Count; i++)
        {
            this.RetractLine(endIndex[i], imageList[i]);
        }

        float disx;
        // Centred lines are shifted to span -w/2 to w/2 around x = 0. For example, a line from x
        // 10 to 90 has width 80 and moves by -40 - 10 = -50. Left-aligned lines are not shifted.
        if (this.alignment == TextAnchor.LowerCenter || this.alignment == TextAnchor.MiddleCenter || this.alignment == TextAnchor.UpperCenter)
        {
            for (int i = 0; i < lineHeadIndex.Count; i++)
            {
                if (i == lineHeadIndex.Count - 1)
                {
                    disx = 0f - this.GetWidth(lineHeadIndex[i], text.Length - 1) / 2;
                    disx -= this.NewTextPos[lineHeadIndex[i] * 6].x;
                    this.Move(lineHeadIndex[i], text.Length - 1, disx, 0f);
                }
                else
                {
                    disx = 0f - this.GetWidth(lineHeadIndex[i], endIndex[i] - 1) / 2;
                    disx -= this.NewTextPos[lineHeadIndex[i] * 6].x;
                    this.Move(lineHeadIndex[i], endIndex[i] - 1, disx, 0f);
                }
            }
        }
        else if (this.alignment == TextAnchor.LowerRight || this.alignment == TextAnchor.MiddleRight || this.alignment == TextAnchor.UpperRight)
        {
            for (int i = 0; i < lineHeadIndex.Count; i++)
            {
                if (i == lineHeadIndex.Count - 1)
                {
                    // Right-aligned lines move so the last character's right edge sits at half of
                    // rectExtents.xMax.
                    disx = cachedTextGenerator.rectExtents.xMax / 2 - this.NewTextPos[1 + (text.Length - 1) * 6].x;
                    this.Move(lineHeadIndex[i], text.Length - 1, disx, 0f);
                }
                else
                {
                    disx = cachedTextGenerator.rectExtents.xMax / 2 - this.NewTextPos[1 + (endIndex[i] - 1) * 6].x;
                    this.Move(lineHeadIndex[i], endIndex[i] - 1, disx, 0f);
                }
            }
        }
    }

    /// <summary>
    /// Pulls the characters after each sprite on a line leftward by the gap between the sprite's
    /// right edge and the next character's left edge. An endIndex of -1 means the line runs to the
    /// last kept character.
    /// </summary>
    protected void RetractLine(int endIndex, List<int> imageIndex)
    {
        if (imageIndex.Count == 0)
        {
            return;
        }

        int mstart;
        int mend;
        if (imageIndex.Count == 1)
        {
            mstart = endIndex - 1;
            mend = imageIndex[0] + 1;
            if (endIndex == -1)
            {
                mstart = this.NewTextIndex.Count - 1;
            }
            if (mstart < mend)
            {
                return;
            }
            // Example: a sprite's right edge at x 40 and the next left edge at x 52 give a span of
            // 12, so the rest of the line moves by -12.
            this.Move(mend, mstart, -this.GetSpan(imageIndex[0], mend), 0);
        }
        else
        {
            for (int i = 0; i < imageIndex.Count; i++)
            {
                if (endIndex == -1)
                {
                    mstart = this.NewTextIndex.Count - 1;
                }
                else
                {
                    mstart = endIndex - 1;
                }
                mend = imageIndex.Back(i) + 1;
                if (mstart < mend)
                {
                    continue;
                }
                this.Move(mend, mstart, -this.GetSpan(imageIndex.Back(i), mend), 0);
            }
        }
    }
    protected void ClearChar(int index)
    {
        // Reads the original stream, so index is an original character index. Slots 0, 1, 2 and 4
        // are the quad's corners, written back at index times four.
        UIVertex v1 = this.TextVertex[index * 6];
        UIVertex v2 = this.TextVertex[1 + index * 6];
        UIVertex v3 = this.TextVertex[2 + index * 6];
        UIVertex v4 = this.TextVertex[4 + index * 6];
        v1.uv0 = new Vector2(0, 0);
        v2.uv0 = new Vector2(0, 0);
        v3.uv0 = new Vector2(0, 0);
        v4.uv0 = new Vector2(0, 0);
        this.ToFill.SetUIVertex(v1, index * 4);
        this.ToFill.SetUIVertex(v2, 1 + index * 4);
        this.ToFill.SetUIVertex(v3, 2 + index * 4);
        this.ToFill.SetUIVertex(v4, 3 + index * 4);
    }
    protected void RemoveChar(ImageInfo imageInfo)
    {
        // Starts at Left + 1 so that the '<' survives as the placeholder. Each dropped character
        // adds its index and its six stream slots in ascending order.
        for(int i = imageInfo.Left + 1; i <= imageInfo.Right; i++)
        {
            RemoveIndex.Add(i);
            RemovePos.Add(i * 6);
            RemovePos.Add(1 + i * 6);
            RemovePos.Add(2 + i * 6);
            RemovePos.Add(3 + i * 6);
            RemovePos.Add(4 + i * 6);
            RemovePos.Add(5 + i * 6);
        } 
    }
    protected void CreateImage(ImageInfo imageInfo)
    {
        float height = this.LineHeight;
        // Keeps the sprite's aspect ratio at line height: a LineHeight of 24 with a 32 by 16
        // sprite gives a width of 48.
        float width = height / imageInfo.SpriteInfo.Height * imageInfo.SpriteInfo.Width;
        bool newLine = false;
        // A sprite starts a new visual line when it is the first character, or when its '<' is not
        // on the same line as the character before it.
        if (imageInfo.Left == 0)
        {
            newLine = true;
        }
        else
        {
            if (!this.SameLine(imageInfo.Left - 1, imageInfo.Left))
            {
                newLine = true;
            }
        }
        UIVertex v1 = new UIVertex();
        UIVertex v2 = new UIVertex();
        UIVertex v3 = new UIVertex();
        UIVertex v4 = new UIVertex();
        v1.color = Color.white;
        v2.color = Color.white;
        v3.color = Color.white;
        v4.color = Color.white;
        v1.uv0 = imageInfo.SpriteInfo.UvList[0];
        v2.uv0 = imageInfo.SpriteInfo.UvList[1];
        v3.uv0 = imageInfo.SpriteInfo.UvList[2];
        v4.uv0 = imageInfo.SpriteInfo.UvList[3];
        if (newLine)
        {
            // At a line start, the sprite's left edge is centred on the midpoint of the '<'
            // glyph's left edge.
            Vector3 center = (this.TextVertex[imageInfo.Left * 6].position + this.TextVertex[4 + imageInfo.Left * 6].position) / 2;
                v1.position = center + new Vector3(0, height / 2);
                v2.position = center + new Vector3(0 + width, height / 2);
                v3.position = center + new Vector3(0 + width, -height / 2);
                v4.position = center + new Vector3(0, -height / 2);
            ImageVertex.Add(v1);
            ImageVertex.Add(v2);
            ImageVertex.Add(v3);
            ImageVertex.Add(v4);
        }
        else
        {
            // Otherwise the sprite starts at the midpoint of the previous character's right edge.
            // SetY replaces only the vertical centre.
            Vector3 center = (this.TextVertex[1 + (imageInfo.Left - 1) * 6].position + this.TextVertex[2 + (imageInfo.Left - 1) * 6].position) / 2;
            if (this.SetY)
            {
                center.y = this.Y;
            }
            v1.position = center + new Vector3(0, height / 2);
                v2.position = center + new Vector3(0 + width, height / 2);
                v3.position = center + new Vector3(0 + width, -height / 2);
                v4.position = center + new Vector3(0, -height / 2);
            ImageVertex.Add(v1);
            ImageVertex.Add(v2);
            ImageVertex.Add(v3);
            ImageVertex.Add(v4);
        }
        // Fills the placeholder's six slots in triangle order 0, 1, 2, 2, 3, 0, so the span, width
        // and move steps treat the sprite as a character.
        this.NewTextPos[imageInfo.Left * 6] = v1.position;
        this.NewTextPos[1 + imageInfo.Left * 6] = v2.position;
        this.NewTextPos[2 + imageInfo.Left * 6] = v3.position;
        this.NewTextPos[3 + imageInfo.Left * 6] = v3.position;
        this.NewTextPos[4 + imageInfo.Left * 6] = v4.position;
        this.NewTextPos[5 + imageInfo.Left * 6] = v1.position;
    }
    protected bool SameLine(int index1 ,int index2)
    {
        // Compares original glyph centres. Two characters share a line when their y values differ
        // by less than a quarter of LineHeight, for example under 6 for a LineHeight of 24.
        if (Mathf.Abs(GetCenter(index1).y - GetCenter(index2).y) < this.LineHeight / 4)
        {
            return true;
        }
        return false;
    }
    protected float GetSpan(int index1,int index2)
    {
        return this.NewTextPos[index2*6].x-this.NewTextPos[1+index1 * 6].x;
    }
    protected float GetWidth(int index1, int index2)
    {
        return this.NewTextPos[1 + index2*6].x - this.NewTextPos[index1*6].x;
    }
    protected float GetHeight(int index1, int index2)
    {
        return this.NewTextPos[index1*6].y - this.NewTextPos[2 + index2 * 6].y;
    }
    protected Vector3 GetCenter(int index)
    {
        return (TextVertex[index*6].position + TextVertex[3 + index*6].position ) / 2;
    }
    protected List<ImageInfo> GetImageList()
    {
        // Scans for '<(' to open a marker and ')>' to close it. A closed marker is kept only when
        // its name is found in SpriteAsset.SpriteInfoDic.
        List<ImageInfo> imageInfoList = new List<ImageInfo>();
        ImageInfo imageInfo = new ImageInfo();
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == '<')
            {
                if ((i + 1 != text.Length) && text[i + 1] == '(')
                {
                    imageInfo = new ImageInfo();
                    imageInfo.Left = i;
                }
            }
            else if (text[i]==')')
            {
                if (imageInfo != null && (i + 1 != text.Length) && text[i + 1] == '>')
                {
                    imageInfo.Right = i + 1;
                    string spName = text.Between(imageInfo.Left + 2, imageInfo.Right - 2);
                    // With an unknown name the marker stays pending, so a later ')>' can close it
                    // with a longer name.
                    if (SpriteAsset.SpriteInfoDic.TryGetValue(spName, out imageInfo.SpriteInfo))
                    {
                        imageInfoList.Add(imageInfo);
                        imageInfo = null;
                    }
                }
            }
        }
        return imageInfoList;
    }
}
