/*
 * Drives the garden screen's horizontal paging: dragging moves the slot page and, at smaller
 * fractions of the same step, the player and three background layers, giving a parallax effect.
 * InitAtOnce plays the intro tweens and hooks the page mover, RegistReference caches the layers
 * and their two end positions, and FirstInit snaps everything to page 0. A drag past 300 pixels
 * calls NextPage or PrevPage, while ending or reversing a drag calls Return; all three tween every
 * layer to the spot matching CurrentPage. Two static flags keep new drag input out while a snap or
 * page move is running.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class Garden : Regist, IDragHandler, IPointerClickHandler, IEndDragHandler, IBeginDragHandler
{
    public static int CurrentPage;

    public static Garden Instance;

    public static Direction Direction;

    public static Transform Player;
    public static Transform GardenBK2;
    public static Transform GardenBK3;
    public static Transform GardenBK4;
    public static Transform GardenPage;

    /// <summary>
    /// One less than the slot page count; pages run from 0 to TotalPage - 1, so four slot pages
    /// give TotalPage 3 and pages 0 to 2.
    /// </summary>
    public static int TotalPage
    {
        get { return GardenManager.SlotPageList.Count - 1; }
    }

    public override bool InitAtOnce()
    {
        // A true result from the base means setup already ran, so the tweens are not created
        // twice.
        if (base.InitAtOnce())
            return true;
        Instance = this;

        ExtensionAnim.CreateTweenSr(ResourceManager.Get(GardenLabel.BirdPivot, true), 0f, 1f, 2f, false, curve: Curve.EaseOutQuad);
        ExtensionAnim.CreateTweenSr(ResourceManager.Get(GardenLabel.GardenLeftTree, true), 0f, 1f, 2f, false, curve: Curve.EaseOutQuad);
        //右侧树木
        ExtensionAnim.CreateTweenSr(ResourceManager.Get(GardenLabel.GardenRightTree, true), 0f, 1f, 2f, false, curve: Curve.EaseOutQuad);

        ExtensionAnim.CreateTweenSr(ResourceManager.Get(GardenLabel.GardenRainbow, true), 0f, 1f, 2f, false, curve: Curve.EaseOutQuad);
        //云朵飘动效果
        var Cloud = ResourceManager.Get(GardenLabel.GardenCloud1, true);
        // Each cloud drifts to x = -14 and repeats, over 85, 127.5 and 170 seconds, so the three
        // move at different speeds.
        var tween = ExtensionAnim.CreateTweenVec2D(Cloud, new Vector3(-14, Cloud.localPosition.y, Cloud.localPosition.z), 85f);
        tween.Repeat = true;
        tween.StartForward();

        Cloud = ResourceManager.Get(GardenLabel.GardenCloud2, true);
        tween = ExtensionAnim.CreateTweenVec2D(Cloud, new Vector3(-14, Cloud.localPosition.y, Cloud.localPosition.z), 127.5f);
        tween.Repeat = true;
        tween.StartForward();

        Cloud = ResourceManager.Get(GardenLabel.GardenCloud3, true);
        tween = ExtensionAnim.CreateTweenVec2D(Cloud, new Vector3(-14, Cloud.localPosition.y, Cloud.localPosition.z), 170f);
        tween.Repeat = true;
        tween.StartForward();

        //舞台对象初始化渐变效果
        ExtensionAnim.CreateTweenSr(transform, 0f, 1f, 0.25f, false, curve: Curve.EaseOutQuad);

        ExtensionAnim.CreateTweenVec2D(ResourceManager.Get(GardenLabel.Minigame, true), ResourceManager.Get(GardenLabel.MinigameLeftPos, true).position, 0.5f, curve: Curve.EaseOutQuad);

        GardenPage = ResourceManager.Get(GardenLabel.SlotPage, true);
        var move = ExtensionAnim.CreateMove2D(GardenPage);
        // MoveFlag2 stays false while the page's move tween runs forward, so OnDrag and OnEndDrag
        // ignore input until it finishes.
        move.OnForwardStart += delegate { MoveFlag2 = false; };

        move.OnForwardFinish += delegate { MoveFlag2 = true; };

        return false;
    }

    public override void RegistReference()
    {
        GardenBK2 = ResourceManager.Get(GardenLabel.GardenBK2, true);
        GardenBK3 = ResourceManager.Get(GardenLabel.GardenBK3, true);
        GardenBK4 = ResourceManager.Get(GardenLabel.GardenBK4, true);

        // Index 0 of each position list is the right end and index 1 the left end; page 0 sits at
        // index 0.
        GardenBK2Pos.Add(ResourceManager.Get(GardenLabel.BK2RightPos, true).position);
        GardenBK2Pos.Add(ResourceManager.Get(GardenLabel.BK2LeftPos, true).position);

        GardenBK3Pos.Add(ResourceManager.Get(GardenLabel.BK3RightPos, true).position);
        GardenBK3Pos.Add(ResourceManager.Get(GardenLabel.BK3LeftPos, true).position);

        GardenBK4Pos.Add(ResourceManager.Get(GardenLabel.BK4RightPos, true).position);
        GardenBK4Pos.Add(ResourceManager.Get(GardenLabel.BK4LeftPos, true).position);

        // During the new-player tutorial the player is not cached here; TutorialToRegular does it
        // once the tutorial ends.
        if (TutorialManager.NewplayerTutorial) return;

        Player = ResourceManager.Get(PlayerLabel.Player, true);

        PlayerPos.Add(PlayerManager.Player.ChildDic[PlayerLabel.RightPos].position);
        PlayerPos.Add(PlayerManager.Player.ChildDic[PlayerLabel.LeftPos].position);
    }

    public override void FirstInit()
    {
        ResetPage();
    }

    public override void TutorialToRegular()
    {
        Player = ResourceManager.Get(PlayerLabel.Player, true);

        PlayerPos.Add(PlayerManager.Player.ChildDic[PlayerLabel.RightPos].position);
        PlayerPos.Add(PlayerManager.Player.ChildDic[PlayerLabel.LeftPos].position);
    }

    /// <summary>
    /// MoveFlag1 turns false when a snap starts and back to true only in OnEndDrag, so the rest of
    /// that drag is ignored.
    /// </summary>
    public static bool MoveFlag1 = true;
    public static bool MoveFlag2 = true;
    public static float SlideSpeed = 0.1f;

    /// <summary>
    /// Fractions of the page's drag step applied to each layer; BK2 moves a quarter as far as the
    /// page.
    /// </summary>
    public static float BK2MoveRatio = 0.25f;
    public static float BK3MoveRatio = 0.5f;
    public static float BK4MoveRatio = 0.75f;
    public static float PlayerMoveRatio = 0.75f;
    public static List<Vector3> PagePos = new List<Vector3>();
    public static List<Vector3> PlayerPos = new List<Vector3>();

    public static List<Vector3> GardenBK2Pos = new List<Vector3>();
    public static List<Vector3> GardenBK3Pos = new List<Vector3>();
    public static List<Vector3> GardenBK4Pos = new List<Vector3>();

    /// <summary>
    /// Example: delta.x of -30 becomes -3, is clamped to -2 and, with TotalPage 3, is scaled by 0.1
    /// / 2 to -0.1; the page moves -0.1, the player -0.075 and BK2 -0.025.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (!MoveFlag1 || !MoveFlag2)
            return;

        // The first movement of a drag fixes its direction; zero movement counts as Left.
        if (Direction == Direction.Null)
        {
            if (eventData.delta.x > 0) Direction = Direction.Right;
            else Direction = Direction.Left;
        }

        if (Direction == Direction.Left)
        {
            // Moving back against the fixed direction snaps to the current page at once.
            if (eventData.delta.x > 0)
            {
                Return();
                return;
            }
            // Screen-space distance from where the press began, used for the 300-pixel page-turn
            // threshold.
            var totalDelta = eventData.position.x - eventData.pressPosition.x;
            // There is a further page to the left, so all layers follow the finger.
            if (CurrentPage < TotalPage - 1)
            {
                var delta = Mathf.Clamp(eventData.delta.x / 10f, -2, 2);
                if (TotalPage == 1)
                    delta *= SlideSpeed;
                else
                    delta *= SlideSpeed / (TotalPage - 1);
                Player.Translate(Player.right * delta * PlayerMoveRatio, Space.World);
                GardenBK2.Translate(GardenBK2.right * delta * BK2MoveRatio, Space.World);
                GardenBK3.Translate(GardenBK3.right * delta * BK3MoveRatio, Space.World);
                GardenBK4.Translate(GardenBK4.right * delta * BK4MoveRatio, Space.World);
                GardenPage.Translate(GardenPage.right * delta, Space.World);

                if (totalDelta < -300) NextPage();
            }
            else
            {
                // On the last page only the page moves, as a rubber band: speed falls linearly
                // from SlideSpeed to 0 as the page moves 0.7 units from its rest spot, so at 0.35
                // units it is 0.05, and Lerp's clamp stops it beyond 0.7.
                var middle = Mathf.Abs(GardenPage.position.x - PagePos[CurrentPage].x) / 0.7f;
                var currentSpeed = Mathf.Lerp(SlideSpeed, 0, middle);
                var delta = Mathf.Clamp(eventData.delta.x / 10f, -2, 2) * currentSpeed;

                GardenPage.Translate(GardenPage.right * delta, Space.World);
            }
        }
        else if (Direction == Direction.Right)
        {
            if (eventData.delta.x < 0)
            {
                Return();
                return;
            }

            var totalDelta = eventData.position.x - eventData.pressPosition.x;
            // Mirrors the Left case: layers follow only when a page exists to the right, otherwise
            // page 0 gets the rubber-band pull.
            if (CurrentPage > 0)
            {
                var delta = Mathf.Clamp(eventData.delta.x / 10f, -2, 2);
                if (TotalPage == 1)
                    delta *= SlideSpeed;
                else
                    delta *= SlideSpeed / (TotalPage - 1);

                Player.Translate(Player.right * delta * PlayerMoveRatio, Space.World);
                GardenBK2.Translate(GardenBK2.right * delta * BK2MoveRatio, Space.World);
                GardenBK3.Translate(GardenBK3.right * delta * BK3MoveRatio, Space.World);
                GardenBK4.Translate(GardenBK4.right * delta * BK4MoveRatio, Space.World);
                GardenPage.Translate(GardenPage.right * delta, Space.World);

                if (totalDelta > 300) PrevPage();
            }
            else
            {
                var middle = Mathf.Abs(GardenPage.position.x - PagePos[0].x) / 0.7f;
                var currentSpeed = Mathf.Lerp(SlideSpeed, 0, middle);
                var delta = Mathf.Clamp(eventData.delta.x / 10f, -2, 2) * currentSpeed;
                GardenPage.Translate(GardenPage.right * delta, Space.World);
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Snaps back only if no snap or page move has already started during this drag.
        if (MoveFlag1 && MoveFlag2) Return();
        MoveFlag1 = true;
        Direction = Direction.Null;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        Direction = Direction.Null;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Ignores clicks where the pointer was released off the object it pressed.
        if (!eventData.hovered.Contains(eventData.rawPointerPress)) return;

        if (eventData.rawPointerPress.transform.name.Contains(SlotLabel.Slot))
        {
            // Slots do nothing while visiting.
            if (VisitManager.InVisit) return;

            var slot = eventData.rawPointerPress.GetComponentInParent<Slot>();
            // A slot whose Lock is false shows the unlock toast; otherwise the flower canvas is
            // tweened in.
            if (!slot.Lock)
                Toast.Show(1.5f, Language.GetStr(LanguageLabel.Common__UnlockSlot));
            else
                ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.G_Flower, true));
        }
    }

    /// <summary>
    /// Tweens every layer back to the spot for CurrentPage over 0.5 seconds and blocks further drag
    /// input until the drag ends.
    /// </summary>
    public static void Return()
    {
        MoveFlag1 = false;
        // Fraction from 0 at page 0 to 1 at the last page; page 1 with TotalPage 3 gives 0.5. With
        // TotalPage 1 it is 0.
        float nextPlayer;
        if (TotalPage == 1)
            nextPlayer = 0;
        else
            nextPlayer = CurrentPage / ((float)TotalPage - 1);

        var playerPos = Vector3.Lerp(PlayerPos[0], PlayerPos[1], nextPlayer);
        var bk2Pos = Vector3.Lerp(GardenBK2Pos[0], GardenBK2Pos[1], nextPlayer);
        var bk3Pos = Vector3.Lerp(GardenBK3Pos[0], GardenBK3Pos[1], nextPlayer);
        var bk4Pos = Vector3.Lerp(GardenBK4Pos[0], GardenBK4Pos[1], nextPlayer);

        ExtensionAnim.Move2D(Player, playerPos, 0.5f, curve: Curve.EaseOutQuad);
        ExtensionAnim.Move2D(GardenBK2, bk2Pos, 0.5f, curve: Curve.EaseOutQuad);
        ExtensionAnim.Move2D(GardenBK3, bk3Pos, 0.5f, curve: Curve.EaseOutQuad);
        ExtensionAnim.Move2D(GardenBK4, bk4Pos, 0.5f, curve: Curve.EaseOutQuad);
        ExtensionAnim.Move2D(GardenPage, PagePos[CurrentPage], 0.5f, curve: Curve.EaseOutQuad);

    }

    /// <summary>
    /// Called only when CurrentPage is above 0, so the new page stays in range before the layers
    /// tween to it.
    /// </summary>
    public static void PrevPage()
    {
        CurrentPage--;
        MoveFlag1 = false;
        var player = CurrentPage / ((float)TotalPage - 1);

        var playerPos = Vector3.Lerp(PlayerPos[0], PlayerPos[1], player);
        var bk2Pos = Vector3.Lerp(GardenBK2Pos[0], GardenBK2Pos[1], player);
        var bk3Pos = Vector3.Lerp(GardenBK3Pos[0], GardenBK3Pos[1], player);
        var bk4Pos = Vector3.Lerp(GardenBK4Pos[0], GardenBK4Pos[1], player);

        ExtensionAnim.Move2D(Player, playerPos, 0.5f, curve: Curve.EaseOutQuad);
        ExtensionAnim.Move2D(GardenBK2, bk2Pos, 0.5f, curve: Curve.EaseOutQuad);
        ExtensionAnim.Move2D(GardenBK3, bk3Pos, 0.5f, curve: Curve.EaseOutQuad);
        ExtensionAnim.Move2D(GardenBK4, bk4Pos, 0.5f, curve: Curve.EaseOutQuad);
        ExtensionAnim.Move2D(GardenPage, PagePos[CurrentPage], 0.5f, curve: Curve.EaseOutQuad);

    }

    /// <summary>
    /// Called only when CurrentPage is below TotalPage - 1, so the new index and the lerp fraction
    /// stay within range.
    /// </summary>
    public static void NextPage()
    {
        CurrentPage++;
        MoveFlag1 = false;
        var player = CurrentPage / ((float)TotalPage - 1);

        var playerPos = Vector3.Lerp(PlayerPos[0], PlayerPos[1], player);
        var bk2Pos = Vector3.Lerp(GardenBK2Pos[0], GardenBK2Pos[1], player);
        var bk3Pos = Vector3.Lerp(GardenBK3Pos[0], GardenBK3Pos[1], player);
        var bk4Pos = Vector3.Lerp(GardenBK4Pos[0], GardenBK4Pos[1], player);

        ExtensionAnim.Move2D(Player, playerPos, 0.5f, curve: Curve.EaseOutQuad);
        ExtensionAnim.Move2D(GardenBK2, bk2Pos, 0.5f, curve: Curve.EaseOutQuad);
        ExtensionAnim.Move2D(GardenBK3, bk3Pos, 0.5f, curve: Curve.EaseOutQuad);
        ExtensionAnim.Move2D(GardenBK4, bk4Pos, 0.5f, curve: Curve.EaseOutQuad);
        ExtensionAnim.Move2D(GardenPage, PagePos[CurrentPage], 0.5f, curve: Curve.EaseOutQuad);
    }

    /// <summary>
    /// Sets positions directly, without tweens, to the page-0 spots; the player's position is not
    /// set here.
    /// </summary>
    public static void ResetPage()
    {

        CurrentPage = 0;
        GardenBK2.position = GardenBK2Pos[0];
        GardenBK3.position = GardenBK3Pos[0];
        GardenBK4.position = GardenBK4Pos[0];
        GardenPage.position = PagePos[0];


    }
}
