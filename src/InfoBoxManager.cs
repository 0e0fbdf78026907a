/*
 * Keeps two message boxes, one for the garden and one for the plaza room. Each holds a capped list
 * of pooled text items that fade out when their lifetime ends. FirstInit builds both boxes from
 * canvas grids, and Update ticks them every frame. Display adds a message and keeps the box shown
 * until its display time runs out.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class InfoBoxManager : Regist
{
    /// <summary>
    /// One message list bound to a grid; CanvasGroup and VerticalLayoutGroup may be absent, and
    /// every use of them is guarded.
    /// </summary>
    public class InfoBox
    {
        public class InfoText
        {
            public Text Text;
            /// <summary>
            /// Seconds left before the text fades; Mathf.Infinity means it never expires.
            /// </summary>
            public float LiveTimer;
        }

        public List<InfoText> TextList = new List<InfoText>();

        public int MaxTextCount;

        /// <summary>
        /// True while the box is shown, so the fade-back runs once per Display.
        /// </summary>
        public bool Lock;

        public bool ReverseDirection;

        public float DisplayTime;

        public float DisplayTimer;

        public string InfoItemName;

        public ObjType ObjType;

        public Transform Grid;

        public CanvasGroup CanvasGroup;

        public VerticalLayoutGroup VerticalLayoutGroup;


        public InfoBox(int maxTextCount, float displayTime, string infoItemName, bool reverseDirection, ObjType objType, Transform grid)
        {
            Grid = grid;
            ReverseDirection = reverseDirection;
            ObjType = objType;
            DisplayTime = displayTime;
            MaxTextCount = maxTextCount;
            InfoItemName = infoItemName;
            CanvasGroup = Grid.GetComponent<CanvasGroup>();
            VerticalLayoutGroup = Grid.GetComponent<VerticalLayoutGroup>();
        }

        /// <summary>
        /// When DisplayTimer reaches zero, the box fades back only once because Lock is cleared.
        /// Expired texts are faded and removed, and i-- keeps the next item from being skipped
        /// after RemoveAt.
        /// </summary>
        public void Update()
        {
            DisplayTimer -= Time.deltaTime;
            if (DisplayTimer <= 0)
            {
                if (Lock)
                {
                    Lock = false;
                    if (CanvasGroup != null)
                        CanvasGroup.TweenBacCG();
                }
            }

            for (int i = 0; i < TextList.Count; i++)
            {
                var text = TextList[i];

                if (text.LiveTimer == Mathf.Infinity)
                    continue;

                text.LiveTimer -= Time.deltaTime;
                if (text.LiveTimer < 0)
                {
                    text.Text.TweenBacGra();
                    TextList.RemoveAt(i--);
                }
            }
        }

        /// <summary>
        /// At the cap, the oldest text goes back to the pool first. Example: the garden box holds
        /// 4, so a fifth message removes the first one. The layout rebuild is delayed so it runs
        /// after the new item is parented.
        /// </summary>
        public void Display(string str, float time, Color color, Sprite atlas)
        {
            if (CanvasGroup != null)
                CanvasGroup.TweenForCG();

            if (TextList.Count == MaxTextCount)
            {
                ResourceManager.Save(TextList[0].Text);
                TextList.RemoveAt(0);
            }

            TextPlus Text = ResourceManager.GetInfoItem(InfoItemName, Grid, ObjType);
            Text.ImagePlus.sprite = atlas;
            Text.SetParent(Grid);
            if (ReverseDirection)
                Text.rectTransform.SetAsLastSibling();
            else
                Text.rectTransform.SetAsFirstSibling();

            if (VerticalLayoutGroup != null)
            {
                Auxiliary.Instance.DelayCall(
               () =>
               {
                   LayoutRebuilder.MarkLayoutForRebuild(VerticalLayoutGroup.GetComponent<RectTransform>());
               }, 1);
            }

            InfoText infoText = new InfoText();

            Text.text = str;
            Text.SetAlpha(1);
            Text.color = color;
            infoText.LiveTimer = DisplayTime;
            infoText.Text = Text;
            TextList.Add(infoText);

            // time sets how long the box stays shown, which is separate from each text's
            // DisplayTime lifetime.
            Lock = true;
            DisplayTimer = time;
        }
    }

    #region Field



    public static float GardenInfoBoxDisplayTime = 45;

    /// <summary>
    /// Plaza texts never expire; they leave only when 300 newer ones push them out.
    /// </summary>
    public static float PlazaRoomInfoBoxDisplayTime = Mathf.Infinity;


    public static InfoBox GardenInfoBox;

    public static InfoBox PlazaRoomInfoBox;


    const int MaxGardenInfoItemCount = 4, MaxPlazaRoomItemCount = 300;
    #endregion



    #region Method



    /// <summary>
    /// Both boxes put each new text last among its siblings.
    /// </summary>
    public override void FirstInit()
    {
        GardenInfoBox = new InfoBox(
            MaxGardenInfoItemCount,
            GardenInfoBoxDisplayTime,
            ResourceLabel.GardenInfoItem,
            true,
            ObjType.GardenInfoItem,
            ResourceManager.Get(CanvasLabel.C_Info, true));

        PlazaRoomInfoBox = new InfoBox(
            MaxPlazaRoomItemCount,
            PlazaRoomInfoBoxDisplayTime,
            ResourceLabel.PlazaInfoItem,
            true,
            ObjType.PlazaroomInfoItem,
            ResourceManager.Get(CanvasLabel.X_Info, true));
    }

    public void Update()
    {
        GardenInfoBox.Update();
        PlazaRoomInfoBox.Update();
    }
    #endregion
}
