/*
 * Extends the UI Text component with inline markup for sprites, underlines and clickable links,
 * escaped spaces and a vertical best-fit font size. A first mesh pass parses Content into plain
 * text plus match records whose character indices are shifted on every edit. It then lays the
 * result out in CalculateTextGenerator, breaks lines before sprites where needed, defers assigning
 * the string to text and returns without a mesh. The second pass, marked by CalculateFlag, lets
 * the base class build glyphs and turns match indices into world-space sprite quads, underline
 * shapes and link rectangles that clicks are tested against.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace textUtility {

    /// <summary>
    /// A Text graphic that is also a click target: Content holds the marked-up source, while the
    /// inherited text holds the processed string that is actually laid out and drawn.
    /// </summary>
    [Serializable]
    public class RichText : Text, IPointerClickHandler {

        /// <summary>
        /// Return value of each open/close parse function: the new match, the rewritten text and a
        /// correction that AdjustIndicesByMatch adds to the shift it derives from the removed open
        /// and close tokens.
        /// </summary>
        private class ParseResult {
            public BaseMatch Match;
            /// <summary>
            /// Covers characters removed or added besides the two tokens: a sprite adds one minus
            /// its content length, while underlines and links subtract the length of their ID tag.
            /// </summary>
            public int ExtraOffset;
            public string NewText;
        }

        /// <summary>
        /// Sprite markup is open token, sprite name with an optional ID tag, close token; the whole
        /// span becomes one SpriteReplaceChar that is later widened to the sprite's width.
        /// </summary>
        public string SpriteOpenPattern = "<(";
        public string SpriteClosePattern = ")>";
        /// <summary>
        /// Placeholder glyph for sprites; its measured width sets how many copies a sprite needs,
        /// and kerning around sprites is measured against it.
        /// </summary>
        public char SpriteReplaceChar = ' ';

        /// <summary>
        /// Sprites kept in the layout; CalculateSpriteMatchPosition moves a sprite whose
        /// placeholders run past its line end, together with every later one, into
        /// TruncateSpriteMatches.
        /// </summary>
        private List<BaseMatch> AvailableSpriteMatches = new List<BaseMatch>();
        private List<BaseMatch> TruncateSpriteMatches = new List<BaseMatch>();

        /// <summary>
        /// Underline markup: the tokens and the ID tag are removed and the enclosed characters stay
        /// visible.
        /// </summary>
        public string UnderlineOpenPattern = "<[";
        public string UnderlineClosePattern = "]>";

        private List<BaseMatch> UnderlineMatches = new List<BaseMatch>();

        /// <summary>
        /// Link markup, stripped the same way as underlines; the ID picks the setting and the click
        /// handler.
        /// </summary>
        public string SuperlinkOpenPattern = "<{";
        public string SuperlinkClosePattern = "}>";

        /// <summary>
        /// Maps a link ID to the handler that a click inside one of that link's rectangles calls
        /// with the ID; ClearMatches replaces it with an empty map.
        /// </summary>
        public Dictionary<int, Action<int>> SuperlinkCallbackDictionary = new Dictionary<int, Action<int>>();

        private List<BaseMatch> SuperlinkMatches = new List<BaseMatch>();

        /// <summary>
        /// An escaped space becomes this glyph, so layout treats it as an ordinary character rather
        /// than whitespace; HandleTransferSpaceMatch later makes its quad transparent.
        /// </summary>
        private char TransferSpaceReplaceChar = 'i';

        private List<BaseMatch> TransferSpaceMatches = new List<BaseMatch>();

        /// <summary>
        /// All match lists of the current parse, in the order sprite, underline, link, escaped
        /// space. ParseOpenCloseMatches indexes it by an open token's position in OpenPatterns, so
        /// the first three must keep that order.
        /// </summary>
        private List<List<BaseMatch>> MatchesList = new List<List<BaseMatch>>();

        private List<string> openPatterns;
        /// <summary>
        /// Built from the open token fields when first needed; its index order is shared with
        /// ClosePatterns and MatchesList, which is how a close token and a match list are paired
        /// with an open token.
        /// </summary>
        private List<string> OpenPatterns {
            get {
                if (!openPatterns.IsAvailable()) {
                    openPatterns = new List<string>();
                    openPatterns.Add(SpriteOpenPattern);
                    openPatterns.Add(UnderlineOpenPattern);
                    openPatterns.Add(SuperlinkOpenPattern);
                }
                return openPatterns;
            }
        }

        private List<string> closePatterns;
        /// <summary>
        /// Close tokens in the same kind order as OpenPatterns.
        /// </summary>
        private List<string> ClosePatterns {
            get {
                if (!closePatterns.IsAvailable()) {
                    closePatterns = new List<string>();
                    closePatterns.Add(SpriteClosePattern);
                    closePatterns.Add(UnderlineClosePattern);
                    closePatterns.Add(SuperlinkClosePattern);
                }
                return closePatterns;
            }
        }

        /// <summary>
        /// Bounds for the vertical best-fit search; ApplyVerticalBestfitSize pushes them into the
        /// base resize bounds.
        /// </summary>
        public int minSize = 10;
        public int maxSize = 40;

        private Dictionary<string, Func<string, MatchData, ParseResult>> openCloseParseFunctionDictionary;
        /// <summary>
        /// Dispatches a parse by the literal open token text, so the three open tokens must differ,
        /// because Dictionary.Add throws on a duplicate key.
        /// </summary>
        private Dictionary<string, Func<string, MatchData, ParseResult>> OpenCloseParseFunctionDictionary {
            get {
                if (!openCloseParseFunctionDictionary.IsAvailable()) {
                    openCloseParseFunctionDictionary = new Dictionary<string, Func<string, MatchData, ParseResult>>();
                    openCloseParseFunctionDictionary.Add(SpriteOpenPattern, ParseSpritePattern);
                    openCloseParseFunctionDictionary.Add(UnderlineOpenPattern, ParseUnderlinePattern);
                    openCloseParseFunctionDictionary.Add(SuperlinkOpenPattern, ParseSuperlinkPattern);
                }
                return openCloseParseFunctionDictionary;
            }
        }

        public bool Foldout = true;
        public bool SpriteFoldout = false;
        public List<SpriteSetting> SpriteSettings;
        private Dictionary<int, SpriteSetting> spriteSettingDictionary;
        /// <summary>
        /// Sprite settings keyed by ID. A sprite whose ID (0 when no tag is given) has no entry
        /// makes parsing throw, and two settings sharing an ID make the build throw. The setter
        /// lets the cached map be replaced or reset.
        /// </summary>
        private Dictionary<int, SpriteSetting> SpriteSettingDictionary {
            get {
                if (!spriteSettingDictionary.IsAvailable()) {
                    spriteSettingDictionary = new Dictionary<int, SpriteSetting>();
                    foreach (var setting in SpriteSettings) {
                        spriteSettingDictionary.Add(setting.ID, setting);
                    }
                }
                return spriteSettingDictionary;
            }
            set {
                spriteSettingDictionary = value;
            }
        }
        public bool UnderlineFoldout = false;
        public List<UnderlineSetting> UnderlineSettings;
        private Dictionary<int, UnderlineSetting> underlineSettingDictionary;
        /// <summary>
        /// Underline settings keyed by ID, with the same lookup rules as the sprite map.
        /// </summary>
        private Dictionary<int, UnderlineSetting> UnderlineSettingDictionary {
            get {
                if (!underlineSettingDictionary.IsAvailable()) {
                    underlineSettingDictionary = new Dictionary<int, UnderlineSetting>();
                    foreach (var setting in UnderlineSettings) {
                        underlineSettingDictionary.Add(setting.ID, setting);
                    }
                }
                return underlineSettingDictionary;
            }
            set {
                underlineSettingDictionary = value;
            }
        }
        public bool SuperlinkFoldout = false;
        public List<SuperlinkSetting> SuperlinkSettings;
        private Dictionary<int, SuperlinkSetting> superlinkSettingDictionary;
        /// <summary>
        /// Link settings keyed by ID, built on first use; without a setter the map stays as first
        /// built.
        /// </summary>
        private Dictionary<int, SuperlinkSetting> SuperlinkSettingDictionary {
            get {
                if (superlinkSettingDictionary == null) {
                    superlinkSettingDictionary = new Dictionary<int, SuperlinkSetting>();
                    foreach (var setting in SuperlinkSettings) {
                        superlinkSettingDictionary.Add(setting.ID, setting);
                    }
                }
                return superlinkSettingDictionary;
            }
        }
        public bool VerticalBestfitFoldout = false;
        /// <summary>
        /// Setting either bound also writes both bounds into resizeTextMinSize and
        /// resizeTextMaxSize, which the best-fit search reads.
        /// </summary>
        public int MinSize {
            get { return minSize; }
            set {
                minSize = value;
                ApplyVerticalBestfitSize();
            }
        }
        public int MaxSize {
            get { return maxSize; }
            set {
                maxSize = value;
                ApplyVerticalBestfitSize();
            }
        }
        /// <summary>
        /// Regex for the ID tag inside markup content, such as (12); the number is then read from
        /// it with \d+, and GetUnparsedText writes the tag back from this same string.
        /// </summary>
        public string IDPattern = @"\(\d+\)";
        /// <summary>
        /// Holds the base best-fit flag saved by EnableVerticalBestfit so DisableVerticalBestfit
        /// can restore it.
        /// </summary>
        public bool UseOriginBestfit;
        public bool UseVerticalBestfit;
        /// <summary>
        /// Set when the next mesh pass should rerun the font size search; a pass that finds it
        /// clear only sets it again.
        /// </summary>
        public bool VerticalBestfitDirty;

        /// <summary>
        /// Lines made of this single glyph are laid out to find each line's pen and centre heights.
        /// </summary>
        private char CalculateReferenceChar = 'i';
        /// <summary>
        /// When set, Awake shows Content at once and markup is parsed outside play mode as well.
        /// </summary>
        public bool Debug;
        /// <summary>
        /// Hand-off between the two mesh passes: set when a pass has scheduled a text or font size
        /// change and skipped drawing, cleared by the next pass, which then draws without parsing.
        /// </summary>
        public bool CalculateFlag;
        /// <summary>
        /// Rebuilt on every click from the link matches' rectangles.
        /// </summary>
        private Dictionary<int, List<List<Vector3>>> SuperlinkPositionsDictionary = new Dictionary<int, List<List<Vector3>>>();

        /// <summary>
        /// Marked-up source; each first pass parses from it, never from text, so the processed
        /// string in text can be rebuilt at any time.
        /// </summary>
        public string Content;
        public KerningSolution KerningSolution;
        public RichTextImageManager ImageManager;

        /// <summary>
        /// Layout of the processed text made in the first pass; the second pass reads its lines to
        /// place underlines and links, so it must be filled before those are measured.
        /// </summary>
        private TextGenerator CalculateTextGenerator;

        /// <summary>
        /// In debug mode the markup in Content is shown at once and a warning tied to this object
        /// is logged.
        /// </summary>
        protected override void Awake() {
            base.Awake();
            if (Debug) {
                text = Content;
                UnityEngine.Debug.LogWarning("没有关闭Debug", gameObject);
            }
        }

        protected override void OnPopulateMesh(VertexHelper toFill) {
            // Second pass: text already holds the processed string, so parsing is skipped and the
            // mesh is built.
            if(CalculateFlag) {
                CalculateFlag = false;
            }
            else {
                // A first pass always starts again from the raw markup, never from the processed
                // text.
                string newText = Content;
                // Outside play mode markup is parsed only in debug mode; otherwise newText stays
                // the raw Content.
                if (Application.isPlaying || Debug) {
                    bool needAddMatch = ParseAndFillMatches(ref newText);
                    if (needAddMatch) {
                        // Schedules text = newText; the geometry below needs glyphs for the
                        // processed string, which exist only after that assignment.
                        AddNewOpenCloseMatch(newText);
                    }
                    CalculateFlag = needAddMatch;
                }

                // The size search runs only when text wraps horizontally and is clipped
                // vertically, since it compares preferred height with the rect height.
                if (UseVerticalBestfit && horizontalOverflow != HorizontalWrapMode.Overflow && verticalOverflow != VerticalWrapMode.Overflow) {
                    if (VerticalBestfitDirty) {
                        var fontSize = GetVerticalBestfitFontSize(newText);
                        // The new size is applied through DelayCall like the text change; this
                        // pass then ends without a mesh, and the next pass draws at the new size.
                        if (this.fontSize != fontSize) {
                            DelayCall.Call(1, () => {
                                this.fontSize = fontSize;
                            });
                            VerticalBestfitDirty = false;
                            CalculateFlag = true;
                        }
                    }
                    else {
                        // A pass that finds the flag clear only re-arms it, so the size is
                        // searched again on the following rebuild rather than on every one.
                        VerticalBestfitDirty = true;
                    }
                }

                // Nothing is drawn while a text or size change is pending; the deferred assignment
                // triggers the next rebuild.
                if(CalculateFlag) {
                    return;
                }
            }

            base.OnPopulateMesh(toFill);

            // The stream holds six vertices per character, two triangles over the quad corners
            // 0,1,2 and 2,3,0. For character k, 6k is top-left, 6k+1 top-right, 6k+2 and 6k+3
            // bottom-right, 6k+4 bottom-left.
            List<UIVertex> vertices = new List<UIVertex>();
            toFill.GetUIVertexStream(vertices);
            ImageManager.Vertices = vertices;

            // Only vertex colours change here, so the positions read by the geometry below stay
            // the same.
            HandleTransferSpaceMatch(toFill, vertices);

            // Outlines every character quad in black for one second with Debug.DrawLine, visible
            // in the Scene view.
            for (int i = 0; i < vertices.Count; i += 6) {
                var position0 = transform.TransformPoint(vertices[i].position);
                var position1 = transform.TransformPoint(vertices[1 + i].position);
                var position2 = transform.TransformPoint(vertices[2 + i].position);
                var position3 = transform.TransformPoint(vertices[4 + i].position);
                UnityEngine.Debug.DrawLine(position0, position1, Color.black, 1);
                UnityEngine.Debug.DrawLine(position1, position2, Color.black, 1);
                UnityEngine.Debug.DrawLine(position2, position3, Color.black, 1);
                UnityEngine.Debug.DrawLine(position3, position0, Color.black, 1);
            }

            // In Precalculate mode kerning was already folded into the placeholder count during
            // parsing, so each sprite is simply centred over its placeholders and rises
            // ScaledHeight from their bottom edge.
            if (KerningSolution == KerningSolution.Precalculate) {
                for (int i = 0; i < AvailableSpriteMatches.Count; i++) {
                    SpriteMatch match = AvailableSpriteMatches[i] as SpriteMatch;
                    // Bottom-left of the first placeholder (6k+4) and bottom-right of the last
                    // (6k+3), so the centre lies midway across the reserved run.
                    int actualFirstIndex = 4 + match.StartIndex * 6;
                    int actualLastIndex = 3 + match.EndIndex * 6;
                    var position0 = vertices[actualFirstIndex].position;
                    var position1 = vertices[actualLastIndex].position;
                    var position = (position0 + position1) /2;
                    // Height follows from the sprite's width through its SpriteInfo, which keeps
                    // its shape.
                    match.ScaledHeight = match.SpriteInfo.GetScaledHeight(match.ScaledWidth);
                    var position00 = position + new Vector3(-match.ScaledWidth / 2, 0);
                    var position01 = position + new Vector3(match.ScaledWidth / 2, 0);
                    var position11 = position + new Vector3(match.ScaledWidth / 2, match.ScaledHeight);
                    var position10 = position + new Vector3(-match.ScaledWidth / 2, match.ScaledHeight);

                    // Corners go to world space in the order bottom-left, bottom-right, top-right,
                    // top-left; the red debug outline reads them in that order.
                    position00 = transform.TransformPoint(position00);
                    position01 = transform.TransformPoint(position01);
                    position11 = transform.TransformPoint(position11);
                    position10 = transform.TransformPoint(position10);

                    // Positions is appended to, not replaced; the debug outline reads only its
                    // first four entries.
                    match.Positions.Add(position00);
                    match.Positions.Add(position01);
                    match.Positions.Add(position11);
                    match.Positions.Add(position10);
                }
            }
            else if (KerningSolution == KerningSolution.Shrink) {

                // SpriteInfo, then placeholder length, then the matches sharing both.
                Dictionary<SpriteInfo, Dictionary<int, List<SpriteMatch>>> spriteInfoLengthDictionaryDictionary = new Dictionary<SpriteInfo, Dictionary<int, List<SpriteMatch>>>();

                for (int i = 0; i < AvailableSpriteMatches.Count; i++) {
                    SpriteMatch match = AvailableSpriteMatches[i] as SpriteMatch;
                    if (spriteInfoLengthDictionaryDictionary.ContainsKey(match.SpriteInfo)) {
                        if (spriteInfoLengthDictionaryDictionary[match.SpriteInfo].ContainsKey(match.Length)) {
                            spriteInfoLengthDictionaryDictionary[match.SpriteInfo][match.Length].Add(match);
                        }
                        else {
                            List<SpriteMatch> listValue = new List<SpriteMatch>();
                            listValue.Add(match);
                            spriteInfoLengthDictionaryDictionary[match.SpriteInfo].Add(match.Length, listValue);
                        }
                    }
                    else {
                        List<SpriteMatch> listValue = new List<SpriteMatch>();
                        listValue.Add(match);
                        Dictionary<int, List<SpriteMatch>> dictionaryValue = new Dictionary<int, List<SpriteMatch>>();
                        dictionaryValue.Add(match.Length, listValue);
                        spriteInfoLengthDictionaryDictionary.Add(match.SpriteInfo, dictionaryValue);
                    }
                }

                foreach (var value0 in spriteInfoLengthDictionaryDictionary) {
                    foreach (var value1 in value0.Value.Values) {
                        // Example: two matches of width 20, one with front kerning -2 and none at
                        // the rear, the other with -1 and -3, reduce to 18 and 16, so both get
                        // width 16 and the height derived from 16.
                        float minWidth = float.PositiveInfinity;
                        for (int i = 0; i < value1.Count; i++) {
                            float scaledWidth = value1[i].ScaledWidth;
                            int frontIndex = value1[i].StartIndex - 1;
                            int rearIndex = value1[i].EndIndex + 1;
                            float frontKerning;
                            if (frontIndex < 0) {
                                frontKerning = 0;
                            }
                            else {
                                // Kerning is measured against the character before or after the
                                // placeholders in text; at either end of the text it counts as
                                // zero.
                                frontKerning = GetKerning(text[frontIndex], SpriteReplaceChar);
                            }
                            float rearKerning;
                            if (rearIndex >= text.Length) {
                                rearKerning = 0;
                            }
                            else {
                                rearKerning = GetKerning(SpriteReplaceChar, text[rearIndex]);
                            }

                            if (frontKerning < 0) {
                                scaledWidth += frontKerning;
                            }
                            if (rearKerning < 0) {
                                scaledWidth += rearKerning;
                            }

                            if (minWidth > scaledWidth) {
                                minWidth = scaledWidth;
                            }

                            value1[i].FrontKerning = frontKerning;
                            value1[i].RearKerning = rearKerning;
                        }

                        // One height for the whole group, derived from the shared minimum width.
                        float scaledHeight = value0.Key.GetScaledHeight(minWidth);
                        for (int i = 0; i < value1.Count; i++) {
                            value1[i].ScaledWidth = minWidth;
                            value1[i].ScaledHeight = scaledHeight;
                        }
                    }
                }

                // Edges move by the stored kerning: x -= FrontKerning and x += RearKerning, so
                // negative kerning pulls both edges inward and positive kerning pushes them
                // outward before the centre is taken.
                for (int i = 0; i < AvailableSpriteMatches.Count; i++) {
                    SpriteMatch match = AvailableSpriteMatches[i] as SpriteMatch;
                    int actualFirstIndex = 4 + match.StartIndex * 6;
                    int actualLastIndex = 3 + match.EndIndex * 6;
                    var position0 = vertices[actualFirstIndex].position;
                    var position1 = vertices[actualLastIndex].position;
                    position0.x -= match.FrontKerning;
                    position1.x += match.RearKerning;
                    var position = (position0 + position1) / 2;
                    var position00 = position + new Vector3(-match.ScaledWidth / 2, 0);
                    var position01 = position + new Vector3(match.ScaledWidth / 2, 0);
                    var position11 = position + new Vector3(match.ScaledWidth / 2, match.ScaledHeight);
                    var position10 = position + new Vector3(-match.ScaledWidth / 2, match.ScaledHeight);

                    position00 = transform.TransformPoint(position00);
                    position01 = transform.TransformPoint(position01);
                    position11 = transform.TransformPoint(position11);
                    position10 = transform.TransformPoint(position10);

                    match.Positions.Add(position00);
                    match.Positions.Add(position01);
                    match.Positions.Add(position11);
                    match.Positions.Add(position10);
                }
            }

            // Each underline is cut into per-line segments without excluded characters; each
            // segment becomes a band of height lineHeight times Scale hanging below the line's pen
            // position, plus rounded end caps for the ellipse style.
            for (int i = 0; i < UnderlineMatches.Count; i++) {
                UnderlineMatch match = UnderlineMatches[i] as UnderlineMatch;
                // Segments are appended to the match from text and the first-pass layout; their
                // indices line up only while text is the string that CalculateTextGenerator laid
                // out.
                GetSegments(text, CalculateTextGenerator, match, match.UnderlineSetting.UnderlineExcludeChars);
                for (int ii = 0; ii < match.Segments.Count; ii++) {
                    int startIndex = match.Segments[ii][0];
                    int endIndex = match.Segments[ii][1];

                    // Line data come from the first-pass layout, while penPositionY comes from a
                    // layout of reference glyphs with the same line count, so the band's top is
                    // the bottom of that glyph on this line.
                    int lineIndex = GetLineIndex(CalculateTextGenerator, startIndex);
                    float penPositionY = GetPenPositionY(lineIndex, CalculateTextGenerator.lineCount);
                    float lineHeight = CalculateTextGenerator.lines[lineIndex].height;

                    int lineEndCharacterIndex;
                    // -1 means the segment starts before any line; the rest of this match's
                    // segments are skipped.
                    if (lineIndex != -1) {
                        lineEndCharacterIndex = GetLineEndCharacterIndex(CalculateTextGenerator, lineIndex, text.Length);
                    }
                    else {
                        break;
                    }

                    // The drawn band never runs past its line's last character.
                    int actualEndIndex = Mathf.Min(lineEndCharacterIndex, endIndex);

                    List<Vector3> path = new List<Vector3>();

                    // Top edge runs from the bottom-left of the first character to the
                    // bottom-right of the last, both lifted to the pen position; the lower corners
                    // are those points moved down by the band height.
                    var position00 = vertices[4 + startIndex * 6].position;
                    var position11 = vertices[2 + actualEndIndex * 6].position;
                    position00.y = penPositionY;
                    position11.y = penPositionY;
                    var position10 = position11;
                    var position01 = position00;
                    float height = lineHeight * match.UnderlineSetting.Scale;
                    position10.y -= height;
                    position01.y -= height;

                    // Only when the segment is wider than twice the band height is the rectangle
                    // narrowed by the height on each side and a half-circle fan of radius height/2
                    // added at each end.
                    if (match.UnderlineSetting.Style == UnderlineStyle.Ellipse) {
                        // Top-right x of the segment's end character and top-left x of its start
                        // character.
                        var nextPosition = vertices[1 + endIndex * 6].position.x;
                        var startPosition = vertices[startIndex * 6].position.x;
                        if (nextPosition - startPosition > height * 2) {
                            position00.x += height;
                            position11.x -= height;
                            position10.x -= height;
                            position01.x += height;

                            List<Vector3> quadrantPath0 = new List<Vector3>();
                            List<Vector3> quadrantPath1 = new List<Vector3>();
                            // At least four steps per quarter circle, more as height grows: height
                            // 3 gives 4 steps at 0, 22.5, 45, 67.5 and 90 degrees, and nine rim
                            // points per cap.
                            int divideCount = Mathf.Max(4, Mathf.CeilToInt(height));
                            float halfHeight = height / 2;
                            // quadrantPath0 runs from straight up (0, h/2) to straight right (h/2,
                            // 0); quadrantPath1 holds the mirrored points below, inserted at the
                            // front so it continues from just under the right point down to (0,
                            // -h/2) without repeating the right point.
                            for (int j = 0; j <= divideCount; j++) {
                                float angle = 90f / divideCount * j;
                                float radian = angle * Mathf.Deg2Rad;
                                float x = halfHeight * Mathf.Sin(radian);
                                float y = halfHeight * Mathf.Cos(radian);
                                quadrantPath0.Add(new Vector3(x, y, 0));
                                if (j != divideCount) {
                                    quadrantPath1.Insert(0, new Vector3(x, -y, 0));
                                }
                            }

                            List<List<Vector3>> pathList = new List<List<Vector3>>();

                            // Each fan starts with its centre, followed by the rim points in
                            // order. This one is centred on the middle of the narrowed rectangle's
                            // right edge and bulges to the right.
                            List<Vector3> ellipsePath = new List<Vector3>();
                            ellipsePath.Add((position11 + position10) / 2);
                            foreach (var offset in quadrantPath0) {
                                var position = ellipsePath[0] + offset;
                                ellipsePath.Add(position);
                            }
                            foreach (var offset in quadrantPath1) {
                                var position = ellipsePath[0] + offset;
                                ellipsePath.Add(position);
                            }
                            for (int j = 0; j < ellipsePath.Count; j++) {
                                ellipsePath[j] = rectTransform.TransformPoint(ellipsePath[j]);
                            }
                            pathList.Add(ellipsePath);

                            // Same rim mirrored in x, centred on the middle of the left edge, so
                            // it bulges to the left.
                            ellipsePath = new List<Vector3>();
                            ellipsePath.Add((position00 + position01) / 2);
                            foreach (var offset in quadrantPath0) {
                                var position = ellipsePath[0];
                                position.x -= offset.x;
                                position.y += offset.y;
                                ellipsePath.Add(position);
                            }
                            foreach (var offset in quadrantPath1) {
                                var position = ellipsePath[0];
                                position.x -= offset.x;
                                position.y += offset.y;
                                ellipsePath.Add(position);
                            }
                            for (int j = 0; j < ellipsePath.Count; j++) {
                                ellipsePath[j] = rectTransform.TransformPoint(ellipsePath[j]);
                            }
                            pathList.Add(ellipsePath);

                            match.EllipsePositionsList.Add(pathList);
                        }
                    }

                    // Corner order top-left, top-right, bottom-right, bottom-left, then converted
                    // to world space.
                    path.Add(position00);
                    path.Add(position11);
                    path.Add(position10);
                    path.Add(position01);

                    path[0] = rectTransform.TransformPoint(path[0]);
                    path[1] = rectTransform.TransformPoint(path[1]);
                    path[2] = rectTransform.TransformPoint(path[2]);
                    path[3] = rectTransform.TransformPoint(path[3]);
                    
                    match.RectanglePositionsList.Add(path);

                    // A segment ending past its line's last character stops the rest of this
                    // match's segments.
                    if (endIndex > lineEndCharacterIndex) {
                        break;
                    }
                }
            }

            // Each link segment becomes a band centred on the reference glyph's vertical centre
            // for that line, lineHeight times Scale tall and as wide as the segment;
            // OnPointerClick tests these rectangles.
            for (int i = 0; i < SuperlinkMatches.Count; i++) {
                SuperlinkMatch match = SuperlinkMatches[i] as SuperlinkMatch;
                GetSegments(text, CalculateTextGenerator, match, match.SuperlinkSetting.SuperlinkExcludeChars);
                for (int ii = 0; ii < match.Segments.Count; ii++) {
                    int startIndex = match.Segments[ii][0];
                    int endIndex = match.Segments[ii][1];

                    int lineIndex = GetLineIndex(CalculateTextGenerator, startIndex);
                    float lineCenterY = GetLineCenterY(lineIndex, CalculateTextGenerator.lineCount);
                    float lineHeight = CalculateTextGenerator.lines[lineIndex].height;

                    int lineEndCharacterIndex;
                    if (lineIndex != -1) {
                        lineEndCharacterIndex = GetLineEndCharacterIndex(CalculateTextGenerator, lineIndex, text.Length);
                    }
                    else {
                        break;
                    }

                    int actualEndIndex = Mathf.Min(lineEndCharacterIndex, endIndex);

                    List<Vector3> path = new List<Vector3>();

                    // Example: centre 100, line height 20 and Scale 1.2 give a band from y 88 to y
                    // 112.
                    var linkCenterYMax = lineCenterY + (lineHeight / 2 * match.SuperlinkSetting.Scale);
                    var linkCenterYMin = lineCenterY - (lineHeight / 2 * match.SuperlinkSetting.Scale);
                    var linkPosition00 = vertices[4 + startIndex * 6].position;
                    var linkPosition11 = vertices[2 + actualEndIndex * 6].position;
                    var linkPosition10 = linkPosition11;
                    var linkPosition01 = linkPosition00;
                    linkPosition00.y = linkCenterYMax;
                    linkPosition11.y = linkCenterYMax;
                    linkPosition10.y = linkCenterYMin;
                    linkPosition01.y = linkCenterYMin;

                    path.Add(linkPosition00);
                    path.Add(linkPosition11);
                    path.Add(linkPosition10);
                    path.Add(linkPosition01);

                    path[0] = rectTransform.TransformPoint(path[0]);
                    path[1] = rectTransform.TransformPoint(path[1]);
                    path[2] = rectTransform.TransformPoint(path[2]);
                    path[3] = rectTransform.TransformPoint(path[3]);

                    match.RectanglePositionsList.Add(path);

                    if (endIndex > lineEndCharacterIndex) {
                        break;
                    }
                }
            }

            // Debug outlines kept for one second: sprites in red, underline bands and end-cap fans
            // in blue, links in green.
            for (int i = 0; i < AvailableSpriteMatches.Count; i++) {
                var match = AvailableSpriteMatches[i] as SpriteMatch;
                Vector3 position00 = match.Positions[0];
                Vector3 position01 = match.Positions[1];
                Vector3 position11 = match.Positions[2];
                Vector3 position10 = match.Positions[3];
                UnityEngine.Debug.DrawLine(position00, position01, Color.red, 1);
                UnityEngine.Debug.DrawLine(position01, position11, Color.red, 1);
                UnityEngine.Debug.DrawLine(position11, position10, Color.red, 1);
                UnityEngine.Debug.DrawLine(position10, position00, Color.red, 1);
            }
            for (int i = 0; i < UnderlineMatches.Count; i++) {
                var match = UnderlineMatches[i] as UnderlineMatch;
                for(int ii = 0; ii < match.RectanglePositionsList.Count; ii++) {
                    var position0 = match.RectanglePositionsList[ii][0];
                    var position1 = match.RectanglePositionsList[ii][1];
                    var position2 = match.RectanglePositionsList[ii][2];
                    var position3 = match.RectanglePositionsList[ii][3];
                    UnityEngine.Debug.DrawLine(position0, position1, Color.blue, 1);
                    UnityEngine.Debug.DrawLine(position1, position2, Color.blue, 1);
                    UnityEngine.Debug.DrawLine(position2, position3, Color.blue, 1);
                    UnityEngine.Debug.DrawLine(position3, position0, Color.blue, 1);
                }
                for (int ii = 0; ii < match.EllipsePositionsList.Count; ii++) {
                    for (int iii = 0; iii < match.EllipsePositionsList[ii].Count; iii++) {
                        // Draws each fan as triangles from the centre to every pair of
                        // neighbouring rim points.
                        for (int iv = 1; iv < match.EllipsePositionsList[ii][iii].Count - 1; iv++) {
                            var position0 = match.EllipsePositionsList[ii][iii][0];
                            var position1 = match.EllipsePositionsList[ii][iii][iv];
                            var position2 = match.EllipsePositionsList[ii][iii][iv + 1];
                            UnityEngine.Debug.DrawLine(position0, position1, Color.blue, 1);
                            UnityEngine.Debug.DrawLine(position1, position2, Color.blue, 1);
                            UnityEngine.Debug.DrawLine(position2, position0, Color.blue, 1);
                        }
                    }
                }
            }
            for (int i = 0; i < SuperlinkMatches.Count; i++) {
                var match = SuperlinkMatches[i] as SuperlinkMatch;
                for (int ii = 0; ii < match.RectanglePositionsList.Count; ii++) {
                    var position0 = match.RectanglePositionsList[ii][0];
                    var position1 = match.RectanglePositionsList[ii][1];
                    var position2 = match.RectanglePositionsList[ii][2];
                    var position3 = match.RectanglePositionsList[ii][3];
                    UnityEngine.Debug.DrawLine(position0, position1, Color.green, 1);
                    UnityEngine.Debug.DrawLine(position1, position2, Color.green, 1);
                    UnityEngine.Debug.DrawLine(position2, position3, Color.green, 1);
                    UnityEngine.Debug.DrawLine(position3, position0, Color.green, 1);
                }
            }
        }

        /// <summary>
        /// Setting text marks the graphic dirty, which starts a new first pass that parses the new
        /// Content.
        /// </summary>
        public void SetContent(string content) {
            Content = content;
            text = content;
        }

        /// <summary>
        /// Drops all parse results and link handlers by giving each field a new empty collection,
        /// so handlers registered earlier must be added again.
        /// </summary>
        public void ClearMatches() {
            AvailableSpriteMatches = new List<BaseMatch>();
            TruncateSpriteMatches = new List<BaseMatch>();
            UnderlineMatches = new List<BaseMatch>();
            SuperlinkMatches = new List<BaseMatch>();
            TransferSpaceMatches = new List<BaseMatch>();
            MatchesList = new List<List<BaseMatch>>();
            SuperlinkCallbackDictionary = new Dictionary<int, Action<int>>();
        }

        /// <summary>
        /// Gives the sprite, underline, link and escaped-space lists new empty instances before
        /// parsing, leaving TruncateSpriteMatches as it is. Returns whether any match of any kind
        /// was found.
        /// </summary>
        private bool ParseMatches(ref string newText) {
            bool needAddMatch = false;
            AvailableSpriteMatches = new List<BaseMatch>();
            UnderlineMatches = new List<BaseMatch>();
            SuperlinkMatches = new List<BaseMatch>();
            TransferSpaceMatches = new List<BaseMatch>();
            // This order must match OpenPatterns for the first three entries, since parsed matches
            // are added by that index.
            MatchesList = new List<List<BaseMatch>>() {
                AvailableSpriteMatches,
                UnderlineMatches,
                SuperlinkMatches,
                TransferSpaceMatches
            };

            // Escapes are handled before tag pairs, so tag indices are recorded against text in
            // which each escape is already a single character.
            newText = ParseTransferSpaceMatches(newText);

            newText = ParseOpenCloseMatches(newText);

            if (TransferSpaceMatches.Count > 0) {
                needAddMatch = true;
            }
            if (AvailableSpriteMatches.Count > 0) {
                needAddMatch = true;
            }
            if (UnderlineMatches.Count > 0) {
                needAddMatch = true;
            }
            if (SuperlinkMatches.Count > 0) {
                needAddMatch = true;
            }

            return needAddMatch;
        }

        /// <summary>
        /// Each backslash followed by a space becomes one TransferSpaceReplaceChar, recorded as a
        /// one-character match at that index. The search restarts from the beginning after every
        /// replacement and ends because each round removes one backslash. Example: a\ b becomes aib
        /// with a match at index 1.
        /// </summary>
        private string ParseTransferSpaceMatches(string newText) {
            string pattern = @"\\ ";
            Match match = Regex.Match(newText, pattern);
            while (match.Success) {
                MatchData matchData = new MatchData() {
                    OpenPatternIndex = match.Index,
                    MatchLength = match.Length
                };

                TransferSpaceMatch transferSpaceMatch = new TransferSpaceMatch();
                transferSpaceMatch.StartIndex = matchData.OpenPatternIndex;
                transferSpaceMatch.EndIndex = matchData.OpenPatternIndex;
                TransferSpaceMatches.Add(transferSpaceMatch);

                newText = newText.Replace(match.Index, match.Length, TransferSpaceReplaceChar.ToString());

                match = Regex.Match(newText, pattern);
            }

            return newText;
        }

        /// <summary>
        /// Repeatedly finds a stretch from an open token to a close token, picks one tag pair
        /// inside it and lets that tag's parse function rewrite the text. It then records the
        /// match, shifts every recorded index and searches again until no stretch remains.
        /// </summary>
        private string ParseOpenCloseMatches(string newText) {
            // Returns the text unchanged when the token lists are empty or differ in length, since
            // open and close tokens are paired by shared index.
            if (OpenPatterns.Count == 0 || ClosePatterns.Count == 0) {
                return newText;
            }
            if (OpenPatterns.Count != ClosePatterns.Count) {
                return newText;
            }

            List<string> raOpenPatterns = new List<string>();
            foreach (var pattern in OpenPatterns) {
                raOpenPatterns.Add(pattern.GetTransferedPattern());
            }
            List<string> raClosePatterns = new List<string>();
            foreach (var pattern in ClosePatterns) {
                raClosePatterns.Add(pattern.GetTransferedPattern());
            }

            var raOrOpenPatterns = raOpenPatterns.ToOrPattern();
            var raOrClosePatterns = raClosePatterns.ToOrPattern();

            // The greedy .+ with Singleline makes one match run from the first open token to the
            // last close token after it, across newlines; the token forms come from
            // GetTransferedPattern joined by ToOrPattern.
            string openCloseMatchesPattern = $@"{raOrOpenPatterns}.+{raOrClosePatterns}";
            var openCloseMatches = Regex.Match(newText, openCloseMatchesPattern, RegexOptions.Singleline);
            while (openCloseMatches.Success) {
                Dictionary<string, int> openIndexDictionary = new Dictionary<string, int>();
                Dictionary<string, int> closeIndexDictionary = new Dictionary<string, int>();
                // Inside the stretch each open token's last occurrence is recorded, so repeated or
                // nested tags resolve at their rightmost opening.
                for (int i = 0; i < OpenPatterns.Count; i++) {
                    int index = openCloseMatches.Value.LastIndexOf(OpenPatterns[i]);
                    if (index == -1) {
                        continue;
                    }
                    openIndexDictionary.Add(OpenPatterns[i], index);
                }
                // For each kind the first close token at or after that kind's last opening is
                // taken; earlier close tokens are stepped over with NextMatch.
                for (int i = 0; i < ClosePatterns.Count; i++) {
                    string ra = ClosePatterns[i].GetTransferedPattern();
                    Match match = Regex.Match(openCloseMatches.Value, ra);
                    while (match.Success) {
                        if (openIndexDictionary[OpenPatterns[i]] > match.Index) {
                            match = match.NextMatch();
                        }
                        else {
                            closeIndexDictionary.Add(ClosePatterns[i], match.Index);
                            break;
                        }
                    }
                }

                int[] openComboInfo = new int[2];
                int[] closeComboInfo = new int[2];

                // The position MyMax returns selects one entry of the open map and is reused for
                // the close map, so both maps must hold their entries in the same kind order.
                int mostLeftIndex = openIndexDictionary.MyMax<string, int>((pattern, index) => index);

                KVPair<string, int> kvPair = openIndexDictionary.GetAtIndex<string, int>(mostLeftIndex);
                openComboInfo[0] = kvPair.value;
                openComboInfo[1] = kvPair.key.Length;
                kvPair = closeIndexDictionary.GetAtIndex<string, int>(mostLeftIndex);
                closeComboInfo[0] = kvPair.value;
                closeComboInfo[1] = kvPair.key.Length;

                int openPatternIndex = openComboInfo[0];
                int openPatternLength = openComboInfo[1];
                int closePatternIndex = closeComboInfo[0];
                int closePatternLength = closeComboInfo[1];

                // Example: for ab<[cd]>e the stretch starts at 2 with value <[cd]>: open at 0 with
                // length 2, close at 4 with length 2, content at 2 with length 2, match length 6.
                // Adding the stretch offset gives absolute open 2, content 4 and close 6.
                int contentIndex = openPatternIndex + openPatternLength;
                int contentLength = closePatternIndex - contentIndex;

                int matchLength = closePatternIndex + closePatternLength - openPatternIndex;

                string matchValue = openCloseMatches.Value.Substring(openPatternIndex, matchLength);
                string openPattern = openCloseMatches.Value.Substring(openPatternIndex, openPatternLength);
                string closePattern = openCloseMatches.Value.Substring(closePatternIndex, closePatternLength);

                MatchData matchData = new MatchData();
                matchData.OpenPatternIndex = openPatternIndex + openCloseMatches.Index;
                matchData.OpenPatternLength = openPatternLength;
                matchData.ClosePatternIndex = closePatternIndex + openCloseMatches.Index;
                matchData.ClosePatternLength = closePatternLength;
                matchData.ContentIndex = contentIndex + openCloseMatches.Index;
                matchData.ContentLength = contentLength;
                matchData.MatchLength = matchLength;
                matchData.MatchValue = matchValue;
                matchData.OpenPattern = openPattern;
                matchData.ClosePattern = closePattern;
                // The opening text chosen above selects the parse function, which returns the
                // rewritten text.
                ParseResult parseResult = OpenCloseParseFunctionDictionary[openPattern](newText, matchData);

                // Only the list of this tag's kind receives the match, but indices in every list
                // are shifted.
                for (int i = 0; i < OpenPatterns.Count; i++) {
                    if (matchData.OpenPattern != OpenPatterns[i]) {
                        continue;
                    }
                    MatchesList[i].Add(parseResult.Match);
                    for (int iii = 0; iii < MatchesList.Count; iii++) {
                        AdjustIndicesByMatch(parseResult.ExtraOffset, parseResult.Match, MatchesList[iii]);
                    }
                }

                newText = parseResult.NewText;

                // Searching restarts from the beginning of the rewritten text, because removing a
                // pair changes which tokens enclose which.
                openCloseMatches = Regex.Match(newText, openCloseMatchesPattern, RegexOptions.Singleline);
            }

            return newText;
        }

        /// <summary>
        /// Reads an optional ID tag from the content, takes the rest as the sprite name, and
        /// replaces open token, content and close token with one SpriteReplaceChar. Without a tag
        /// the ID is 0, so SpriteSettings then needs an entry with ID 0.
        /// </summary>
        private ParseResult ParseSpritePattern(string newText, MatchData matchData) {
            int ID = 0;
            string name;

            string content = newText.Substring(matchData.ContentIndex, matchData.ContentLength);

            Match nameIDMacth = Regex.Match(content, IDPattern);
            if (nameIDMacth.Success) {
                Match numberMatch = Regex.Match(nameIDMacth.Value, @"\d+");
                ID = int.Parse(numberMatch.Value);

                name = content.Replace(nameIDMacth.Index, nameIDMacth.Length, string.Empty);
            }
            else {
                name = content;
            }

            // The match is a single placeholder at the open token's index until
            // ReplaceAllSpriteMatch widens it.
            newText = newText.Replace(matchData.OpenPatternIndex, matchData.MatchLength, SpriteReplaceChar.ToString());

            SpriteMatch match = new SpriteMatch();
            match.ID = ID;
            match.Name = name;
            match.SpriteSetting = SpriteSettingDictionary[ID];
            match.MatchData = matchData;
            match.StartIndex = matchData.OpenPatternIndex;
            match.EndIndex = matchData.OpenPatternIndex;

            // Example: <(star)> has content length 4, so ExtraOffset is -3 and later matches shift
            // by -2 - 2 - 3 = -7, the eight removed characters less the one placeholder.
            ParseResult parseResult = new ParseResult() {
                Match = match,
                ExtraOffset = -matchData.ContentLength + 1,
                NewText = newText
            };

            return parseResult;
        }

        /// <summary>
        /// Removes the close token first, then the ID tag, then the open token; working right to
        /// left keeps the MatchData indices, taken before this edit, valid for each later removal.
        /// </summary>
        private ParseResult ParseUnderlinePattern(string newText, MatchData matchData) {
            newText = newText.Replace(matchData.ClosePatternIndex, matchData.ClosePatternLength, string.Empty);

            int ID = 0;
            int idTagLength = 0;

            string content = newText.Substring(matchData.ContentIndex, matchData.ContentLength);

            Match idMacth = Regex.Match(content, IDPattern);
            if (idMacth.Success) {
                Match numberMatch = Regex.Match(idMacth.Value, @"\d+");
                ID = int.Parse(numberMatch.Value);

                idTagLength = idMacth.Length;
                newText = newText.Replace(matchData.ContentIndex + idMacth.Index, idMacth.Length, string.Empty);
            }

            newText = newText.Replace(matchData.OpenPatternIndex, matchData.OpenPatternLength, string.Empty);

            UnderlineMatch match = new UnderlineMatch();
            match.ID = ID;
            match.UnderlineSetting = UnderlineSettingDictionary[ID];
            match.MatchData = matchData;
            match.StartIndex = matchData.OpenPatternIndex;
            // EndIndex is the last visible content character. Example: x<[ab(1)]>y opens at 1 with
            // match length 9 and a 3-character tag, so EndIndex = 1 + 9 - 2 - 2 - 1 - 3 = 2, the b
            // in xaby.
            match.EndIndex = matchData.OpenPatternIndex + matchData.MatchLength - matchData.OpenPatternLength - matchData.ClosePatternLength - 1 - idTagLength;

            // ExtraOffset is minus the tag length, so later matches shift by both tokens plus the
            // tag: -7 in that example.
            ParseResult parseResult = new ParseResult() {
                Match = match,
                ExtraOffset = -idTagLength,
                NewText = newText
            };

            return parseResult;
        }

        /// <summary>
        /// Same steps as ParseUnderlinePattern, but the ID selects a link setting and is also the
        /// key for click handlers.
        /// </summary>
        private ParseResult ParseSuperlinkPattern(string newText, MatchData matchData) {
            newText = newText.Replace(matchData.ClosePatternIndex, matchData.ClosePatternLength, string.Empty);

            int ID = 0;
            int idTagLength = 0;

            string content = newText.Substring(matchData.ContentIndex, matchData.ContentLength);

            Match idMacth = Regex.Match(content, IDPattern);
            if (idMacth.Success) {
                Match numberMatch = Regex.Match(idMacth.Value, @"\d+");
                ID = int.Parse(numberMatch.Value);

                idTagLength = idMacth.Length;
                newText = newText.Replace(matchData.ContentIndex + idMacth.Index, idMacth.Length, string.Empty);
            }

            newText = newText.Replace(matchData.OpenPatternIndex, matchData.OpenPatternLength, string.Empty);

            SuperlinkMatch match = new SuperlinkMatch();
            match.ID = ID;
            match.SuperlinkSetting = SuperlinkSettingDictionary[ID];
            match.MatchData = matchData;
            match.StartIndex = matchData.OpenPatternIndex;
            match.EndIndex = matchData.OpenPatternIndex + matchData.MatchLength - matchData.OpenPatternLength - matchData.ClosePatternLength - 1 - idTagLength;

            ParseResult parseResult = new ParseResult() {
                Match = match,
                ExtraOffset = -idTagLength,
                NewText = newText
            };

            return parseResult;
        }

        /// <summary>
        /// The assignment goes through DelayCall; the current pass has already set CalculateFlag,
        /// so the rebuild it triggers draws the processed text without parsing again.
        /// </summary>
        private void AddNewOpenCloseMatch(string newText) {
            DelayCall.Call(1, () => {
                text = newText;
                // The setter ignores text that is already the same, so the second pass is asked
                // for here.
                SetVerticesDirty();
            });
        }

        /// <summary>
        /// Orders sprites by StartIndex with MySort and widens each placeholder to the sprite's
        /// width. When lines wrap it also breaks lines before sprites where a line overflows.
        /// Either way CalculateTextGenerator ends up holding the layout of the final newText.
        /// </summary>
        private void FillSpriteMatches(List<BaseMatch> spriteMatches, List<BaseMatch> truncateSpriteMatches, ref string newText) {
            spriteMatches.MySort((match0, match1) => match1.StartIndex < match0.StartIndex);

            // Measured once and used both for the placeholder count and for the overflow tolerance
            // later.
            float replaceCharWidth = GetCharacterWidth(SpriteReplaceChar);

            ReplaceAllSpriteMatch(spriteMatches, replaceCharWidth, ref newText);

            // Without wrapping no line can overflow, so no sprite needs moving to a new line. The
            // layout is still built, because underlines and links are placed from it.
            if (horizontalOverflow == HorizontalWrapMode.Overflow) {
                CalculateTextGenerator = new TextGenerator();
                CalculateTextGenerator.Populate(newText, GetGenerationSettings(rectTransform.rect.size));
                AdjustVerts(CalculateTextGenerator.verts);
                return;
            }

            // With wrapping, the layout is built there and rebuilt after every inserted line
            // break.
            CalculateSpriteMatchPosition(spriteMatches, truncateSpriteMatches, replaceCharWidth, ref newText);
        }

        //replace all sprite match
        private void ReplaceAllSpriteMatch(List<BaseMatch> spriteMatches, float replaceCharWidth, ref string newText) {
            // A sprite is two placeholder glyphs wide times its Scale. The placeholder count is
            // that width, plus any negative kerning on either side in Precalculate mode, divided
            // by the glyph width and rounded up.
            foreach (BaseMatch match in spriteMatches) {
                SpriteMatch spriteMatch = match as SpriteMatch;
                SpriteInfo spriteInfo = SpriteInfoManager.GetSpriteInfo(spriteMatch.Name);
                float totalWidth = replaceCharWidth * 2 * spriteMatch.SpriteSetting.Scale;
                float actualTotalWidth = totalWidth;

                if (KerningSolution == KerningSolution.Precalculate) {
                    int frontIndex = spriteMatch.StartIndex - 1;
                    int rearIndex = spriteMatch.EndIndex + 1;
                    float frontKerning;
                    if (frontIndex < 0) {
                        frontKerning = 0;
                    }
                    else {
                        // Kerning is read from text, not newText, at the sprite's neighbouring
                        // indices; at either end of the text it counts as zero.
                        frontKerning = GetKerning(text[frontIndex], SpriteReplaceChar);
                    }
                    float rearKerning;
                    if (rearIndex >= text.Length) {
                        rearKerning = 0;
                    }
                    else {
                        rearKerning = GetKerning(SpriteReplaceChar, text[rearIndex]);
                    }

                    if (frontKerning < 0) {
                        actualTotalWidth -= frontKerning;
                    }
                    if (rearKerning < 0) {
                        actualTotalWidth -= rearKerning;
                    }

                    spriteMatch.FrontKerning = frontKerning;
                    spriteMatch.RearKerning = rearKerning;
                }

                // Example: glyph width 5, Scale 1 and front kerning -1 make width 10 grow to 11,
                // so 3 placeholders are used, other matches shift by 2 and EndIndex ends 2 past
                // StartIndex.
                int replaceCharCount = Mathf.CeilToInt(actualTotalWidth / replaceCharWidth);
                // Other matches shift before EndIndex grows, with this sprite's StartIndex as the
                // insertion point.
                for (int i = 0; i < MatchesList.Count; i++) {
                    AdjustIndicesByIndex(replaceCharCount - 1, spriteMatch, MatchesList[i]);
                }

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < replaceCharCount; i++) {
                    sb.Append(SpriteReplaceChar);
                }

                newText = newText.Replace(spriteMatch.StartIndex, spriteMatch.Length, sb.ToString());

                spriteMatch.SpriteInfo = spriteInfo;
                // ReplaceWidth is the space reserved (15 in the example) and ScaledWidth the
                // sprite's own width (10), which the second pass centres inside it.
                spriteMatch.ReplaceWidth = replaceCharCount * replaceCharWidth;
                spriteMatch.ScaledWidth = totalWidth;
                spriteMatch.EndIndex += replaceCharCount - 1;
            }
        }
        /// <summary>
        /// Walks sprites in list order against a fresh layout. A sprite whose placeholders run past
        /// its line end is stashed with all later sprites, ending the walk. On an overflowing line
        /// with several sprites, a newline goes before one sprite picked by GetMarginSpriteMatch,
        /// indices shift by one and the layout is rebuilt.
        /// </summary>
        private void CalculateSpriteMatchPosition(List<BaseMatch> spriteMatches, List<BaseMatch> stashSpriteMatches, float replaceCharWidth, ref string newText) {
            // Overflows smaller than one fifth of a placeholder width are tolerated.
            float bufferValue = replaceCharWidth / 5;

            TextGenerationSettings settings = GetGenerationSettings(rectTransform.rect.size);
            // Alignment is set on the settings here because the overflow checks below depend on
            // where the line sits in the rect.
            settings.textAnchor = alignment;

            CalculateTextGenerator = new TextGenerator();
            CalculateTextGenerator.Populate(newText, settings);
            AdjustVerts(CalculateTextGenerator.verts);

            for (int i = 0; i < spriteMatches.Count; i++) {
                SpriteMatch match = spriteMatches[i] as SpriteMatch;

                int lineIndex = GetLineIndex(CalculateTextGenerator, match.StartIndex);

                int lineStartCharacterIndex;
                int lineEndCharacterIndex;
                if (lineIndex != -1) {
                    lineStartCharacterIndex = CalculateTextGenerator.lines[lineIndex].startCharIdx;
                    lineEndCharacterIndex = GetLineEndCharacterIndex(CalculateTextGenerator, lineIndex, newText.Length);
                }
                else {
                    // Without a line the end index is -1, so the check below stashes the sprite.
                    lineStartCharacterIndex = -1;
                    lineEndCharacterIndex = -1;
                }

                if (match.EndIndex > lineEndCharacterIndex) {
                    StashSpriteMatch(i, spriteMatches, stashSpriteMatches);
                    break;
                }

                // A sprite alone on its line is left where it is.
                List<BaseMatch> matchesInLine = GetMatchesInLine(spriteMatches, CalculateTextGenerator, lineIndex, lineEndCharacterIndex);
                if (matchesInLine.Count == 1) {
                    continue;
                }
                else if (matchesInLine.Count > 1) {
                    bool findAction = false;
                    // A sprite wider than the whole rect is not measured; the next sprite, if
                    // there is one, becomes the one moved.
                    if (match.ReplaceWidth > rectTransform.rect.width) {
                        if (i < spriteMatches.Count - 1) {
                            i++;
                            match = spriteMatches[i] as SpriteMatch;
                            findAction = true;
                        }
                    }
                    else {
                        // leftDistance is positive when the line starts left of the rect and
                        // rightDistance when it ends right of it; distance is how much wider the
                        // line is than the rect. Example: rect -100 to 100, line -100 to 130 gives
                        // 0, 30 and 30.
                        float leftDistance = rectTransform.rect.xMin - CalculateTextGenerator.verts[lineStartCharacterIndex * 4].position.x;
                        float rightDistance = CalculateTextGenerator.verts[1 + lineEndCharacterIndex * 4].position.x - rectTransform.rect.xMax;
                        float distance = CalculateTextGenerator.verts[1 + lineEndCharacterIndex * 4].position.x - CalculateTextGenerator.verts[lineStartCharacterIndex * 4].position.x - rectTransform.rect.width;
                        // Left-aligned text is handled only when it overflows on the right, and
                        // the whole excess must be freed.
                        if (alignment == TextAnchor.UpperLeft || alignment == TextAnchor.MiddleLeft || alignment == TextAnchor.LowerLeft) {
                            if (leftDistance <= 0 && rightDistance > bufferValue) {
                                matchesInLine.MySort((match0, match1) => match1.StartIndex > match0.StartIndex);

                                float margin = distance;
                                match = GetMarginSpriteMatch(matchesInLine, margin, replaceCharWidth) as SpriteMatch;

                                i = spriteMatches.IndexOf(match);

                                findAction = true;
                            }
                        }
                        else if (alignment == TextAnchor.UpperCenter || alignment == TextAnchor.MiddleCenter || alignment == TextAnchor.LowerCenter) {
                            // Centred text overflowing on both sides must free both overflows;
                            // overflowing only on the right, the whole excess.
                            if (leftDistance > bufferValue && rightDistance > bufferValue) {
                                matchesInLine.MySort((match0, match1) => match1.StartIndex > match0.StartIndex);

                                float margin = leftDistance + rightDistance;
                                match = GetMarginSpriteMatch(matchesInLine, margin, replaceCharWidth) as SpriteMatch;

                                i = spriteMatches.IndexOf(match);

                                findAction = true;
                            }
                            else if (leftDistance <= 0 && rightDistance > bufferValue) {
                                matchesInLine.MySort((match0, match1) => match1.StartIndex > match0.StartIndex);

                                float margin = distance;
                                match = GetMarginSpriteMatch(matchesInLine, margin, replaceCharWidth) as SpriteMatch;

                                i = spriteMatches.IndexOf(match);

                                findAction = true;
                            }
                        }
                        else if (alignment == TextAnchor.UpperRight || alignment == TextAnchor.MiddleRight || alignment == TextAnchor.LowerRight) {
                            // Right-aligned text overflowing on the left must free that overflow;
                            // overflowing only on the right, the whole excess.
                            if (leftDistance > bufferValue && rightDistance <= 0) {
                                matchesInLine.MySort((match0, match1) => match1.StartIndex > match0.StartIndex);

                                float margin = leftDistance;
                                match = GetMarginSpriteMatch(matchesInLine, margin, replaceCharWidth) as SpriteMatch;

                                i = spriteMatches.IndexOf(match);

                                findAction = true;
                            }
                            else if (leftDistance <= 0 && rightDistance > bufferValue) {
                                matchesInLine.MySort((match0, match1) => match1.StartIndex > match0.StartIndex);

                                float margin = distance;
                                match = GetMarginSpriteMatch(matchesInLine, margin, replaceCharWidth) as SpriteMatch;

                                i = spriteMatches.IndexOf(match);

                                findAction = true;
                            }
                        }
                    }
                    // The newline is inserted only while the line after still fits, as counted by
                    // GetMaxLineCount; otherwise the sprite stays and the walk continues.
                    if (findAction) {
                        lineIndex++;
                        if (lineIndex < GetMaxLineCount()) {
                            // newText is the ref string, so the inserted newline reaches the text
                            // assigned later.
                            newText = newText.Insert(match.StartIndex, "\n");
                            for (int ii = 0; ii < MatchesList.Count; ii++) {
                                AdjustIndicesByIndex(1, match, MatchesList[ii]);
                            }
                            // AdjustIndicesByIndex skips the reference match, so the moved sprite
                            // is shifted here.
                            match.StartIndex += 1;
                            match.EndIndex += 1;

                            CalculateTextGenerator = new TextGenerator();
                            CalculateTextGenerator.Populate(newText, settings);
                            AdjustVerts(CalculateTextGenerator.verts);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the element at startIndex and everything after it into the stash, in order; i++
        /// and i-- cancel out, so each round takes whatever now sits at startIndex until the list
        /// is that short.
        /// </summary>
        private void StashSpriteMatch(int startIndex, List<BaseMatch> spriteMatches, List<BaseMatch> stashSpriteMatches) {
            for (int i = startIndex; i < spriteMatches.Count; i++, i--) {
                stashSpriteMatches.Add(spriteMatches[i]);
                spriteMatches.Remove(spriteMatches[i]);
            }
        }

        /// <summary>
        /// Matches that start after the line's last character are skipped without a lookup; the
        /// rest are kept when they start on lineIndex.
        /// </summary>
        private List<BaseMatch> GetMatchesInLine(List<BaseMatch> matches, TextGenerator textGenerator, int lineIndex, int endCharacterIndex) {
            List<BaseMatch> matchesInLine = new List<BaseMatch>();
            foreach (var match in matches) {
                if (match.StartIndex > endCharacterIndex) {
                    continue;
                }
                int index = GetLineIndex(textGenerator, match.StartIndex);
                if (index == lineIndex) {
                    matchesInLine.Add(match);
                }
            }
            return matchesInLine;
        }

        /// <summary>
        /// Subtracts each match's placeholder width in list order and returns the first match at
        /// which the running total covers margin. Example: margin 12, glyph width 5 and lengths of
        /// 2 leave 2 after the first and -8 after the second, so the second is returned. Throws if
        /// the whole list cannot cover margin.
        /// </summary>
        private BaseMatch GetMarginSpriteMatch(List<BaseMatch> matches, float margin, float replaceCharWidth) {
            foreach (var match in matches) {
                margin -= replaceCharWidth * match.Length;
                if (margin <= 0) {
                    return match;
                }
            }
            throw new Exception();
        }

        /// <summary>
        /// Hides each escaped-space glyph by giving its four corners zero alpha, so its width stays
        /// in the layout while nothing is drawn.
        /// </summary>
        private void HandleTransferSpaceMatch(VertexHelper toFill, List<UIVertex> vertices) {
            foreach (var match in TransferSpaceMatches) {
                // Stream indices 6k, 6k+1, 6k+2 and 6k+4 are the four distinct corners of
                // character k; start and end are the same character for these matches.
                int actualFirstIndex = match.StartIndex * 6;
                int actualLastIndex = 1 + match.EndIndex * 6;
                int actualThirdIndex = 2 + match.EndIndex * 6;
                int actualFourthIndex = 4 + match.StartIndex * 6;
                var firstVertex = vertices[actualFirstIndex];
                var secondVertex = vertices[actualLastIndex];
                var thirdVertex = vertices[actualThirdIndex];
                var fourthVertex = vertices[actualFourthIndex];

                firstVertex.color = (Color32)new Color(0, 0, 0, 0);
                secondVertex.color = (Color32)new Color(0, 0, 0, 0);
                thirdVertex.color = (Color32)new Color(0, 0, 0, 0);
                fourthVertex.color = (Color32)new Color(0, 0, 0, 0);

                vertices[actualFirstIndex] = firstVertex;
                vertices[actualLastIndex] = secondVertex;
                vertices[actualThirdIndex] = thirdVertex;
                vertices[actualFourthIndex] = fourthVertex;

                // VertexHelper keeps four vertices per character at 4k to 4k+3, and the mesh is
                // drawn from it, so the change must be written there as well.
                toFill.SetUIVertex(firstVertex, match.StartIndex * 4);
                toFill.SetUIVertex(secondVertex, 1 + match.EndIndex * 4);
                toFill.SetUIVertex(thirdVertex, 2 + match.EndIndex * 4);
                toFill.SetUIVertex(fourthVertex, 3 + match.StartIndex * 4);
            }
        }

        /// <summary>
        /// Rebuilds markup from text and the current matches: each escaped-space glyph becomes a
        /// backslash and space again, and every other match gets its open token before StartIndex
        /// and an ID tag plus close token after EndIndex. Sprite tokens wrap whatever text holds at
        /// the sprite's indices.
        /// </summary>
        public string GetUnparsedText() {
            List<BaseMatch> allMatches = new List<BaseMatch>();
            allMatches.AddRange(TransferSpaceMatches);
            allMatches.AddRange(AvailableSpriteMatches);
            allMatches.AddRange(UnderlineMatches);
            allMatches.AddRange(SuperlinkMatches);
            allMatches.MySort((match0, match1) => match1.StartIndex > match0.StartIndex);

            string newText = text;
            foreach (var match in allMatches) {
                if (match is TransferSpaceMatch) {
                    newText = newText.Replace(match.StartIndex, 1, "\\ ");
                }
                else {
                    var openPattern = match.MatchData.OpenPattern;
                    // The tag is IDPattern with the ID in place of \d+ and backslashes dropped, so
                    // \(\d+\) with ID 3 gives (3); it is written for ID 0 as well.
                    var idPattern = IDPattern.Replace(@"\d+", match.ID.ToString());
                    idPattern = idPattern.Replace(@"\", string.Empty);
                    var closePattern = match.MatchData.ClosePattern;
                    // The closing part goes in first so StartIndex still points at the same
                    // character for the opening insert.
                    newText = newText.Insert(match.EndIndex + 1, idPattern + closePattern);
                    newText = newText.Insert(match.StartIndex, openPattern);
                }
            }

            return newText;
        }

        /// <summary>
        /// Corners in RectTransform order: bottom-left, top-left, top-right, bottom-right, in local
        /// space.
        /// </summary>
        private Vector3[] GetLocalCorners() {
            Vector3[] corners = new Vector3[4];
            rectTransform.GetLocalCorners(corners);
            return corners;
        }

        /// <summary>
        /// Same corner order in world space.
        /// </summary>
        private Vector3[] GetWorldCorners() {
            Vector3[] corners = new Vector3[4];
            rectTransform.GetWorldCorners(corners);
            return corners;
        }

        /// <summary>
        /// Lays out the two characters alone and returns the x gap from the first glyph's right
        /// edge to the second's left edge, divided by the canvas scale factor; a negative value
        /// means the quads overlap.
        /// </summary>
        private float GetKerning(char c0, char c1) {
            TextGenerator textGenerator = new TextGenerator(0);
            textGenerator.Populate($"{c0}{c1}", GetGenerationSettings(rectTransform.rect.size));
            float width = textGenerator.verts[4].position.x - textGenerator.verts[1].position.x;
            width /= canvas.scaleFactor;
            return width;
        }

        /// <summary>
        /// Top edge minus bottom edge of the lone glyph's quad, in local units.
        /// </summary>
        private float GetCharacterHeight(char c) {
            TextGenerator textGenerator = new TextGenerator(0);
            textGenerator.Populate(c.ToString(), GetGenerationSettings(rectTransform.rect.size));
            float height = textGenerator.verts[0].position.y - textGenerator.verts[2].position.y;
            height /= canvas.scaleFactor;
            return height;
        }

        /// <summary>
        /// Right edge minus left edge of the lone glyph's quad, in local units.
        /// </summary>
        private float GetCharacterWidth(char c) {
            TextGenerator textGenerator = new TextGenerator(0);
            textGenerator.Populate(c.ToString(), GetGenerationSettings(rectTransform.rect.size));
            float width = textGenerator.verts[1].position.x - textGenerator.verts[0].position.x; ;
            width /= canvas.scaleFactor;
            return width;
        }

        /// <summary>
        /// Lays out lineCount lines of the reference glyph with the current settings and returns
        /// the bottom edge of the glyph on lineIndex. Each line takes eight vertices, four for the
        /// glyph and four for its newline, so lineIndex 1 reads vertex 10, the bottom-right of the
        /// second glyph.
        /// </summary>
        public float GetPenPositionY(int lineIndex, int lineCount) {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < lineCount; i++) {
                sb.Append(CalculateReferenceChar);
                if (i < lineCount - 1) {
                    sb.Append("\n");
                }
            }
            TextGenerator textGenerator = new TextGenerator();
            textGenerator.Populate(sb.ToString(), GetGenerationSettings(rectTransform.rect.size));
            AdjustVerts(textGenerator.verts);
            return textGenerator.verts[2 + lineIndex * 8].position.y;
        }

        /// <summary>
        /// Average of the reference glyph's top-left and bottom-right y on that line, from the same
        /// layout GetPenPositionY uses.
        /// </summary>
        public float GetLineCenterY(int lineIndex, int lineCount) {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < lineCount; i++) {
                sb.Append(CalculateReferenceChar);
                if (i < lineCount - 1) {
                    sb.Append("\n");
                }
            }
            TextGenerator textGenerator = new TextGenerator();
            textGenerator.Populate(sb.ToString(), GetGenerationSettings(rectTransform.rect.size));
            AdjustVerts(textGenerator.verts);
            float height0 = textGenerator.verts[lineIndex * 8].position.y;
            float height1 = textGenerator.verts[2 + lineIndex * 8].position.y;
            return (height0 + height1) / 2;
        }

        public int GetLineIndex(TextGenerator textGenerator, int charIndex) {
            for (int i = 0; i < textGenerator.lines.Count; i++) {
                if (charIndex >= textGenerator.lines.Back(i, false).startCharIdx) {
                    return textGenerator.lines.Count - 1 - i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Counts how many newlines can be added before the preferred height reaches the rect
        /// height.
        /// </summary>
        public int GetMaxLineCount() {
            TextGenerationSettings settings = GetGenerationSettings(rectTransform.rect.size);
            settings.textAnchor = alignment;

            TextGenerator textGenerator = new TextGenerator();

            // Starts from an empty string, so 0 comes back when its preferred height already
            // reaches the rect height; dividing by the scale factor puts that height in local
            // units.
            int maxLineCount = 0;
            StringBuilder sb = new StringBuilder();
            while (textGenerator.GetPreferredHeight(sb.ToString(), settings) / canvas.scaleFactor < rectTransform.rect.height) {
                maxLineCount++;
                sb.Append("\n");
            }

            return maxLineCount;
        }

        /// <summary>
        /// Last character index of a line: the next line's start minus one, or for the last or only
        /// line the generator's character count minus one. When that count exceeds
        /// realCharacterCount by one, the real length is used, so a 10-character text with 11
        /// counted gives 9. Throws for a line past the end.
        /// </summary>
        public int GetLineEndCharacterIndex(TextGenerator textGenerator, int lineIndex, int realCharacterCount) {
            if (lineIndex >= textGenerator.lines.Count) {
                throw new Exception();
            }
            if (textGenerator.lines.Count == 1) {
                if (textGenerator.characterCount - 1 == realCharacterCount) {
                    return realCharacterCount - 1;
                }
                return textGenerator.characterCount - 1;
            }
            if (lineIndex == textGenerator.lines.Count - 1) {
                if (textGenerator.characterCount - 1 == realCharacterCount) {
                    return realCharacterCount - 1;
                }
                return textGenerator.characterCount - 1;
            }
            return textGenerator.lines[lineIndex + 1].startCharIdx - 1;
        }

        /// <summary>
        /// Characters from a line's start to the next line's start, or to the generator's character
        /// count for the last line. Throws for a line past the end.
        /// </summary>
        public int GetLineCharacterCount(TextGenerator textGenerator, int lineIndex) {
            if (lineIndex >= textGenerator.lines.Count) {
                throw new Exception();
            }
            if (textGenerator.lines.Count == 1) {
                return textGenerator.characterCount;
            }
            else {
                if (lineIndex == textGenerator.lines.Count - 1) {
                    return textGenerator.characterCount - textGenerator.lines.Back(0, false).startCharIdx;
                }
                return textGenerator.lines[lineIndex + 1].startCharIdx - textGenerator.lines[lineIndex].startCharIdx;
            }
        }

        /// <summary>
        /// Reference glyph centre plus half the generator's line height.
        /// </summary>
        public float GetLineMaxY(TextGenerator textGenerator, int lineIndex) {
            float centerY = GetLineCenterY(lineIndex, textGenerator.lineCount);
            float height = textGenerator.lines[lineIndex].height;
            return centerY + height / 2;
        }

        /// <summary>
        /// Reference glyph centre minus half the generator's line height.
        /// </summary>
        public float GetLineMinY(TextGenerator textGenerator, int lineIndex) {
            float centerY = GetLineCenterY(lineIndex, textGenerator.lineCount);
            float height = textGenerator.lines[lineIndex].height;
            return centerY - height / 2;
        }

        public float GetLineTopY(TextGenerator textGenerator, int lineIndex) {
            return textGenerator.lines[lineIndex].topY;
        }

        /// <summary>
        /// The line's top minus its height, in the generator's own units.
        /// </summary>
        public float GetLineBottomY(TextGenerator textGenerator, int lineIndex) {
            return textGenerator.lines[lineIndex].topY - textGenerator.lines[lineIndex].height;
        }

        /// <summary>
        /// Returns false only when charIndex0 lies on a line before the last and charIndex1 is at
        /// or after the next line's start; a charIndex1 on an earlier line, or any pair in a
        /// single-line layout, counts as the same line.
        /// </summary>
        public bool IsSameLine(TextGenerator textGenerator, int charIndex0, int charIndex1) {
            if (textGenerator.lines.Count == 1) {
                return true;
            }
            for (int i = 0; i < textGenerator.lines.Count - 1; i++) {
                if (charIndex0 >= textGenerator.lines[i].startCharIdx) {
                    if (charIndex0 < textGenerator.lines[i + 1].startCharIdx) {
                        if (charIndex1 >= textGenerator.lines[i + 1].startCharIdx) {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Converts generator vertices from scaled pixels to local units through 1/pixelsPerUnit
        /// and, when the first vertex needs a nonzero rounding offset from PixelAdjustPoint, adds
        /// that offset to all of them. The last four vertices are left unchanged.
        /// </summary>
        private void AdjustVerts(IList<UIVertex> verts) {
            float unitsPerPixel = 1 / pixelsPerUnit;
            int vertCount = verts.Count - 4;
            Vector2 roundingOffset;
            roundingOffset = PixelAdjustPoint(new Vector2(verts[0].position.x, verts[0].position.y) * unitsPerPixel) - new Vector2(verts[0].position.x, verts[0].position.y) * unitsPerPixel;
            if (roundingOffset != Vector2.zero) {
                for (int i = 0; i < vertCount; ++i) {
                    UIVertex uiv = verts[i];
                    uiv.position *= unitsPerPixel;
                    uiv.position.x += roundingOffset.x;
                    uiv.position.y += roundingOffset.y;
                    verts[i] = uiv;
                }
            }
            else {
                for (int i = 0; i < vertCount; ++i) {
                    UIVertex uiv = verts[i];
                    uiv.position *= unitsPerPixel;
                    verts[i] = uiv;
                }
            }
        }

        /// <summary>
        /// Applies an insertion of indexOffset characters at referenceMatch.StartIndex: matches
        /// starting after it move entirely, and matches starting at or before it but ending after
        /// it only stretch. Example: an underline over 0 to 5 and a sprite at 3 widened by 2 give
        /// an underline over 0 to 7.
        /// </summary>
        private void AdjustIndicesByIndex(int indexOffset, BaseMatch referenceMatch, List<BaseMatch> adjusteeMatches) {
            for (int i = 0; i < adjusteeMatches.Count; i++) {
                var match = adjusteeMatches[i];
                if (referenceMatch == match) {
                    continue;
                }
                if (referenceMatch.StartIndex < match.StartIndex) {
                    match.StartIndex += indexOffset;
                    match.EndIndex += indexOffset;
                }
                else if (referenceMatch.StartIndex < match.EndIndex) {
                    match.EndIndex += indexOffset;
                }
            }
        }

        /// <summary>
        /// Shifts other matches after a tag is stripped by the removed characters lying before
        /// them: both tokens for a match after the tag, the close token for one ending after it,
        /// the open token for one ending inside it, each plus extraOffset. Matches ending at or
        /// before the tag's start, or where it ends, keep their indices.
        /// </summary>
        private void AdjustIndicesByMatch(int extraOffset, BaseMatch referenceMatch, List<BaseMatch> adjusteeMatches) {
            for (int i = 0; i < adjusteeMatches.Count; i++) {
                var match = adjusteeMatches[i];
                if (referenceMatch == match) {
                    continue;
                }
                if (referenceMatch.StartIndex < match.EndIndex) {
                    if (referenceMatch.EndIndex < match.StartIndex) {
                        var offset = -referenceMatch.MatchData.OpenPatternLength - referenceMatch.MatchData.ClosePatternLength + extraOffset;
                        match.StartIndex += offset;
                        match.EndIndex += offset;
                    }
                    else if (referenceMatch.EndIndex < match.EndIndex) {
                        var offset = -referenceMatch.MatchData.ClosePatternLength + extraOffset;
                        match.StartIndex += offset;
                        match.EndIndex += offset;
                    }
                    else if (referenceMatch.EndIndex > match.EndIndex) {
                        var offset = -referenceMatch.MatchData.OpenPatternLength + extraOffset;
                        match.StartIndex += offset;
                        match.EndIndex += offset;
                    }
                }
            }
        }

        /// <summary>
        /// Appends one index pair per covered line without clearing earlier segments: the first
        /// line up to the next line's start minus one, the last line from its start, then each full
        /// middle line. Excluded characters then trim or split segments, and empty segments are
        /// dropped.
        /// </summary>
        public void GetSegments<T>(string newText, TextGenerator textGenerator, T match, List<char> excludeChars) where T : SegmentMatch {
            // A single-line layout yields the whole match as one segment.
            if (textGenerator.lines.Count == 1) {
                match.Segments.Add(new List<int>(){
                    match.StartIndex,
                    match.EndIndex
                });
            }
            else {
                for (int i = 0; i < textGenerator.lines.Count; i++) {
                    int j = textGenerator.lines.Count - 1 - i;
                    if (match.StartIndex >= textGenerator.lines[j].startCharIdx) {
                        if (j == textGenerator.lines.Count - 1) {
                            match.Segments.Add(new List<int>(){
                                match.StartIndex,
                                match.EndIndex
                            });
                            break;
                        }
                        int endIndex = -1;
                        // The ending line is the last line if the match reaches its start,
                        // otherwise the first line from the start line whose successor begins
                        // after the match end.
                        if (match.EndIndex >= textGenerator.lines.Back(0, false).startCharIdx) {
                            endIndex = textGenerator.lines.Count - 1;
                        }
                        else {
                            for (int jj = j; jj < textGenerator.lines.Count; jj++) {
                                if (match.EndIndex < textGenerator.lines[jj + 1].startCharIdx) {
                                    endIndex = jj;
                                    break;
                                }
                            }
                            if (endIndex == -1) {
                                throw new Exception();
                            }
                        }

                        if (endIndex == j) {
                            match.Segments.Add(new List<int>(){
                                match.StartIndex,
                                match.EndIndex
                            });
                            break;
                        }

                        // Example: lines start at 0, 10, 20, 30 and the match covers 5 to 33,
                        // giving segments 5 to 9, 30 to 33, 10 to 19 and 20 to 29 in that order.
                        int lineCount = endIndex - j + 1;
                        match.Segments.Add(new List<int>(){
                            match.StartIndex,
                            textGenerator.lines[j + 1].startCharIdx - 1
                        });
                        match.Segments.Add(new List<int>(){
                            textGenerator.lines[endIndex].startCharIdx,
                            match.EndIndex
                        });
                        for (int v = 0; v < lineCount - 2; v++) {
                            match.Segments.Add(new List<int>(){
                                textGenerator.lines[j + 1 + v].startCharIdx,
                                textGenerator.lines[j + 2 + v].startCharIdx - 1
                            });
                        }

                        break;
                    }
                }
            }

            for (int i = 0; i < match.Segments.Count; i++) {
                var startIndex = match.Segments[i][0];
                var endIndex = match.Segments[i][1];

                for (int ii = startIndex; ii <= endIndex; ii++) {
                    // Example: segment 3 to 8 with an excluded character at 5 is replaced by 6 to
                    // 8 and 3 to 4 at the front. After any change the scan restarts from the first
                    // segment, so the new parts are checked too.
                    if (excludeChars.Contains(newText[ii])) {
                        if (ii == startIndex) {
                            match.Segments[i][0] = startIndex + 1;
                        }
                        else if (ii == endIndex) {
                            match.Segments[i][1] = endIndex - 1;
                        }
                        else {
                            match.Segments.RemoveAt(i);
                            match.Segments.Insert(0, new List<int>(){
                                startIndex,
                                ii - 1
                            });
                            match.Segments.Insert(0, new List<int>(){
                                ii + 1,
                                endIndex
                            });
                        }
                        i = -1;
                        break;
                    }
                }
            }

            // A segment trimmed past itself, such as one made of a single excluded character, ends
            // below its start and is removed here.
            for (int i = 0; i < match.Segments.Count; i++) {
                if (match.Segments[i][1] < match.Segments[i][0]) {
                    match.Segments.RemoveAt(i--);
                }
            }
        }

        /// <summary>
        /// Binary search over font sizes for the largest one whose preferred height fits the rect
        /// height. Each size tried is logged as too small or too large. With bounds 10 and 40 it
        /// starts at 25; if 25 overflows it tries 17, and if 17 fits it tries 21. The search
        /// returns when a size that fits comes up again, when the minimum still overflows, or when
        /// the height matches exactly.
        /// </summary>
        private int GetVerticalBestfitFontSize(string newText) {

            int counter = 0;

            TextGenerationSettings settings = GetGenerationSettings(rectTransform.rect.size);

            // Bounds come from the base resize fields, which ApplyVerticalBestfitSize fills from
            // MinSize and MaxSize; the last entry of each list is the nearest bound on that side.
            List<int> minIndex = new List<int>(){base.resizeTextMinSize};
            List<int> maxIndex = new List<int>(){base.resizeTextMaxSize};
            settings.fontSize = (minIndex[0] + maxIndex[0]) / 2;

            while (true) {
                // The search is stopped with an exception after 300 rounds.
                if (counter++ > 300) {
                    throw new Exception("Crush");
                }

                float preferredHeight = cachedTextGenerator.GetPreferredHeight(newText, settings);

                // Preferred height is in scaled pixels, so it is compared with the rect height
                // times the canvas scale factor.
                if (preferredHeight > this.rectTransform.rect.size.y * canvas.scaleFactor) {
                    if (settings.fontSize == minIndex[0]) {
                        return settings.fontSize;
                    }
                    maxIndex.Add(settings.fontSize);
                    // Halfway between the most recent fitting size and this one, with integer
                    // division rounding down.
                    settings.fontSize = (minIndex[minIndex.Count - 1] + settings.fontSize) / 2;
                }
                else if (preferredHeight < this.rectTransform.rect.size.y * canvas.scaleFactor) {
                    if (minIndex.Contains(settings.fontSize)) {
                        return settings.fontSize;
                    }
                    minIndex.Add(settings.fontSize);
                    // Halfway toward the most recent size that overflowed, or toward the upper
                    // bound if none has.
                    settings.fontSize = (maxIndex[maxIndex.Count - 1] + settings.fontSize) / 2;
                }
                else {
                    return settings.fontSize;
                }
            }
        }

        /// <summary>
        /// Copies the local bounds into the base resize bounds that GetVerticalBestfitFontSize
        /// reads.
        /// </summary>
        public void ApplyVerticalBestfitSize() {
            base.resizeTextMinSize = MinSize;
            base.resizeTextMaxSize = MaxSize;
        }

        public void DisableOriginBestfit() {
            base.resizeTextForBestFit = false;
        }

        /// <summary>
        /// Saves the base best-fit flag, takes over its bounds (the MaxSize setter writes both
        /// back), marks the size for a search on the next pass and turns the base best fit off.
        /// </summary>
        public void EnableVerticalBestfit() {
            UseOriginBestfit = base.resizeTextForBestFit;
            minSize = base.resizeTextMinSize;
            MaxSize = base.resizeTextMaxSize;
            UseVerticalBestfit = true;
            VerticalBestfitDirty = true;
            DisableOriginBestfit();
        }

        /// <summary>
        /// Restores the saved base flag; the font size chosen by the search stays.
        /// </summary>
        public void DisableVerticalBestfit() {
            base.resizeTextForBestFit = UseOriginBestfit;

            UseVerticalBestfit = false;
        }

        /// <summary>
        /// Sprite widening and line breaking run only when something was parsed; the result tells
        /// the caller whether the processed text must be assigned for a second pass.
        /// </summary>
        private bool ParseAndFillMatches(ref string newText) {
            bool parseFlag = ParseMatches(ref newText);
            if (parseFlag) {
                FillSpriteMatches(AvailableSpriteMatches, TruncateSpriteMatches, ref newText);
            }
            return parseFlag;
        }

        /// <summary>
        /// Takes the current text as the markup source and forces a rebuild, in which parsing now
        /// runs outside play mode too.
        /// </summary>
        public void EnableDebugMode() {
            Debug = true;
            Content = text;
            SetVerticesDirty();
            SetLayoutDirty();
        }

        /// <summary>
        /// Puts the markup back into text and drops all matches, link handlers and ImageManager
        /// render tasks.
        /// </summary>
        public void DisableDebugMode() {
            Debug = false;
            text = Content;
            ClearMatches();
            ImageManager.ClearRenderTask();
        }

        public void OnPointerClick(PointerEventData eventData) {
            Vector3 worldPosition;
            // Projects the screen point onto the rect's plane using the press camera, giving a
            // world point comparable with the stored link rectangles.
            RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out worldPosition);
            OnPointerClick(worldPosition);
        }

        /// <summary>
        /// Rebuilds an id-to-rectangles map on each click and tests the point against each
        /// rectangle's bounds. The point has to be in the same space as the stored corners. Links
        /// that share an id pool their rectangles under it.
        /// </summary>
        public void OnPointerClick(Vector3 worldPosition) {
            SuperlinkPositionsDictionary = new Dictionary<int, List<List<Vector3>>>();
            foreach (var match in SuperlinkMatches) {
                var superlinkMatch = match as SuperlinkMatch;
                if (!SuperlinkPositionsDictionary.ContainsKey(superlinkMatch.ID)) {
                    SuperlinkPositionsDictionary.Add(superlinkMatch.ID, new List<List<Vector3>>());
                }
                SuperlinkPositionsDictionary[superlinkMatch.ID].AddRange(superlinkMatch.RectanglePositionsList);
            }

            var pos = worldPosition;

            foreach (var idValue in SuperlinkPositionsDictionary) {
                foreach (var positions in idValue.Value) {
                    // Each rectangle is tested by the axis-aligned box around its world corners,
                    // so a rotated rect is tested by that box. Every rectangle hit calls its
                    // handler, so a point inside two rectangles of one ID calls it twice.
                    float vectorXMin = positions.MyMin(vector => vector.x).x;
                    float vectorXMax = positions.MyMax(vector => vector.x).x;
                    float vectorYMin = positions.MyMin(vector => vector.y).y;
                    float vectorYMax = positions.MyMax(vector => vector.y).y;

                    if (vectorXMin <= pos.x && pos.x <= vectorXMax && vectorYMin <= pos.y && pos.y <= vectorYMax) {
                        // A hit whose ID has no registered handler only logs a warning.
                        if (SuperlinkCallbackDictionary.ContainsKey(idValue.Key)) {
                            SuperlinkCallbackDictionary[idValue.Key].Invoke(idValue.Key);
                        }
                        else {
                            UnityEngine.Debug.LogWarning($"没有找到事件 id : {idValue.Key}");
                        }
                    }
                }
            }
        }
    }
}
