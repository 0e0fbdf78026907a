/*
 * Draws the extra geometry for one rich text: sprite quads, underline bars and clickable link
 * areas, all placed from the per-character vertices that ImageManager holds. Matches are queued
 * with AddMatch and dropped with ClearMatches. Whenever the mesh is rebuilt, OnPopulateMesh turns
 * the matches into quads and records each link's area in local space. Clicks arrive through the
 * pointer handler or, when overflow clicking is on, through polling in Update. Both paths convert
 * the click to a local point, test it against the stored link areas and invoke the callback that
 * RichText holds for that link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ExtensionMethods;

namespace textUtility
{
  [System.Serializable]
  public class RichTextImage : Image, IPointerClickHandler
  {
    /// <summary>
    /// Pending matches by kind; OnPopulateMesh walks them in the order sprites, underlines, links.
    /// </summary>
    List<BaseMatch> SpriteMatches = new List<BaseMatch>();
    List<BaseMatch> UnderlineMatches = new List<BaseMatch>();
    List<BaseMatch> SuperlinkMatches = new List<BaseMatch>();
    /// <summary>
    /// Maps each link ID to the four corners of its click area in this image's local space. It is
    /// filled during mesh rebuild and read by click testing.
    /// </summary>
    private Dictionary<int, List<Vector3>> SuperlinkPositionsDictionary = new Dictionary<int, List<Vector3>>();

    /// <summary>
    /// Copied from the last link setting seen during mesh rebuild and not reset by ClearMatches;
    /// while it is true, Update polls the mouse.
    /// </summary>
    private bool EnableOverflowClick = false;

    [SerializeField]
    private Button Button = null;

    [SerializeField]
    private RichText RichText = null;
    public RichTextImageManager ImageManager = null;

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
      toFill.Clear();

      List<BaseMatch> allMatches = new List<BaseMatch>();
      allMatches.AddRange(SpriteMatches);
      allMatches.AddRange(UnderlineMatches);
      allMatches.AddRange(SuperlinkMatches);

      List<int> triangles = new List<int>();
      List<UIVertex> allVertices = new List<UIVertex>();
      foreach (var baseMatch in allMatches)
      {
        var renderVerticesList = this.GetRenderVerticesList(baseMatch);
        foreach (var vertices in renderVerticesList)
        {
          // The order matters: GetTriangles reads the vertex count before this quad is appended,
          // so the second quad gets 4,5,6,6,7,4; swapping these two lines would shift every index
          // past its own vertices.
          triangles.AddRange(GetTriangles(allVertices));
          allVertices.AddRange(vertices);
        }
      }
      toFill.AddUIVertexStream(allVertices, triangles);
    }
    public void AddMatch(BaseMatch baseMatch)
    {
      // Sorts the match into its list by type; any other BaseMatch type throws.
      if (baseMatch is SpriteMatch)
      {
        SpriteMatches.Add(baseMatch);
        // The Image draws with this sprite's texture, built from the match's texture with an empty
        // rect. Each sprite match replaces it, so one image shows sprites from one texture only,
        // which the manager's grouping by texture arranges.
        this.sprite = Sprite.Create((baseMatch as SpriteMatch).SpriteInfo.Sprite.texture, new Rect(0, 0, 0, 0), new Vector2(0.5f, 0.5f));
      }
      else if (baseMatch is UnderlineMatch)
      {
        UnderlineMatches.Add(baseMatch);
      }
      else if (baseMatch is SuperlinkMatch)
      {
        SuperlinkMatches.Add(baseMatch);
        // EnableOverflowClick is updated only during mesh rebuild, so this reads the value from
        // the last rebuild; the Button is added once and then reused.
        if (this.EnableOverflowClick)
        {
          if (this.Button == null)
          {
            this.Button = this.gameObject.AddComponent<Button>();
          }
          this.Button.enabled = true;
        }
      }
      else
      {
        throw new System.Exception();
      }
    }
    public void ClearMatches()
    {
      // Resets all pending matches and link areas; the Button is only disabled, so later AddMatch
      // calls can enable it again.
      SpriteMatches = new List<BaseMatch>();
      UnderlineMatches = new List<BaseMatch>();
      SuperlinkMatches = new List<BaseMatch>();
      SuperlinkPositionsDictionary = new Dictionary<int, List<Vector3>>();
      this.sprite = null;
      if (this.Button != null)
        this.Button.enabled = false;
    }

    private List<List<UIVertex>> GetRenderVerticesList(BaseMatch baseMatch)
    {
      if (baseMatch is SpriteMatch)
        return this.GetSpriteRenderVerticesList(baseMatch);
      if (baseMatch is UnderlineMatch)
        return this.GetUnderlineRenderVerticesList(baseMatch);
      if (baseMatch is SuperlinkMatch)
        return this.GetSuperlinkRenderVerticesList(baseMatch);
      // Dispatches on the same three match types as AddMatch; anything else throws.
      throw new System.Exception();
    }
    /// <summary>
    /// Builds one quad centred between the edges of the matched characters and on the centre of the
    /// first line, sized by the match's scaled width and height.
    /// </summary>
    private List<List<UIVertex>> GetSpriteRenderVerticesList(BaseMatch baseMatch)
    {
      var renderVerticesList = new List<List<UIVertex>>();

      var spriteMatch = (SpriteMatch)baseMatch;

      Vector3 center = new Vector3();
      float x;
      float y;
      var startIndex = spriteMatch.StartIndex;
      var endIndex = spriteMatch.EndIndex;
      // The left edge comes from index 4 of the start character's six-vertex block and the right
      // edge from index 2 of the end character's block, as the underline code also uses them;
      // start 3 and end 5 read Vertices[22] and Vertices[32]. At text start, after a newline, or
      // when the previous character is on another line, the start character's own left edge is
      // used.
      if (startIndex == 0 || this.RichText.text[startIndex - 1] == '\n' || !this.RichText.IsSameLine(this.RichText.cachedTextGenerator, startIndex - 1, startIndex))
      {
        x = (ImageManager.Vertices[2 + endIndex * 6].position.x + ImageManager.Vertices[4 + startIndex * 6].position.x) / 2;
      }
      else
      {
        // Otherwise the right edge of the previous character on the same line is the left bound;
        // start 3 then reads Vertices[14].
        startIndex = startIndex - 1;
        x = (ImageManager.Vertices[2 + endIndex * 6].position.x + ImageManager.Vertices[2 + startIndex * 6].position.x) / 2;
      }
      var firstLineIndex = this.RichText.GetLineIndex(this.RichText.cachedTextGenerator, startIndex);
      y = this.RichText.GetLineCenterY(firstLineIndex, this.RichText.cachedTextGenerator.lineCount);

      center.x = x;
      center.y = y;

      var leftTop = new UIVertex();
      var rightTop = new UIVertex();
      var rightBottom = new UIVertex();
      var leftBottom = new UIVertex();

      // Corners go top-left, top-right, bottom-right, bottom-left, matching the order of
      // SpriteInfo.UVs and the index pattern of GetTriangles.
      leftTop.position = center + new Vector3(-spriteMatch.ScaledWidth / 2, spriteMatch.ScaledHeight / 2, 0);
      rightTop.position = center + new Vector3(spriteMatch.ScaledWidth / 2, spriteMatch.ScaledHeight / 2, 0);
      rightBottom.position = center + new Vector3(spriteMatch.ScaledWidth / 2, -spriteMatch.ScaledHeight / 2, 0);
      leftBottom.position = center + new Vector3(-spriteMatch.ScaledWidth / 2, -spriteMatch.ScaledHeight / 2, 0);

      leftTop.uv0 = spriteMatch.SpriteInfo.UVs[0];
      rightTop.uv0 = spriteMatch.SpriteInfo.UVs[1];
      rightBottom.uv0 = spriteMatch.SpriteInfo.UVs[2];
      leftBottom.uv0 = spriteMatch.SpriteInfo.UVs[3];

      leftTop.color = spriteMatch.SpriteInfo.SpriteSetting.Color;
      rightTop.color = spriteMatch.SpriteInfo.SpriteSetting.Color;
      rightBottom.color = spriteMatch.SpriteInfo.SpriteSetting.Color;
      leftBottom.color = spriteMatch.SpriteInfo.SpriteSetting.Color;

      renderVerticesList.Add(new List<UIVertex> { leftTop, rightTop, rightBottom, leftBottom });

      // Outlines each quad in world space with Debug.DrawLine for 999 seconds; these lines are
      // editor-only and add nothing to the mesh.
      for (int i = 0; i < renderVerticesList.Count; i++)
      {
        List<UIVertex> quad = renderVerticesList[i];
        Vector3 lt = base.transform.TransformPoint(quad[0].position);
        Vector3 rt = base.transform.TransformPoint(quad[1].position);
        Vector3 rb = base.transform.TransformPoint(quad[2].position);
        Vector3 lb = base.transform.TransformPoint(quad[3].position);

        Debug.DrawLine(lt, rt, Color.red, 999);
        Debug.DrawLine(rt, rb, Color.red, 999);
        Debug.DrawLine(rb, lb, Color.red, 999);
        Debug.DrawLine(lb, lt, Color.red, 999);
      }

      return renderVerticesList;
    }
    private List<List<UIVertex>> GetUnderlineRenderVerticesList(BaseMatch baseMatch)
    {
      var renderVerticesList = new List<List<UIVertex>>();

      var underlineMatch = (UnderlineMatch)baseMatch;
      // RichText.GetSegments fills the match's Segments while skipping the setting's excluded
      // characters; each segment becomes one bar, placed on the line of its start character.
      this.RichText.GetSegments(this.RichText.text, this.RichText.cachedTextGenerator, underlineMatch, underlineMatch.UnderlineSetting.UnderlineExcludeChars);

      for (int i = 0; i < underlineMatch.Segments.Count; i++)
      {
        var startIndex = underlineMatch.Segments[i][0];
        var endIndex = underlineMatch.Segments[i][1];
        var lineIndex = this.RichText.GetLineIndex(this.RichText.cachedTextGenerator, startIndex);
        // The bar hangs down from the line's pen position by line height times Scale; a line
        // height of 40 with the default Scale of 0.1 gives a bar 4 units thick.
        var penPositionY = this.RichText.GetPenPositionY(lineIndex, this.RichText.cachedTextGenerator.lineCount);
        var height = this.RichText.cachedTextGenerator.lines[lineIndex].height;
        Vector3 leftTop = ImageManager.Vertices[4 + startIndex * 6].position;
        Vector3 rightTop = ImageManager.Vertices[2 + endIndex * 6].position;
        leftTop.y = penPositionY;
        rightTop.y = penPositionY;
        Vector3 rightBottom = rightTop;
        Vector3 leftBottom = leftTop;
        rightBottom.y -= height * underlineMatch.UnderlineSetting.Scale;
        leftBottom.y -= height * underlineMatch.UnderlineSetting.Scale;

        var ltVertex = new UIVertex();
        var rtVertex = new UIVertex();
        var rbVertex = new UIVertex();
        var lbVertex = new UIVertex();

        ltVertex.position = leftTop;
        rtVertex.position = rightTop;
        rbVertex.position = rightBottom;
        lbVertex.position = leftBottom;
        ltVertex.color = underlineMatch.UnderlineSetting.Color;
        rtVertex.color = underlineMatch.UnderlineSetting.Color;
        rbVertex.color = underlineMatch.UnderlineSetting.Color;
        lbVertex.color = underlineMatch.UnderlineSetting.Color;

        renderVerticesList.Add(new List<UIVertex> { ltVertex, rtVertex, rbVertex, lbVertex });

        leftTop = base.transform.TransformPoint(leftTop);
        rightTop = base.transform.TransformPoint(rightTop);
        rightBottom = base.transform.TransformPoint(rightBottom);
        leftBottom = base.transform.TransformPoint(leftBottom);

        Debug.DrawLine(leftTop, rightTop, Color.blue, 999);
        Debug.DrawLine(rightTop, rightBottom, Color.blue, 999);
        Debug.DrawLine(rightBottom, leftBottom, Color.blue, 999);
        Debug.DrawLine(leftBottom, leftTop, Color.blue, 999);
      }

      return renderVerticesList;
    }
    /// <summary>
    /// Records click areas instead of drawing: the returned list stays empty, so links add no
    /// vertices to the mesh.
    /// </summary>
    private List<List<UIVertex>> GetSuperlinkRenderVerticesList(BaseMatch baseMatch)
    {
      var renderVerticesList = new List<List<UIVertex>>();

      var superlinkMatch = (SuperlinkMatch)baseMatch;
      this.RichText.GetSegments(this.RichText.text, this.RichText.cachedTextGenerator, superlinkMatch, superlinkMatch.SuperlinkSetting.SuperlinkExcludeChars);

      for (int i = 0; i < superlinkMatch.Segments.Count; i++)
      {
        var startIndex = superlinkMatch.Segments[i][0];
        var endIndex = superlinkMatch.Segments[i][1];
        var lineIndex = this.RichText.GetLineIndex(this.RichText.cachedTextGenerator, startIndex);
        var penPositionY = this.RichText.GetLineCenterY(lineIndex, this.RichText.cachedTextGenerator.lineCount);
        var height = this.RichText.cachedTextGenerator.lines[lineIndex].height;
        // The last link processed decides whether overflow clicking is on for this image.
        this.EnableOverflowClick = superlinkMatch.SuperlinkSetting.EnableOverflowClick;

        // The area is centred on the line's centre y and spans line height times Scale; height 40,
        // Scale 0.75 and a centre of -20 give a top of -5 and a bottom of -35.
        var top = penPositionY + height / 2.0f * superlinkMatch.SuperlinkSetting.Scale;
        var bottom = penPositionY - height / 2.0f * superlinkMatch.SuperlinkSetting.Scale;

        List<Vector3> vertexPositions = new List<Vector3>();
        Vector3 leftTop = ImageManager.Vertices[4 + startIndex * 6].position;
        Vector3 rightTop = ImageManager.Vertices[2 + endIndex * 6].position;
        Vector3 rightBottom = rightTop;
        Vector3 leftBottom = leftTop;

        // Click testing uses only the minimum and maximum of these corners, so the y values need
        // not follow the corner names.
        leftTop.y = bottom;
        rightTop.y = bottom;
        rightBottom.y = top;
        leftBottom.y = top;

        vertexPositions.Add(leftTop);
        vertexPositions.Add(rightTop);
        vertexPositions.Add(rightBottom);
        vertexPositions.Add(leftBottom);

        // The indexer replaces any area already stored under the same ID, for example from an
        // earlier segment of the same link, or from a rebuild without ClearMatches first.
        this.SuperlinkPositionsDictionary[superlinkMatch.ID] = vertexPositions;

        leftTop = base.transform.TransformPoint(leftTop);
        rightTop = base.transform.TransformPoint(rightTop);
        rightBottom = base.transform.TransformPoint(rightBottom);
        leftBottom = base.transform.TransformPoint(leftBottom);

        Debug.DrawLine(leftTop, rightTop, Color.green, 999);
        Debug.DrawLine(rightTop, rightBottom, Color.green, 999);
        Debug.DrawLine(rightBottom, leftBottom, Color.green, 999);
        Debug.DrawLine(leftBottom, leftTop, Color.green, 999);
      }

      return renderVerticesList;
    }

    /// <summary>
    /// Gives the indices for one quad whose four vertices will be appended after the current ones.
    /// They form triangles (0,1,2) and (2,3,0), each offset by the current vertex count.
    /// </summary>
    private List<int> GetTriangles(List<UIVertex> vertices)
    {
      var trianglesList = new List<int>();
      trianglesList.Add(vertices.Count);
      trianglesList.Add(vertices.Count + 1);
      trianglesList.Add(vertices.Count + 2);
      trianglesList.Add(vertices.Count + 2);
      trianglesList.Add(vertices.Count + 3);
      trianglesList.Add(vertices.Count);
      return trianglesList;
    }

    /// <summary>
    /// Creates a child object stretched over the text's rect with zero offsets, a local position of
    /// zero and a scale of one. The RichText reference the render methods need is set here.
    /// </summary>
    public static RichTextImage CreateImage(RichText richText)
    {
      var go = new GameObject("RichTextImage");
      go.transform.SetParent(richText.transform);
      RichTextImage image = go.AddComponent<RichTextImage>();
      image.RichText = richText;
      image.rectTransform.localPosition = Vector3.zero;
      image.rectTransform.localScale = Vector3.one;
      image.rectTransform.anchorMin = Vector2.zero;
      image.rectTransform.anchorMax = Vector2.one;
      image.rectTransform.offsetMin = Vector2.zero;
      image.rectTransform.offsetMax = Vector2.zero;
      image.rectTransform.sizeDelta = Vector2.zero;

      return image;
    }

    /// <summary>
    /// Polls the left mouse button only while overflow clicking is on, and converts the screen
    /// point into this rect's plane.
    /// </summary>
    private void Update()
    {
      if (!this.EnableOverflowClick)
      {
        return;
      }

      if (Input.GetMouseButtonDown(0))
      {
        var thisGraphic = this.GetComponent<Graphic>();
        var clickedGraphic = EventSystem.current.currentSelectedGameObject == null ? null : EventSystem.current.currentSelectedGameObject.GetComponent<Graphic>();
        Vector3 worldPosition;
        // The camera is null for a screen-space overlay canvas and the canvas's world camera
        // otherwise.
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, Input.mousePosition, canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera, out worldPosition);

        // Fires when the selected object has no Graphic, or when the selected Graphic is a
        // different one with lower depth, which means it is drawn beneath this image.
        if (clickedGraphic == null)
        {
          OnPointerClick(worldPosition);
        }
        else
        {
          if (thisGraphic != clickedGraphic && thisGraphic.depth > clickedGraphic.depth)
          {
            OnPointerClick(worldPosition);
          }
        }
      }
    }
    /// <summary>
    /// Pointer path: converts the event's screen position with the press camera, then uses the same
    /// hit test as the polling path.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
      Vector3 worldPosition;
      RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out worldPosition);
      OnPointerClick(worldPosition);
    }
    /// <summary>
    /// Tests the local point against the axis-aligned bounds of every stored link area. Each area
    /// that contains the point invokes its callback with its ID, so overlapping areas all fire. A
    /// hit on an ID with no registered callback throws.
    /// </summary>
    public void OnPointerClick(Vector3 worldPosition)
    {
      var localPosition = base.rectTransform.InverseTransformPoint(worldPosition);
      foreach (var positions in SuperlinkPositionsDictionary)
      {
        var minX = ListExtension.MyMin(positions.Value, vector => vector.x).x;
        var maxX = ListExtension.MyMax(positions.Value, vector => vector.x).x;
        var minY = ListExtension.MyMin(positions.Value, vector => vector.y).y;
        var maxY = ListExtension.MyMax(positions.Value, vector => vector.y).y;

        if (minX <= localPosition.x && localPosition.x <= maxX)
        {
          if (minY <= localPosition.y && localPosition.y <= maxY)
          {
            if (this.RichText.SuperlinkCallbackDictionary.ContainsKey(positions.Key))
            {
              this.RichText.SuperlinkCallbackDictionary[positions.Key](positions.Key);
            }
            else
            {
              throw new System.Exception(string.Format("没有找到事件 id : {0}", positions.Key));
            }
          }
        }
      }
    }
  }
}
