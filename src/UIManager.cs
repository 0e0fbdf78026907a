#region

using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

#endregion

/// <summary>
///     UIManager.
/// </summary>
public partial class UIManager : Regist
{
    #region Public methods regist

    /// <summary>
    /// Does all the wiring once, top to bottom. Handlers registered here call GetTweenCG,
    /// GetTweenOutline, GetTweenScale and similar lookups when they fire, and those lookups depend
    /// on the matching Create call earlier in this method. Running the method twice would attach
    /// every += handler a second time, because C# delegate += combines rather than replaces.
    /// </summary>
    public override void FirstInit()
    {
        // Assigned before any registration so that code invoked while FirstInit is still running,
        // such as OnLanguageChange and SetEnterMinigameGameLabel near the end, can already reach
        // this instance through Instance.
        Instance = this;

        /* Production */

        #region A

        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Canvas), 1, 0, 0.25f, true);

        // Ba_Icon and Bb_IconB share one sprite from Lib, so changing BigGoldSprite changes both.
        ResourceManager.SetSprite(CanvasLabel.Ba_Icon, Lib.BigGoldSprite);
        ResourceManager.SetSprite(CanvasLabel.Bb_IconB, Lib.BigGoldSprite);

        // Each LanguageManager.Add pairs a Text component with a MulLanStr built from a
        // LanguageLabel. The same pairing is repeated for every localized label in this method, so
        // adding a new label means adding one more call of this form.
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Ba_Lab), new MulLanStr(LanguageLabel.UI__Ba_Lab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Ba_ConfirmLab),
            new MulLanStr(LanguageLabel.UI__Ba_ConfirmLab));

        #endregion

        #region B

        // Keeps the returned tween in sign so its start and finish handlers can be attached. Its
        // extra arguments and Curve.EaseOutQuad set it apart from the plain 0, 1, 0.5f tweens
        // around it.
        var sign = ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.B_SignIn), 0, 1, 0.5f, false, true,
            Curve.EaseOutQuad);

        // When B_SignIn starts forward, C_Group0 is run backward, so the sign-in panel and
        // C_Group0 are not shown at the same time.
        sign.OnForwardStart += () => { ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.C_Group0)); };
        // The reverse of the forward-start handler: when B_SignIn finishes backward, C_Group0 runs
        // forward again and the C_Group tween is put back in its origin state.
        sign.OnBackwardFinish += () =>
        {
            ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.C_Group0));
            // Setting InOrigin on the C_Group tween recurs in several close paths below
            // (D_MiniGame, G_Flower, the setup at the end), so each way back to the main screen
            // leaves C_Group in the same state.
            ExtensionAnim.GetTweenCG(ResourceManager.Get(CanvasLabel.C_Group)).InOrigin = true;
        };

        // B_SignIn0, Ba_Notice and Ba_Notice0 only get tweens here. Other code drives them through
        // TweenForCG/TweenBacCG, for example Ba_Confirm runs Ba_Notice backward.
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.B_SignIn0), 0, 1, 0.5f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Ba_Notice), 0, 1, 0.5f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Ba_Notice0), 0, 1, 0.5f);

        // Confirming the notice follows a fixed order: play the clip, close Ba_Notice, clear
        // OfflineFlag, then ask SignManager for the next panel.
        ResourceManager.AddButtonEvent(CanvasLabel.Ba_Confirm, () =>
        {
            AudioManager.PlayClip(AudioLabel.GetCurrent);
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Ba_Notice));
            // Cleared before ShowPanels is called, so anything ShowPanels reads from
            // Manager.OfflineFlag already sees false.
            Manager.OfflineFlag = false;
            // ShowPanels returns a bool. When it returns false, B_SignIn is run backward here.
            // When it returns true, the whole B_SignIn panel stays up.
            if (!SignManager.ShowPanels())
            {
                ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.B_SignIn));
            }
        });

        // The claim itself is left entirely to SignManager.GetSignAward. The visible state of the
        // Bb controls is reset only by the Bb_SignIn forward-start handler below.
        ResourceManager.AddButtonEvent(CanvasLabel.Bb_Get, () => { SignManager.GetSignAward(); });

        #region Bb

        // bb's forward-start handler resets the claim view each time Bb_SignIn opens: Bb_Get is
        // visible and the two icons, Bb_Rotate and Bb_Confirm are hidden. Whatever a previous
        // claim left showing is cleared before the panel appears.
        var bb = ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Bb_SignIn), 0, 1, 0.5f);
        bb.OnForwardStart += () =>
        {
            ResourceManager.SetActive(CanvasLabel.Bb_Get, true);
            ResourceManager.SetActive(CanvasLabel.Bb_IconB, false);
            ResourceManager.SetActive(CanvasLabel.Bb_IconA, false);
            ResourceManager.SetActive(CanvasLabel.Bb_Rotate, false);
            ResourceManager.SetActive(CanvasLabel.Bb_Confirm, false);
        };

        // Closes both B_SignIn and Bb_SignIn and then calls ShowPanels without looking at its
        // result. Ba_Confirm, by contrast, closes B_SignIn only when ShowPanels returns false.
        ResourceManager.AddButtonEvent(CanvasLabel.Bb_Confirm, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.B_SignIn));
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Bb_SignIn));

            SignManager.ShowPanels();
        });

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Bb_Title),
            new MulLanStr(LanguageLabel.UI__Bb_Title));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Bb_GetLab),
            new MulLanStr(LanguageLabel.UI__Bb_GetLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Bb_ConfirmLab),
            new MulLanStr(LanguageLabel.UI__Bb_ConfirmLab));

        #endregion

        #region Bc

        // Bc_Lab, Bc_Lottery and Bc_Confirm get CG tweens with the shorter 0.25f value used by
        // most panels. The lottery code drives them elsewhere.
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Bc_Lab), 0, 1, 0.25f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Bc_Lottery), 0, 1, 0.25f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Bc_Confirm), 0, 1, 0.25f);

        // Each of the three lottery items gets an Euler tween toward (0, 180, 0), a half turn
        // about the Y axis, with the same 0.25f value.
        ExtensionAnim.CreateTweenEuler(ResourceManager.Get(CanvasLabel.Bc_LotteryItem1),
            new Vector3(0, 180, 0), 0.25f);
        ExtensionAnim.CreateTweenEuler(ResourceManager.Get(CanvasLabel.Bc_LotteryItem2),
            new Vector3(0, 180, 0), 0.25f);
        ExtensionAnim.CreateTweenEuler(ResourceManager.Get(CanvasLabel.Bc_LotteryItem3),
            new Vector3(0, 180, 0), 0.25f);

        // The color works out to roughly (0.949, 1, 0.557) with alpha 0.7058824, which is 180/255.
        // With PingPong set, StartForward begins a back-and-forth that runs from startup, with no
        // stop call here. The flicker variable is reused for the three background elements, which
        // is safe because no closure captures it.
        var flicker = ExtensionAnim.CreateTweenGra(ResourceManager.Get(CanvasLabel.Bc_LotteryBK12),
            new Color(242 / 255.0f, 1, 142 / 255.0f, 0.7058824f), 1f, true);
        flicker.PingPong = true;
        flicker.StartForward();

        flicker = ExtensionAnim.CreateTweenGra(ResourceManager.Get(CanvasLabel.Bc_LotteryBK22),
            new Color(242 / 255.0f, 1, 142 / 255.0f, 0.7058824f), 1f, true);
        flicker.PingPong = true;
        flicker.StartForward();

        flicker = ExtensionAnim.CreateTweenGra(ResourceManager.Get(CanvasLabel.Bc_LotteryBK32),
            new Color(242 / 255.0f, 1, 142 / 255.0f, 0.7058824f), 1f, true);
        flicker.PingPong = true;
        flicker.StartForward();

        // SetButtonEvent is given the Lottery.EndAnimation method group directly, not a lambda, so
        // no click sound is played from here.
        ResourceManager.SetButtonEvent(CanvasLabel.Bc_Confirm, Lottery.EndAnimation);

        // Collecting mail rewards saves every Bd_Grid child, closes Bd_Mail0 if nothing is left in
        // either reward list, and then falls back to closing B_SignIn when SignManager has no
        // further panel.
        ResourceManager.AddButtonEvent(CanvasLabel.Bd_Get, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            // count is read once, before any Save, and each pass takes child 0. The loop therefore
            // runs exactly the starting number of passes. It reaches every original child only if
            // each Save moves that child out of Bd_Grid. Example: with 3 children and Save
            // removing them, passes take the first, then the new first, then the last.
            for (int i = 0, count = ResourceManager.Get(CanvasLabel.Bd_Grid).childCount; i < count; i++)
            {
                ResourceManager.Save(ResourceManager.Get(CanvasLabel.Bd_Grid).GetChild(0));
            }

            // Both MailRewardList and BroadcastMailRewardList must be empty before Bd_Mail0 is
            // closed. If either still holds an entry, the mail panel stays open.
            if (HttpManager.MailRewardList.Count == 0 && HttpManager.BroadcastMailRewardList.Count == 0)
            {
                ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Bd_Mail0));
            }
            // The same fallback as Ba_Confirm: a false result from ShowPanels means no further
            // sign-in panel is shown, so B_SignIn is run backward.
            if (!SignManager.ShowPanels())
            {
                ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.B_SignIn));
            }
        });

        // bd is kept so that its backward-finish handler can be attached on the next statement.
        var bd = ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Bd_Mail0), 0
            , 1
            , 0.25f);
        // Uses plain assignment, not +=, so this replaces any handler already stored in
        // OnBackwardFinish for this tween instead of adding to it.
        bd.OnBackwardFinish = () =>
        {
            // GetChild(i--) followed by the loop's i++ keeps i at 0, and childCount is re-read on
            // each pass, so the loop keeps saving the first child. It ends only once Bd_Grid
            // reports no children. Example: 3 children that Save removes give passes at childCount
            // 3, 2 and 1, then exit.
            for (int i = 0; i < ResourceManager.Get(CanvasLabel.Bd_Grid).childCount; i++)
            {
                ResourceManager.Save(ResourceManager.Get(CanvasLabel.Bd_Grid).GetChild(i--));
            }
        };

        // Bc and Bd labels are registered after their tweens and handlers, but registration order
        // only matters for the label-to-text pairing, not for the tweens.
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Bc_Lab), new MulLanStr(LanguageLabel.UI__Bc_Lab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Bc_ConfirmLab),
            new MulLanStr(LanguageLabel.UI__Bc_ConfirmLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Bd_GetLab), new MulLanStr(LanguageLabel.UI__Bd_GetLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Bd_Title), new MulLanStr(LanguageLabel.UI__Bd_Title));

        #endregion

        #endregion

        #region C

        // Loads the coin sprite from Folder.Atlas by ResourceLabel.Gold. Da_Coin in region D loads
        // the same sprite again the same way.
        ResourceManager.SetSprite(CanvasLabel.C_Coin,
            ResourceManager.LoadSprite(ResourceLabel.Gold, Folder.Atlas));

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.C_MiniGameLab), new MulLanStr(LanguageLabel.UI__C_MiniGameLab));

        // These four CG tweens are the ones other handlers throughout this method run: C_Main is
        // hidden and restored by the minigame, settings, flower and management panels, and C_Group
        // is reset to origin on several close paths.
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.C_Main), 0, 1, 0.25f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.C_Main2), 0, 1, 0.25f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.C_Group), 0, 1, 0.25f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.C_Group0), 0, 1, 0.25f);

        // The settings button only opens L_Setting. The L_Setting tween's own handlers, registered
        // in region L, hide and restore C_Main.
        ResourceManager.SetButtonEvent(CanvasLabel.C_Setting, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.L_Setting));
        });

        // An outline tween whose values go from 0 to 201/255, about 0.788, with PingPong set so it
        // alternates between both ends. The same setup is repeated for C_Manage, F_PersonLab and
        // F_CoinPersonLab, each through AnimManager rather than ExtensionAnim.
        TweenRoot tween = AnimManager.CreateTweenOutline(ResourceManager.Get(CanvasLabel.C_Achieve),
            0, 201 / 255f, 1, true, true, Curve.EaseOutQuad);
        tween.PingPong = true;

        // Opening the achievement panel is delegated entirely to AchieveManager. The M_Achieve
        // tween chain in region M handles the visuals.
        ResourceManager.AddButtonEvent(CanvasLabel.C_Achieve, () => { AchieveManager.OpenAchievePanel(); });

        tween = AnimManager.CreateTweenOutline(ResourceManager.Get(CanvasLabel.C_Manage), 0,
            201 / 255f, 1, true, true, Curve.EaseOutQuad);
        tween.PingPong = true;

        ResourceManager.AddButtonEvent(CanvasLabel.C_Manage, () => { OpenManagePanel(); });

        // Casting sizeDelta from Vector2 to Vector3 sets z to 0. Example: a sizeDelta of (200,
        // 100) gives size (200, 100, 0) and halfSize (100, 50, 0). These two values are passed to
        // the rect tween below.
        var size = (Vector3)ResourceManager.Get<RectTransform>(CanvasLabel.C_MiniGame).sizeDelta;
        var halfSize = size * 0.5f;
        // The rect tween's three handlers coordinate with a separate outline tween on the same
        // element, which is created only after them. This works because each handler looks the
        // outline tween up with GetTweenOutline when it fires, not when it is attached.
        TweenRoot minigameTween =
            ExtensionAnim.CreateTweenRect(ResourceManager.Get(CanvasLabel.C_MiniGame), size, halfSize, 1, true, true, Curve.EaseOutQuad, true);
        // On forward start the outline stops alternating and runs backward, so the ping-pong does
        // not keep changing the outline while the rect tween plays.
        minigameTween.OnForwardStart = () =>
            {
                var tweenOutline = ExtensionAnim.GetTweenOutline(ResourceManager.Get(CanvasLabel.C_MiniGame));
                tweenOutline.PingPong = false;
                tweenOutline.StartBackward();
            };
        // Once the rect tween reaches its forward end, the outline component itself is disabled
        // through Target.enabled, not just left at its last value.
        minigameTween.OnForwardFinish = () =>
            {
                var tweenOutline = ExtensionAnim.GetTweenOutline(ResourceManager.Get(CanvasLabel.C_MiniGame));
                tweenOutline.Target.enabled = false;
            };
        // Undoes both forward handlers in reverse order: resume the outline, start it forward,
        // turn PingPong back on and re-enable the component. The minigame label is then registered
        // with LanguageManager again.
        minigameTween.OnBackwardFinish = () =>
            {
                var tweenOutline = ExtensionAnim.GetTweenOutline(ResourceManager.Get(CanvasLabel.C_MiniGame));
                tweenOutline.Resume();
                tweenOutline.StartForward();
                tweenOutline.PingPong = true;
                tweenOutline.Target.enabled = true;

                LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.C_MiniGameLab), new MulLanStr(LanguageLabel.UI__C_MiniGameLab));
            };
        // minigameTween is reused for the outline tween. The handlers above stay attached to the
        // rect tween object, and reassigning the local does not detach them. StartBackward with
        // PingPong set starts the idle outline pulse at init.
        minigameTween = ExtensionAnim.CreateTweenOutline(ResourceManager.Get(CanvasLabel.C_MiniGame), 0, 180 / 255f, 1f, true, true, Curve.EaseOutQuad, false);
        minigameTween.PingPong = true;
        minigameTween.StartBackward();
        // C_MiniGame now carries three tweens (rect, outline and CG). Each is reached through its
        // own getter, such as GetTweenOutline or GetTweenCG, so they do not replace one another.
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.C_MiniGame), 0, 1, 0.25f);
        // The cooldown check is inclusive: a MinigameCDTimer of exactly 0, as the Ea_Cool button
        // sets, counts as ready and goes to TryOpenPanel. Any positive value opens the cooldown
        // panel with the bubble clip instead.
        ResourceManager.AddButtonEvent(CanvasLabel.C_MiniGame, () =>
        {
            if (Manager.MinigameCDTimer <= 0)
            {
                EnterMinigamePanelManager.TryOpenPanel();
            }
            else
            {
                CDMinigamePanelManager.OpenPanel();
                AudioManager.PlayClip(AudioLabel.Bubble);
            }
        });

        // C_IncomeLab gets a color tween and a 2D position tween toward C_Pos, both with the value
        // 2. The position target is read once here from C_Pos.position, so moving C_Pos later does
        // not change it.
        ExtensionAnim.CreateTweenGra(ResourceManager.Get(CanvasLabel.C_IncomeLab), 1, 0, 2, true, false);
        ExtensionAnim.CreateTweenVec2D(ResourceManager.Get(CanvasLabel.C_IncomeLab),
            ResourceManager.Get(CanvasLabel.C_Pos).position, 2, false, true, false);

        // Entering the dress room requires GardenLevel of at least 13. At level 12 a toast is
        // shown for 1.5 and the handler returns before any state changes. At 13 or above the
        // black-mask tween is set to 0.5 and the player enters.
        ResourceManager.SetButtonEvent(CanvasLabel.C_DressRoom, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            if (Manager.GardenLevel < 13)
            {
                Toast.Show(1.5f, Language.GetStr(LanguageLabel.UI__C_DressRoom));
                return;
            }
            // Duration is changed on the shared I_BlackMask tween and is not restored, so whatever
            // runs that mask next uses 0.5 until something else sets it. C_Return sets the same
            // value.
            ExtensionAnim.GetTweenCG(ResourceManager.Get(CanvasLabel.I_BlackMask)).Duration = 0.5f;
            PlayerManager.Player.EnterDressRoom();
        });

        // Applying for a friend stops early when FriendPanel.IsFriendFull(true) returns true.
        // Otherwise it sends ApplyBuddy for the garden currently being visited.
        ResourceManager.AddButtonEvent(CanvasLabel.C_AddFriendButton, () =>
        {
            if (FriendPanel.IsFriendFull(true))
            {
                return;
            }

            // The first callback hides C_AddFriendButton after a successful application, so the
            // same request cannot be sent again from this screen. The second only shows an error
            // bubble and leaves the button visible for a retry.
            HttpManager.ApplyBuddy(
                VisitManager.VisiteeSerialNumber,
                () =>
                {
                    Bubble.Show(
                        null,
                        Language.GetStr(LanguageLabel.UI__AG_SendApplySucceed));
                    ResourceManager.SetActive(CanvasLabel.C_AddFriendButton, false);
                },
                () =>
                {
                    Bubble.Show(
                        null,
                        Language.GetStr(LanguageLabel.UI__AG_ConnectError));
                });
        });

        // Visiting a random garden passes ConfigSource.Random. The Return button below reverses a
        // visit through VisitManager.
        ResourceManager.AddButtonEvent(CanvasLabel.C_Visit, () => { VisitManager.Visit(ConfigSource.Random); });

        ResourceManager.SetButtonEvent(CanvasLabel.C_Praise, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            SocialManager.Praise();
        });

        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.C_Notify), 0, 1, 0.25f);

        ResourceManager.AddButtonEvent(CanvasLabel.C_Notify, () => { AnnounceManager.ShowAnnouncePanel(); });

        ResourceManager.AddButtonEvent(CanvasLabel.C_Rank, () => { SocialManager.OpenRankPanel(); });

        // The comment panel is opened through SocialManager. Its close path is
        // SocialManager.CloseCommentPanel, bound to Q_Close in region Q.
        ResourceManager.SetButtonEvent(CanvasLabel.C_Comment, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            SocialManager.OpenCommentPanel();
        });

        // Leaving a visited garden first hides the three visitor-only buttons, then runs
        // I_BlackMask backward with a 0.5 duration. The exit calls on VisitManager are deferred
        // until that mask run finishes.
        ResourceManager.AddButtonEvent(CanvasLabel.C_Return, () =>
        {
            ResourceManager.SetActive(CanvasLabel.C_Visit, false);
            ResourceManager.SetActive(CanvasLabel.C_Return, false);
            ResourceManager.SetActive(CanvasLabel.C_AddFriendButton, false);

            var blackMask = ExtensionAnim.GetTweenCG(ResourceManager.Get(CanvasLabel.I_BlackMask));
            blackMask.Duration = 0.5f;
            blackMask.StartBackward();

            // Registered through AddEventOnetime rather than +=, so pressing Return again does not
            // keep an earlier exit handler attached to the mask's BackwardFinish.
            // StartExitVisiteeGarden runs before OnStartExitVisiteeGarden.
            blackMask.AddEventOnetime(EventType.BackwardFinish, () =>
            {
                VisitManager.StartExitVisiteeGarden();
                VisitManager.OnStartExitVisiteeGarden();
            });

            // The bubble clip plays right away on the click, not when the mask finishes.
            AudioManager.PlayClip(AudioLabel.Bubble);
        });

        // Subscribes first, then calls the handler once directly with CurrentLanguage.Default as
        // the previous value and the manager's current language as the new one. The UI gets its
        // language-dependent state at startup without waiting for a real change.
        LanguageManager.OnLanguageChange += OnLanguageChange;
        OnLanguageChange(CurrentLanguage.Default, LanguageManager.CurrentLanguage);

        ResourceManager.SetButtonEvent(CanvasLabel.C_EnterPlazaRoom, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            PlazaRoomManager.OpenJoinRoomPanel();
        });

        ResourceManager.SetButtonEvent(CanvasLabel.C_NickNameBK, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            NickNameManager.ShowNickNameSettingPanel();
        });

        // C_CommentParent only gets its tween here. SocialManager drives it.
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.C_CommentParent), 0, 1, 0.25f);

        // The side-panel position target is read once from C_RightSidePanelPosition.position. The
        // group's CG tween is created with a shorter argument list (0, 0.25f, true) than the usual
        // 0, 1, 0.25f form.
        ExtensionAnim.CreateTweenVec2D(ResourceManager.Get(CanvasLabel.C_RightSidePanel),
            ResourceManager.Get(CanvasLabel.C_RightSidePanelPosition).position, 0.25f, false, true);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.C_RightSidePanelGroup), 0, 0.25f, true);
        // Opening runs both side-panel tweens backward and closing runs them forward, so the
        // forward end of these tweens is the closed layout. Each button hides itself and shows the
        // other, so only one of the pair is visible at a time.
        ResourceManager.AddButtonEvent(CanvasLabel.C_OpenSidePanelButton, () =>
        {
            AudioManager.PlayClip(ResourceLabel.BtnClip);
            ExtensionAnim.TweenBacVec(ResourceManager.Get(CanvasLabel.C_RightSidePanel));
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.C_RightSidePanelGroup));
            ResourceManager.SetActive(CanvasLabel.C_CloseSidePanelButton, true);
            ResourceManager.SetActive(CanvasLabel.C_OpenSidePanelButton, false);
        });
        ResourceManager.AddButtonEvent(CanvasLabel.C_CloseSidePanelButton, () =>
        {
            AudioManager.PlayClip(ResourceLabel.BtnClip);
            ExtensionAnim.TweenForVec(ResourceManager.Get(CanvasLabel.C_RightSidePanel));
            ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.C_RightSidePanelGroup));
            ResourceManager.SetActive(CanvasLabel.C_CloseSidePanelButton, false);
            ResourceManager.SetActive(CanvasLabel.C_OpenSidePanelButton, true);
        });



        #endregion

        #region D

        // The score label is cleared and the begin and status labels get their first texts. The
        // D_MiniGame forward-start handler repeats these same three calls, so every minigame entry
        // starts from this text.
        ResourceManager.SetText(CanvasLabel.D_ScoreLab);
        ResourceManager.SetText(CanvasLabel.D_BeginLab, Language.GetStr(LanguageLabel.UI__D_BeginLab0));
        ResourceManager.SetText(CanvasLabel.D_StatusLab, Language.GetStr(LanguageLabel.UI__D_StatusLab0));

        // The three operation sprites come from Folder.Scene. Their buttons are bound further down
        // to OnPunchGameClick with OpType.Rip, Water and Fertilize.
        ResourceManager.SetSprite(CanvasLabel.D_Rip2, ResourceManager.LoadSprite(ResourceLabel.Rip, Folder.Scene));
        ResourceManager.SetSprite(CanvasLabel.D_Water2,
            ResourceManager.LoadSprite(ResourceLabel.Water, Folder.Scene));
        ResourceManager.SetSprite(CanvasLabel.D_Fertilize2,
            ResourceManager.LoadSprite(ResourceLabel.Fertilize, Folder.Scene));

        // All three rating stars use the same MinigameRateStar sprite. Their scale tweens from 0
        // to 1 are created further down.
        ResourceManager.SetSprite(CanvasLabel.Da_Coin, ResourceManager.LoadSprite(ResourceLabel.Gold, Folder.Atlas));
        ResourceManager.SetSprite(CanvasLabel.Da_Star1,
            ResourceManager.LoadSprite(ResourceLabel.MinigameRateStar, Folder.Scene));
        ResourceManager.SetSprite(CanvasLabel.Da_Star2,
            ResourceManager.LoadSprite(ResourceLabel.MinigameRateStar, Folder.Scene));
        ResourceManager.SetSprite(CanvasLabel.Da_Star3,
            ResourceManager.LoadSprite(ResourceLabel.MinigameRateStar, Folder.Scene));

        // The descriptions and result-panel labels are registered once. The Da_Tit, Da_CoinLab and
        // Da_DiamondLab texts are set directly by D_Quit instead.
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.D_DescA), new MulLanStr(LanguageLabel.UI__D_DescA));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.D_DescB), new MulLanStr(LanguageLabel.UI__D_DescB));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.D_DescC), new MulLanStr(LanguageLabel.UI__D_DescC));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.D_FindMissingGameDesc), new MulLanStr(LanguageLabel.UI__D_FindMissingGameDesc));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Da_Lab), new MulLanStr(LanguageLabel.UI__Da_Lab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Da_QuitLab),
            new MulLanStr(LanguageLabel.UI__Da_QuitLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Da_ScoreTit),
            new MulLanStr(LanguageLabel.UI__Da_ScoreTit));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Da_CancelLab),
            new MulLanStr(LanguageLabel.UI__Da_CancelLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Da_GetAwardLab),
            new MulLanStr(LanguageLabel.UI__Da_GetAwardLab));

        // Each click forwards the operation type to MiniGameManager. The scale tween below goes
        // between scale 1 and 1.2 with the value 0.1f.
        ResourceManager.AddButtonEvent(CanvasLabel.D_Rip2, () => { MiniGameManager.OnPunchGameClick(OpType.Rip); });
        tween = ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.D_Rip2), new Vector3(1, 1, 1),
            new Vector3(1.2f, 1.2f, 1.2f), 0.1f, true);
        // When the scale tween reaches its forward end, this handler runs it backward, so one
        // forward run produces a grow-and-return bounce. Water and Fertilize repeat the same
        // pairing.
        tween.OnForwardFinish += () =>
        {
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.D_Rip2));
        };

        // Quitting pauses the minigame and reuses Da_Info as a quit confirmation. Pause stays true
        // until Da_Cancel clears it or Da_Quit ends the game.
        ResourceManager.AddButtonEvent(CanvasLabel.D_Quit, () =>
        {
            AudioManager.PlayClip(AudioLabel.Close);

            MiniGameManager.Pause = true;

            ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.Da_Info));
            // Putting the coin and diamond group scale tweens at their destination makes both
            // groups appear at their final scale at once, not by animating in.
            ExtensionAnim.GetTweenScale(ResourceManager.Get(CanvasLabel.Da_CoinGroup)).InDestination =
                true;
            ExtensionAnim.GetTweenScale(ResourceManager.Get(CanvasLabel.Da_DiamondGroup))
                .InDestination = true;

            ResourceManager.SetText(CanvasLabel.Da_Tit, Language.GetStr(LanguageLabel.UI__Da_Tit0));
            // The coin figure is MinigameDisplayCoinAwardRatio times GardenLevel with a trailing
            // plus sign. Example: a ratio of 50 at level 4 gives the label "200+". The diamond
            // label shows MinigameDisplayDiamondAward the same way.
            ResourceManager.SetText(CanvasLabel.Da_CoinLab,
                string.Format("{0}+", MinigameDisplayCoinAwardRatio * Manager.GardenLevel));
            ResourceManager.SetText(CanvasLabel.Da_DiamondLab, string.Format("{0}+", MinigameDisplayDiamondAward));
            // The quit layout shows the quit prompt, quit and cancel buttons and both award
            // labels. It hides the score row, score title, award button and flower group. These
            // same elements are switched the other way when Da_Info shows results.
            ResourceManager.SetActive(CanvasLabel.Da_Lab, true);
            ResourceManager.SetActive(CanvasLabel.Da_Quit, true);
            ResourceManager.SetActive(CanvasLabel.Da_Cancel, true);
            ResourceManager.SetActive(CanvasLabel.Da_CoinLab, true);
            ResourceManager.SetActive(CanvasLabel.Da_DiamondLab, true);
            ResourceManager.SetActive(CanvasLabel.Da_HGroup1, false);
            ResourceManager.SetActive(CanvasLabel.Da_ScoreTit, false);
            ResourceManager.SetActive(CanvasLabel.Da_GetAward, false);
            ResourceManager.SetActive(CanvasLabel.Da_FlowerGroup, false);
            ResourceManager.SetActive(CanvasLabel.Da_DiamondGroup, true);
            // The labels are resized and the groups' ContentSizeFitter components are enabled
            // after the new texts are set, so the groups are sized for "N+" strings of the current
            // length.
            ExtensionResize.Resize(ResourceManager.Get<Text>(CanvasLabel.Da_CoinLab), true);
            ExtensionResize.Resize(ResourceManager.Get<Text>(CanvasLabel.Da_DiamondLab), true);
            ResourceManager.Get<ContentSizeFitter>(CanvasLabel.Da_CoinGroup).enabled = true;
            ResourceManager.Get<ContentSizeFitter>(CanvasLabel.Da_DiamondGroup).enabled = true;

            // This block runs when MinigameAward.HaveNewFlowerFlag is false. It then reads
            // UnlockFlowerID and expects GetFlowerInfo to return an entry, because flower.Icon and
            // flower.FullID are used without a null check.
            if (!MinigameAward.HaveNewFlowerFlag)
            {
                ExtensionAnim.GetTweenScale(ResourceManager.Get(CanvasLabel.Da_FlowerGroup)).InDestination = true;

                var flower = GardenManager.GetFlowerInfo(MinigameAward.UnlockFlowerID);
                ResourceManager.SetActive(CanvasLabel.Da_Flower, true);
                ResourceManager.Get<Image>(CanvasLabel.Da_FlowerIcon).sprite = flower.Icon;
                ExtensionResize.Resize(ResourceManager.Get<Image>(CanvasLabel.Da_FlowerIcon), true, 0.25f, 0.25f);

                // The flower name label is built by combining LanguageLabel.FlowerName with the
                // flower's FullID through CombineLanguageLabel, then looking the result up with
                // Language.GetStr.
                ResourceManager.SetText(CanvasLabel.Da_FlowerLab,
                    Language.GetStr(LanguageLabel.CombineLanguageLabel(LanguageLabel.FlowerName,
                        flower.FullID)));
                // SetLayoutDirty on the flower label is deferred through Auxiliary.DelayCall with
                // the value 2, instead of being called at once after SetText.
                Auxiliary.Instance.DelayCall(() =>
                {
                    ResourceManager.Get<Text>(CanvasLabel.Da_FlowerLab).SetLayoutDirty();
                }, 2);
            }
        });

        // GamePrepare runs before the click clip is played. The prepare countdown stream is
        // created further down.
        ResourceManager.AddButtonEvent(CanvasLabel.D_Begin, () =>
        {
            MiniGameManager.GamePrepare();
            AudioManager.PlayClip(AudioLabel.ClickButton);
        });

        ResourceManager.AddButtonEvent(CanvasLabel.D_Water2, () => { MiniGameManager.OnPunchGameClick(OpType.Water); });
        tween = ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.D_Water2), new Vector3(1, 1, 1),
            new Vector3(1.2f, 1.2f, 1.2f), 0.1f, true);
        tween.OnForwardFinish += () =>
        {
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.D_Water2));
        };
        ResourceManager.AddButtonEvent(CanvasLabel.D_Fertilize2,
            () => { MiniGameManager.OnPunchGameClick(OpType.Fertilize); });

        tween = ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.D_Fertilize2), new Vector3(1, 1, 1),
            new Vector3(1.2f, 1.2f, 1.2f), 0.1f, true);
        tween.OnForwardFinish += () =>
        {
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.D_Fertilize2));
        };

        // The timer icon gets a material loaded from Folder.UI by ResourceLabel.TimerMat. This
        // replaces the Image's current material.
        ResourceManager.Get<Image>(CanvasLabel.D_TimerIcon).material =
            ResourceManager.Load<Material>(ResourceLabel.TimerMat, Folder.UI);

        // D_MiniGame's four handlers move the game between garden and minigame. Forward start and
        // finish enter the minigame, backward start and finish leave it. Da_Quit and Da_GetAward
        // run this tween backward to exit.
        tween = ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.D_MiniGame), 0, 1, 0.5f);
        // On entry, C_Main and the garden theme audio go backward, the three D labels are reset
        // and InMinigameFlag is set to false. These run at the start, before the panel has
        // finished appearing.
        tween.OnForwardStart += () =>
        {
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.C_Main));
            ExtensionAnim.TweenBacAudio(AudioManager.GardenThemeAudio);
            
            ResourceManager.SetText(CanvasLabel.D_ScoreLab);
            ResourceManager.SetText(CanvasLabel.D_BeginLab, Language.GetStr(LanguageLabel.UI__D_BeginLab0));
            ResourceManager.SetText(CanvasLabel.D_StatusLab, Language.GetStr(LanguageLabel.UI__D_StatusLab0));

            GardenManager.InMinigameFlag = false;
        };
        // Only after the panel is fully shown does the minigame audio start, the garden pivot get
        // hidden and the elves and ad chest get retrieved.
        tween.OnForwardFinish += () =>
        {
            ExtensionAnim.TweenForAudio(AudioManager.MinigameAudio);
            ResourceManager.SetActive(GardenLabel.GardenPivot, false);

            GardenManager.RetrieveAllElf();
            IAPManager.RetrieveADChest();
        };
        // On exit, the minigame audio stops and the garden pivot is shown again at the start of
        // the backward run, so the garden is visible while the panel disappears.
        tween.OnBackwardStart += () =>
        {
            ExtensionAnim.TweenBacAudio(AudioManager.MinigameAudio);
            ResourceManager.SetActive(GardenLabel.GardenPivot, true);
        };
        // When the exit finishes, C_Main, C_Group and the theme audio return and InMinigameFlag
        // goes back to true. The flower objects used by the current miniGameType are then
        // released.
        tween.OnBackwardFinish += () =>
        {
            ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.C_Main));
            ExtensionAnim.GetTweenCG(ResourceManager.Get(CanvasLabel.C_Group)).InOrigin = true;
            ExtensionAnim.TweenForAudio(AudioManager.GardenThemeAudio);
            GardenManager.InMinigameFlag = true;

            if (MiniGameManager.miniGameType == MiniGameType.Punch)
            {
                // RemoveAt(i--) removes the current entry and steps i back, so the loop's i++
                // revisits the same index, which now holds the next item. Example: [a, b, c]
                // retrieves a, b and c, each at index 0, and leaves the list empty. The memory
                // lists below use the same pattern.
                for (var i = 0; i < MiniGameManager.PunchGameOperateList.Count; i++)
                {
                    MiniGameManager.PunchGameOperateList[i].RetrieveFlower();
                    MiniGameManager.PunchGameOperateList.RemoveAt(i--);
                }

                for (var i = 0; i < MiniGameManager.MinigameIdleFlowerList.Count; i++)
                {
                    MiniGameManager.MinigameIdleFlowerList[i].RetrieveFlower();
                    MiniGameManager.MinigameIdleFlowerList.RemoveAt(i--);
                }
            }
            else if (MiniGameManager.miniGameType == MiniGameType.Memory)
            {
                // Memory flowers have their sprite tween reset to origin before being retrieved,
                // so a reused flower does not keep the faded state from the last round.
                for (var i = 0; i < MiniGameManager.MemoryGameFadeList.Count; i++)
                {
                    ExtensionAnim.GetTweenSr(MiniGameManager.MemoryGameFadeList[i].FlowerIcon).InOrigin = true;
                    MiniGameManager.MemoryGameFadeList[i].RetrieveFlower();
                    MiniGameManager.MemoryGameFadeList.RemoveAt(i--);
                }

                for (var i = 0; i < MiniGameManager.MinigameIdleFlowerList.Count; i++)
                {
                    MiniGameManager.MinigameIdleFlowerList[i].RetrieveFlower();
                    MiniGameManager.MinigameIdleFlowerList.RemoveAt(i--);
                }
            }
            else if (MiniGameManager.miniGameType == MiniGameType.FindSolo)
            {
                // FindSolo and FindMissing run the same reset and retrieve through ExtList.ForEach
                // over MinigameIdleFlowerList.
                ExtList.ForEach(MiniGameManager.MinigameIdleFlowerList, delegate (Flower flower)
                {
                    ExtensionAnim.GetTweenSr(flower.FlowerIcon).InOrigin = true;
                    flower.RetrieveFlower();
                }, true);
            }
            else if (MiniGameManager.miniGameType == MiniGameType.FindMissing)
            {
                ExtList.ForEach(MiniGameManager.MinigameIdleFlowerList, delegate (Flower flower)
                {
                    ExtensionAnim.GetTweenSr(flower.FlowerIcon).InOrigin = true;
                    flower.RetrieveFlower();
                }, true);
            }
        };

        // prepareText is captured by the step events below and set when each step runs. prepareLab
        // is the Transform passed to the scale stream.
        var prepareText = ResourceManager.Get<Text>(CanvasLabel.D_PrepareLab);
        var prepareLab = ResourceManager.Get(CanvasLabel.D_PrepareLab);

        // The lists below describe eight steps of one scale stream. Entry i of durations, scales
        // and events belongs to step i; the delays sit between steps, so that list has one entry
        // fewer (StreamScale throws otherwise).
        var delays = new List<float>
        {
            .5f, 0,
			.5f, 0,
			.5f, 0,
			.5f
        };

        // Seven steps of 0.25f and a final step of 0.125f add up to 1.875. The four 0.5f gaps in
        // delays add up to 2.0.
        var durations = new List<float>
        {
            .25f, .25f, .25f, .25f, .25f, .25f, .25f, .125f
        };

        // Steps one to six alternate between two VecPair values three times, one round for each
        // countdown number. Steps seven and eight use their own pairs for the final label.
        var scales = new List<VecPair>
        {
            new VecPair(2, 2, 2, 1, 1, 1),
            new VecPair(1, 1, 1, 0, 0, 0),
            new VecPair(2, 2, 2, 1, 1, 1),
            new VecPair(1, 1, 1, 0, 0, 0),
            new VecPair(2, 2, 2, 1, 1, 1),
            new VecPair(1, 1, 1, 0, 0, 0),
            new VecPair(0, 0, 0, 1, 1, 1),
            new VecPair(1, 1, 1, 1.5f, 0, 1)
        };

        // Even entries set "3", "2", "1" and then the localized prepare text, each with a clip.
        // The empty odd entries keep one event per step, so the list length matches the eight
        // durations.
        var events = new List<UnityAction>
        {
            () => { prepareText.text = "3"; AudioManager.PlayClip(AudioLabel.Bubble); }, () => { },
            () => { prepareText.text = "2"; AudioManager.PlayClip(AudioLabel.Bubble); }, () => { },
            () => { prepareText.text = "1"; AudioManager.PlayClip(AudioLabel.Bubble); }, () => { },
            () => { prepareText.text = Language.GetStr(LanguageLabel.UI__D_PrepareLab); AudioManager.PlayClip(AudioLabel.GetCurrent); }, () => { }
        };

        // Creates the stream on prepareLab with EaseOutQuad and the events list. Reordering any
        // one of the four lists shifts its entries against the other three.
        ExtensionAnim.CreateStreamScale(prepareLab, delays, durations, scales,
            false, false, Curve.EaseOutQuad, false, events);

        ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.Da_Star1), new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0.25f);
        ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.Da_Star2), new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0.25f);
        ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.Da_Star3), new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0.25f);

        // Da_Info serves both the quit confirmation built by D_Quit and the results view. Both
        // close paths below run this tween backward.
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Da_Info), 0, 1, 0.25f);

        // Confirming the quit closes Da_Info, runs the minigame object's position tween and the
        // D_MiniGame panel backward, and then calls GameEnd. D_MiniGame's backward handlers
        // perform the flower cleanup.
        ResourceManager.AddButtonEvent(CanvasLabel.Da_Quit, () =>
        {
            AudioManager.PlayClip(AudioLabel.Close);
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Da_Info));
            ExtensionAnim.TweenBacVec(ResourceManager.Get(GardenLabel.Minigame));
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.D_MiniGame));

            MiniGameManager.GameEnd();
        });

        // The score title gets a font tween between 1 and 25 with the value 0.25f.
        ExtensionAnim.CreateTweenFont(ResourceManager.Get(CanvasLabel.Da_ScoreTit), 1, 25, 0.25f);

        // Cancelling only closes Da_Info and clears Pause, which undoes the two changes D_Quit
        // made. The minigame continues where it stopped.
        ResourceManager.AddButtonEvent(CanvasLabel.Da_Cancel, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Da_Info));
            MiniGameManager.Pause = false;
        });
        
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Da_GetAward), 0, 1, 0.25f);

        // Collecting the award closes the same three elements as Da_Quit but does not call GameEnd
        // here. It then shows MinigameAward.DisplayContent in the garden info box with the value
        // 10f, white color and Lib.Atlas.
        ResourceManager.AddButtonEvent(CanvasLabel.Da_GetAward, () =>
        {
            AudioManager.PlayClip(AudioLabel.GetCurrent);
            
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Da_Info));

            ExtensionAnim.TweenBacVec(ResourceManager.Get(GardenLabel.Minigame));
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.D_MiniGame));

            InfoBoxManager.GardenInfoBox.Display(MinigameAward.DisplayContent, 10f, Color.white, Lib.Atlas);
        });

        // These are the group scale tweens that D_Quit puts at their destination. The flower
        // group's tween is set the same way only in the flower branch.
        ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.Da_CoinGroup), new Vector3(0, 0, 0),
            new Vector3(1, 1, 1), 0.25f);
        ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.Da_FlowerGroup),
            new Vector3(0, 0, 0),
            new Vector3(1, 1, 1), 0.25f);
        ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.Da_DiamondGroup),
            new Vector3(0, 0, 0),
            new Vector3(1, 1, 1), 0.25f);

        // The mask's color tween goes from 0 to 180/255, about 0.706, the same value as the
        // flicker alpha above.
        ExtensionAnim.CreateTweenGra(ResourceManager.Get(CanvasLabel.D_Mask), 0, 180 / 255f, 0.25f);

        TweenRoot root;

        // Each icon tween must end by running itself backward. Because root is reassigned for
        // every icon, each one is first copied into its own local (root0 to root11), and the
        // lambda captures that local. A lambda capturing root would see its last assigned value
        // and run the wrong icon's tween.
        root = ExtensionAnim.CreateTweenGra(ResourceManager.Get(CanvasLabel.D_FlowerIcon1), new Color(1, 1, 1),
            new Color(1, 0.7f, 0.7f),
            0.25f, true);
        var root0 = root;
        root.OnForwardFinish = () => { root0.StartBackward(); };

        root = ExtensionAnim.CreateTweenGra(ResourceManager.Get(CanvasLabel.D_FlowerIcon2), new Color(1, 1, 1),
            new Color(1, 0.7f, 0.7f),
            0.25f, true);
        var root1 = root;
        root.OnForwardFinish = () => { root1.StartBackward(); };

        root = ExtensionAnim.CreateTweenGra(ResourceManager.Get(CanvasLabel.D_FlowerIcon3), new Color(1, 1, 1),
            new Color(1, 0.7f, 0.7f),
            0.25f, true);
        var root2 = root;
        root.OnForwardFinish = () => { root2.StartBackward(); };

        root = ExtensionAnim.CreateTweenGra(ResourceManager.Get(CanvasLabel.D_FlowerIcon4), new Color(1, 1, 1),
            new Color(1, 0.7f, 0.7f),
            0.25f, true);
        var root3 = root;
        root.OnForwardFinish = () => { root3.StartBackward(); };

        root = ExtensionAnim.CreateTweenGra(ResourceManager.Get(CanvasLabel.D_FlowerIcon5), new Color(1, 1, 1),
            new Color(1, 0.7f, 0.7f),
            0.25f, true);
        var root4 = root;
        root.OnForwardFinish = () => { root4.StartBackward(); };

        root = ExtensionAnim.CreateTweenGra(ResourceManager.Get(CanvasLabel.D_FlowerIcon6), new Color(1, 1, 1),
            new Color(1, 0.7f, 0.7f),
            0.25f, true);
        var root5 = root;
        root.OnForwardFinish = () => { root5.StartBackward(); };

        // Each button passes two numbers to OnMemoryGameClick. The second does not follow the
        // first by a fixed offset: the pairs are (0,0), (1,1), (2,3), (3,4), (4,6), (5,7), so the
        // second skips 2 and 5. Keep each pair with its button when editing.
        ResourceManager.AddButtonEvent(CanvasLabel.D_FlowerBtn1, () => MiniGameManager.OnMemoryGameClick(0, 0));
        ResourceManager.AddButtonEvent(CanvasLabel.D_FlowerBtn2, () => MiniGameManager.OnMemoryGameClick(1, 1));
        ResourceManager.AddButtonEvent(CanvasLabel.D_FlowerBtn3, () => MiniGameManager.OnMemoryGameClick(2, 3));
        ResourceManager.AddButtonEvent(CanvasLabel.D_FlowerBtn4, () => MiniGameManager.OnMemoryGameClick(3, 4));

        ResourceManager.AddButtonEvent(CanvasLabel.D_FlowerBtn5, () => MiniGameManager.OnMemoryGameClick(4, 6));
        ResourceManager.AddButtonEvent(CanvasLabel.D_FlowerBtn6, () => MiniGameManager.OnMemoryGameClick(5, 7));
        // Buttons 7 to 9 only get CG tweens here. No click handler is bound to them in this
        // method.
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.D_FlowerBtn7), 0, 1, 0.25f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.D_FlowerBtn8), 0, 1, 0.25f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.D_FlowerBtn9), 0, 1, 0.25f);

        root = ExtensionAnim.CreateTweenGra(ResourceManager.Get(CanvasLabel.D_FlowerIcon7), new Color(1, 1, 1),
            new Color(1, 0.7f, 0.7f),
            0.25f, true);
        var root6 = root;
        root.OnForwardFinish = () => { root6.StartBackward(); };

        root = ExtensionAnim.CreateTweenGra(ResourceManager.Get(CanvasLabel.D_FlowerIcon8), new Color(1, 1, 1),
            new Color(1, 0.7f, 0.7f),
            0.25f, true);
        var root7 = root;
        root.OnForwardFinish = () => { root7.StartBackward(); };

        root = ExtensionAnim.CreateTweenGra(ResourceManager.Get(CanvasLabel.D_FlowerIcon9), new Color(1, 1, 1),
            new Color(1, 0.7f, 0.7f),
            0.25f, true);
        var root8 = root;
        root.OnForwardFinish = () => { root8.StartBackward(); };

        // The three FindMissing buttons get CG tweens, and their icons further down use the same
        // color pulse as the memory icons, each with its own captured copy.
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.D_FindMissingGameButton0), 0, 1, 0.25f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.D_FindMissingGameButton1), 0, 1, 0.25f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.D_FindMissingGameButton2), 0, 1, 0.25f);

        root = ExtensionAnim.CreateTweenGra(ResourceManager.Get(CanvasLabel.D_FindMissingGameIcon0), new Color(1, 1, 1),
            new Color(1, 0.7f, 0.7f),
            0.25f, true);
        var root9 = root;
        root.OnForwardFinish = () => { root9.StartBackward(); };

        root = ExtensionAnim.CreateTweenGra(ResourceManager.Get(CanvasLabel.D_FindMissingGameIcon1), new Color(1, 1, 1),
            new Color(1, 0.7f, 0.7f),
            0.25f, true);
        var root10 = root;
        root.OnForwardFinish = () => { root10.StartBackward(); };

        root = ExtensionAnim.CreateTweenGra(ResourceManager.Get(CanvasLabel.D_FindMissingGameIcon2), new Color(1, 1, 1),
            new Color(1, 0.7f, 0.7f),
            0.25f, true);
        var root11 = root;
        root.OnForwardFinish = () => { root11.StartBackward(); };

        #endregion

        #region E

        // The toggle decides by E_Group's own activeSelf. Hiding it also hides Ea_Central, while
        // showing it does not reopen Ea_Central. The label text is set to one of two fixed
        // strings.
        ResourceManager.SetButtonEvent(CanvasLabel.E_ShowBtn, () =>
        {
            if (ResourceManager.Get(CanvasLabel.E_Group).gameObject.activeSelf)
            {
                ResourceManager.SetActive(CanvasLabel.E_Group, false);
                ResourceManager.SetActive(CanvasLabel.Ea_Central, false);
                ResourceManager.SetText(CanvasLabel.E_ShowLab, "显示");
            }
            else
            {
                ResourceManager.SetActive(CanvasLabel.E_Group, true);
                ResourceManager.SetText(CanvasLabel.E_ShowLab, "隐藏");
            }
        });

        // The Ea buttons write directly into manager state or call manager methods, with no checks
        // or confirmation in between.
        ResourceManager.AddButtonEvent(CanvasLabel.E_CentralBtn, () =>
        {
            ResourceManager.SetActive(CanvasLabel.Ea_Central, true);
        });

        ResourceManager.AddButtonEvent(CanvasLabel.Ea_Free, () =>
        {
            TutorialManager.PayExempt = true;
        });

        ResourceManager.AddButtonEvent(CanvasLabel.Ea_Send, () =>
        {
            HttpManager.UploadConfig();
        });

        ResourceManager.AddButtonEvent(CanvasLabel.Ea_Close, () =>
        {
            ResourceManager.SetActive(CanvasLabel.Ea_Central, false);
        });

        ResourceManager.AddButtonEvent(CanvasLabel.Ea_Reset, () =>
        {
            ConfigManager.ResetConfigDocument();
        });

        ResourceManager.AddButtonEvent(CanvasLabel.Ea_Unlock, () =>
        {
            GardenManager.UnlockSlot();
        });

        // Sets SignManager.SignIndex and LastSignTime to fixed values and then opens B_SignIn and
        // Bb_SignIn. Bb's forward-start handler resets the claim controls as usual.
        ResourceManager.AddButtonEvent(CanvasLabel.Ea_Lottery, () =>
        {
            SignManager.SignIndex = 7;
            SignManager.LastSignTime = new DateTime(2017, 2, 3);

            ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.B_SignIn));
            ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.Bb_SignIn));
        });

        // Setting the timer to 0 satisfies the inclusive check in the C_MiniGame handler, so the
        // next click there goes to EnterMinigamePanelManager.TryOpenPanel.
        ResourceManager.AddButtonEvent(CanvasLabel.Ea_Cool, () =>
        {
            Manager.MinigameCDTimer = 0;
        });

        // Ea_Score and Ea_End write fixed values into MiniGameManager.Score and GameTimer. What
        // those values trigger is decided inside MiniGameManager.
        ResourceManager.AddButtonEvent(CanvasLabel.Ea_Score, () =>
        {
            MiniGameManager.Score = 1000;
        });
        ResourceManager.AddButtonEvent(CanvasLabel.Ea_End, () =>
        {
            MiniGameManager.GameTimer = 45;
        });

        // Each press changes Application.targetFrameRate by one from whatever value it currently
        // holds. There is no upper or lower bound here.
        ResourceManager.AddButtonEvent(CanvasLabel.Ea_IncreaseFR, () =>
        {
            Application.targetFrameRate++;
        });

        ResourceManager.AddButtonEvent(CanvasLabel.Ea_DecreaseFR, () =>
        {
            Application.targetFrameRate--;
        });

        #endregion

        #region F

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.F_ElfLab), new MulLanStr(LanguageLabel.UI__F_ElfLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.F_StoreLab), new MulLanStr(LanguageLabel.UI__F_StoreLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.F_MagicLab), new MulLanStr(LanguageLabel.UI__F_MagicLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.F_GardenLab), new MulLanStr(LanguageLabel.UI__F_GardenLab));

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Fg_Tit), new MulLanStr(LanguageLabel.UI__Fg_Tit));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Fg_Lab), new MulLanStr(LanguageLabel.UI__Fg_Lab0));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Fg_BtnLab), new MulLanStr(LanguageLabel.UI__Fg_BtnLab));

        // MaxLineHeight on the TextPlus label is set to a fixed value in code rather than on the
        // component.
        var fe_btnLab = ResourceManager.Get<TextPlus>(CanvasLabel.Fe_BtnLab);
        fe_btnLab.MaxLineHeight = 16.71891f;

        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.F_TipBK), 0, 1, 0.25f);

        // Closing runs only the F_Manage color tween backward. Its backward-finish handler then
        // runs F_Manage0 backward, and that tween's own backward finish restores C_Main and
        // deactivates F_Manage.
        ResourceManager.AddButtonEvent(CanvasLabel.F_Close, () =>
        {
            AudioManager.PlayClip(AudioLabel.Close);
            ExtensionAnim.TweenBacGra(ResourceManager.Get(CanvasLabel.F_Manage));
        });

        // The flower list opens over the management panel. G_Flower's own handlers hide and
        // restore C_Main.
        ResourceManager.AddButtonEvent(CanvasLabel.F_Flower, () =>
        {
            ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.G_Flower));
        });

        // The four tab buttons each get a scale tween between 1 and 1.1. The selected tab is run
        // forward and the other three backward.
        ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.F_Elf), new Vector3(1, 1, 1),
            new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true);
        ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.F_Store), new Vector3(1, 1, 1),
            new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true);
        ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.F_Magic), new Vector3(1, 1, 1),
            new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true);
        ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.F_Garden), new Vector3(1, 1, 1),
            new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true);

        // Every tab handler follows the same sequence: scale the chosen tab up and the rest down,
        // move the chosen tab to the last sibling so Unity UI draws it on top, disable only the
        // chosen button, show only its page and icon, and set the skill bar.
        ResourceManager.AddButtonEvent(CanvasLabel.F_Elf, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ExtensionAnim.TweenForScale(ResourceManager.Get(CanvasLabel.F_Elf));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.F_Store));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.F_Magic));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.F_Garden));

            // SetAsLastSibling runs before the other SetSiblingIndex calls, and each call shifts
            // the children after it, so the final order comes from the whole sequence. The other
            // three handlers use different index assignments for the unselected tabs.
            ResourceManager.Get(CanvasLabel.F_Elf).SetAsLastSibling();
            ResourceManager.Get(CanvasLabel.F_Store).SetSiblingIndex(0);
            ResourceManager.Get(CanvasLabel.F_Magic).SetSiblingIndex(1);
            ResourceManager.Get(CanvasLabel.F_Garden).SetSiblingIndex(2);

            // The selected tab becomes non-interactable so it cannot be chosen again while already
            // active. The other three are re-enabled in case they were selected before.
            ResourceManager.Get<Button>(CanvasLabel.F_Elf).interactable = false;
            ResourceManager.Get<Button>(CanvasLabel.F_Store).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.F_Magic).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.F_Garden).interactable = true;

            ResourceManager.SetActive(CanvasLabel.Fd_Elf, true);
            ResourceManager.SetActive(CanvasLabel.Fc_Store, false);
            ResourceManager.SetActive(CanvasLabel.Fb_Magic, false);
            ResourceManager.SetActive(CanvasLabel.Fa_Garden, false);

            ResourceManager.SetActive(CanvasLabel.F_ElfIcon, true);
            ResourceManager.SetActive(CanvasLabel.F_StoreIcon, false);
            ResourceManager.SetActive(CanvasLabel.F_MagicIcon, false);
            ResourceManager.SetActive(CanvasLabel.F_GardenIcon, false);

            // Ff_SkillBar is hidden for the Elf, Store and Magic tabs and shown only by the Garden
            // tab handler.
            ResourceManager.SetActive(CanvasLabel.Ff_SkillBar, false);
        });

        // The Store tab repeats the Elf pattern with Store selected. The unselected tabs get the
        // order Magic 0, Elf 1, Garden 2.
        ResourceManager.AddButtonEvent(CanvasLabel.F_Store, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.F_Elf));
            ExtensionAnim.TweenForScale(ResourceManager.Get(CanvasLabel.F_Store));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.F_Magic));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.F_Garden));

            ResourceManager.Get(CanvasLabel.F_Elf).SetSiblingIndex(1);
            ResourceManager.Get(CanvasLabel.F_Store).SetAsLastSibling();
            ResourceManager.Get(CanvasLabel.F_Magic).SetSiblingIndex(0);
            ResourceManager.Get(CanvasLabel.F_Garden).SetSiblingIndex(2);

            ResourceManager.Get<Button>(CanvasLabel.F_Elf).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.F_Store).interactable = false;
            ResourceManager.Get<Button>(CanvasLabel.F_Magic).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.F_Garden).interactable = true;

            ResourceManager.SetActive(CanvasLabel.Fd_Elf, false);
            ResourceManager.SetActive(CanvasLabel.Fc_Store, true);
            ResourceManager.SetActive(CanvasLabel.Fb_Magic, false);
            ResourceManager.SetActive(CanvasLabel.Fa_Garden, false);

            ResourceManager.SetActive(CanvasLabel.F_ElfIcon, false);
            ResourceManager.SetActive(CanvasLabel.F_StoreIcon, true);
            ResourceManager.SetActive(CanvasLabel.F_MagicIcon, false);
            ResourceManager.SetActive(CanvasLabel.F_GardenIcon, false);

            ResourceManager.SetActive(CanvasLabel.Ff_SkillBar, false);
        });

        // The Magic tab repeats the pattern with Magic selected. The unselected tabs get the order
        // Store 0, Elf 1, Garden 2.
        ResourceManager.AddButtonEvent(CanvasLabel.F_Magic, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.F_Elf));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.F_Store));
            ExtensionAnim.TweenForScale(ResourceManager.Get(CanvasLabel.F_Magic));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.F_Garden));

            ResourceManager.Get(CanvasLabel.F_Elf).SetSiblingIndex(1);
            ResourceManager.Get(CanvasLabel.F_Store).SetSiblingIndex(0);
            ResourceManager.Get(CanvasLabel.F_Magic).SetAsLastSibling();
            ResourceManager.Get(CanvasLabel.F_Garden).SetSiblingIndex(2);

            ResourceManager.Get<Button>(CanvasLabel.F_Elf).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.F_Store).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.F_Magic).interactable = false;
            ResourceManager.Get<Button>(CanvasLabel.F_Garden).interactable = true;

            ResourceManager.SetActive(CanvasLabel.Fd_Elf, false);
            ResourceManager.SetActive(CanvasLabel.Fc_Store, false);
            ResourceManager.SetActive(CanvasLabel.Fb_Magic, true);
            ResourceManager.SetActive(CanvasLabel.Fa_Garden, false);

            ResourceManager.SetActive(CanvasLabel.F_ElfIcon, false);
            ResourceManager.SetActive(CanvasLabel.F_StoreIcon, false);
            ResourceManager.SetActive(CanvasLabel.F_MagicIcon, true);
            ResourceManager.SetActive(CanvasLabel.F_GardenIcon, false);

            ResourceManager.SetActive(CanvasLabel.Ff_SkillBar, false);
        });

        // The Garden tab repeats the pattern with Garden selected. It is the one tab that turns
        // Ff_SkillBar on.
        ResourceManager.AddButtonEvent(CanvasLabel.F_Garden, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.F_Elf));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.F_Store));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.F_Magic));
            ExtensionAnim.TweenForScale(ResourceManager.Get(CanvasLabel.F_Garden));

            ResourceManager.Get(CanvasLabel.F_Elf).SetSiblingIndex(2);
            ResourceManager.Get(CanvasLabel.F_Store).SetSiblingIndex(0);
            ResourceManager.Get(CanvasLabel.F_Magic).SetSiblingIndex(1);
            ResourceManager.Get(CanvasLabel.F_Garden).SetAsLastSibling();

            ResourceManager.Get<Button>(CanvasLabel.F_Elf).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.F_Store).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.F_Magic).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.F_Garden).interactable = false;

            ResourceManager.SetActive(CanvasLabel.Fd_Elf, false);
            ResourceManager.SetActive(CanvasLabel.Fc_Store, false);
            ResourceManager.SetActive(CanvasLabel.Fb_Magic, false);
            ResourceManager.SetActive(CanvasLabel.Fa_Garden, true);

            ResourceManager.SetActive(CanvasLabel.F_ElfIcon, false);
            ResourceManager.SetActive(CanvasLabel.F_StoreIcon, false);
            ResourceManager.SetActive(CanvasLabel.F_MagicIcon, false);
            ResourceManager.SetActive(CanvasLabel.F_GardenIcon, true);

            ResourceManager.SetActive(CanvasLabel.Ff_SkillBar, true);
        });

        // The management panel uses two tweens in a chain. Opening runs F_Manage0's position tween
        // forward, whose start hides C_Main and activates F_Manage, and whose finish starts the
        // F_Manage color tween. Closing reverses this order.
        TweenRoot fManage = ExtensionAnim.CreateTweenGra(ResourceManager.Get(CanvasLabel.F_Manage), 0,
            180 / 255f,
            0.5f, true);
        // fManage is reassigned to the position tween a few lines below. The duration handlers
        // therefore capture this separate copy, so they keep changing the color tween and not the
        // position tween.
        var manageFade = fManage;
        // The color tween runs with duration 0.5 when opening and 0.25 when closing. Each handler
        // sets the value at the start of its run, so the last direction decides it.
        fManage.OnForwardStart += () => { manageFade.Duration = 0.5f; };
        fManage.OnBackwardStart += () => { manageFade.Duration = 0.25f; };
        // When the color tween finishes backward, the position tween is run backward. This is the
        // second link of the close chain started by F_Close.
        fManage.OnBackwardFinish += () => { ExtensionAnim.TweenBacVec(ResourceManager.Get(CanvasLabel.F_Manage0)); };
        fManage = ExtensionAnim.CreateTweenVec2D(ResourceManager.Get(CanvasLabel.F_Manage0),
            ResourceManager.Get(CanvasLabel.F_PosTra).position, 0.5f);
        fManage.OnForwardStart += () =>
        {
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.C_Main));
            ResourceManager.SetActive(CanvasLabel.F_Manage, true);
        };
        fManage.OnForwardFinish += () =>
        {
            ExtensionAnim.TweenForGra(ResourceManager.Get(CanvasLabel.F_Manage));
        };
        // The end of the close chain: C_Main returns and F_Manage is deactivated, which matches
        // the inactive state set at the end of FirstInit.
        fManage.OnBackwardFinish += () =>
        {
            ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.C_Main));
            ResourceManager.SetActive(CanvasLabel.F_Manage, false);
        };

        // Skill icons are deduplicated before registration. Example: three skills where two share
        // an icon give two sprites to AddBundleSpriteInfo. An empty SkillList passes an empty
        // array.
        var images = new List<Sprite>();
        foreach (var skill in Manager.SkillList)
        {
            if (images.Contains(skill.Icon))
            {
                continue;
            }
            images.Add(skill.Icon);
        }
        SpriteAsset.AddBundleSpriteInfo(images.ToArray());
        Sprite sprite;
        // In DebugMode the sprite is rebuilt with Sprite.Create over the full texture of a sprite
        // loaded from Folder.Atlas2 by a fixed name, with a centered pivot of (0.5, 0.5).
        // Otherwise SkillAtlas is loaded directly. Either way the result goes to K_ImagePlus1.
        if (Initializer.Instance.DebugMode)
        {
            var sourceTexture = ResourceManager.LoadSprite("4大技能1", Folder.Atlas2).texture;
            sprite = Sprite.Create(sourceTexture,
                new Rect(0, 0, sourceTexture.width, sourceTexture.height), new Vector2(0.5f, 0.5f));
        }
        else
        {
            sprite = ResourceManager.LoadSprite(ResourceLabel.SkillAtlas, Folder.Atlas2);
        }
        // Scale, SetY and Y are set on K_Lab1's TextPlus before the image sprite is assigned. The
        // order of these three settings is kept as written.
        ResourceManager.Get<TextPlus>(CanvasLabel.K_Lab1).Scale = 1.8f;
        ResourceManager.Get<TextPlus>(CanvasLabel.K_Lab1).SetY = true;
        ResourceManager.Get<TextPlus>(CanvasLabel.K_Lab1).Y = 0f;
        ResourceManager.Get<Image>(CanvasLabel.K_ImagePlus1).sprite = sprite;

        // The population bubble fills up to two extra labels. Lab2 always gets the population
        // line. Lab1 is shown only when ExtraPersonSourceSpritesName has entries.
        ResourceManager.AddButtonEvent(CanvasLabel.F_PersonBtn, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            Bubble.Show(Language.GetStr(LanguageLabel.UI__F_PersonBtn0), null, null,
                ResourceManager.LoadSprite("4大技能1", Folder.UI));
            var personText = Language.GetStr(LanguageLabel.UI__F_PersonBtn1);

            var cs = string.Empty;
            // The as-cast result is dereferenced without a null check, so the Ability1 entry must
            // be an Ability for this handler to run.
            var skillAbility = Manager.SkillDictionary["Ability1"] as Ability;
            // v is the part of CurrentPerson above the skill's NewPerson. Both figures are
            // multiplied by IncomeDisplayTime for display. Example: NewPerson 10, CurrentPerson 12
            // and IncomeDisplayTime 60 show a base of 600 and a green +120, each shortened by
            // ShrinkBigNumberStr.
            var v = Manager.CurrentPerson - skillAbility.NewPerson;
            // Differences of 0.001 or less, including float rounding, leave cs empty. The
            // placeholder in the text is then replaced with nothing.
            if (v > 0.001f)
            {
                cs = String.Format("{0}<color=#00ff00ff>+{1}</color>", Auxiliary.ShrinkBigNumberStr(skillAbility.NewPerson * Manager.IncomeDisplayTime, 1),
                    Auxiliary.ShrinkBigNumberStr(v * Manager.IncomeDisplayTime, 1));
            }

            if (Manager.ExtraPersonSourceSpritesName.Count > 0)
            {
                var sb = new StringBuilder();
                // There is one slot for each of MaxSkillIconForIncomeDetailPanel, but a name is
                // written only while i is within the list. Example with a maximum of 3 and names
                // [a]: the result is "<(a)>" followed by two separating spaces.
                for (var i = 0; i < MaxSkillIconForIncomeDetailPanel; i++)
                {
                    if (i < Manager.ExtraPersonSourceSpritesName.Count)
                    {
                        sb.Append(String.Format("<({0})>", Manager.ExtraPersonSourceSpritesName[i]));
                    }

                    // A separator follows every slot except the last, even slots with no name.
                    // Fewer names therefore leave trailing spaces instead of a shorter string.
                    if (i < MaxSkillIconForIncomeDetailPanel - 1) sb.Append(" ");
                }
                var content = Language.GetStr(LanguageLabel.UI__F_IncreaseSource)
                    .Replace(TransferLabel.Value, sb.ToString());
                // When there are more names than slots, the extra ones are not listed inline. The
                // link button is shown instead and opens AlertPanel with the full list. Example:
                // four names with a maximum of 3 show three inline and put all four in the alert.
                if (Manager.ExtraPersonSourceSpritesName.Count > MaxSkillIconForIncomeDetailPanel)
                {
                    Bubble.LinkButton.GetComponent<Text>().text = Language.GetStr(LanguageLabel.UI__F_LinkButton);
                    Bubble.LinkButton.gameObject.SetActive(true);
                    // Listeners are cleared before one is added, because Bubble.LinkButton is
                    // shared and each click on this button would otherwise add one more alert
                    // handler.
                    Bubble.LinkButton.onClick.RemoveAllListeners();
                    Bubble.LinkButton.onClick.AddListener(() =>
                    {
                        AudioManager.PlayClip(ResourceLabel.BubbleClip);
                        AlertPanel.Show(Language.GetStr(LanguageLabel.UI__F_IncreaseSource).Replace(TransferLabel.Value, string.Empty), Manager.ExtraPersonSourceSpritesName);
                    });
                    // Four full-width spaces are appended only when the link button is shown.
                    content = content + "　　　　";
                }
                Bubble.Lab1.gameObject.SetActive(true);
                Bubble.Lab1.text = content;
            }

            // TransferLabel.Value in the base text is replaced with cs, which is the formatted
            // bonus or an empty string.
            personText = personText.Replace(TransferLabel.Value, cs);
            Bubble.Lab2.text = personText;
            Bubble.Lab2.gameObject.SetActive(true);
        });

        tween = AnimManager.CreateTweenOutline(ResourceManager.Get(CanvasLabel.F_PersonLab), 0,
            201 / 255f, 1, true, true, Curve.EaseOutQuad);
        tween.PingPong = true;
        // The coin version repeats the population handler with the coin fields. The one difference
        // is that NewCoinPerson and v are formatted without the IncomeDisplayTime factor.
        ResourceManager.AddButtonEvent(CanvasLabel.F_CoinPersonBtn, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            Bubble.Show(Language.GetStr(LanguageLabel.UI__F_CoinPersonBtn0), null, null,
                ResourceManager.LoadSprite("绿-免费金币", Folder.UI));
            var personText = Language.GetStr(LanguageLabel.UI__F_CoinPersonBtn1);

            var cs = string.Empty;
            var skillAbility = Manager.SkillDictionary["Ability1"] as Ability;
            // Example: NewCoinPerson 5 and CurrentCoinPerson 7.5 show 5 with a green +2.5, each
            // passed through ShrinkBigNumberStr.
            var v = Manager.CurrentCoinPerson - skillAbility.NewCoinPerson;
            if (v > 0.001f)
            {
                cs = String.Format("{0}<color=#00ff00ff>+{1}</color>", Auxiliary.ShrinkBigNumberStr(skillAbility.NewCoinPerson, 1),
                    Auxiliary.ShrinkBigNumberStr(v, 1));
            }

            if (Manager.ExtraCoinPersonSourceSpritesName.Count > 0)
            {
                var sb = new StringBuilder();
                for (var i = 0; i < MaxSkillIconForIncomeDetailPanel; i++)
                {
                    if (i < Manager.ExtraCoinPersonSourceSpritesName.Count)
                    {
                        sb.Append(String.Format("<({0})>", Manager.ExtraCoinPersonSourceSpritesName[i]));
                    }

                    if (i < MaxSkillIconForIncomeDetailPanel - 1) sb.Append(" ");
                }
                var content = Language.GetStr(LanguageLabel.UI__F_IncreaseSource)
                    .Replace(TransferLabel.Value, sb.ToString());
                if (Manager.ExtraCoinPersonSourceSpritesName.Count > MaxSkillIconForIncomeDetailPanel)
                {
                    Bubble.LinkButton.GetComponent<Text>().text = Language.GetStr(LanguageLabel.UI__F_LinkButton);
                    Bubble.LinkButton.gameObject.SetActive(true);
                    Bubble.LinkButton.onClick.RemoveAllListeners();
                    Bubble.LinkButton.onClick.AddListener(() =>
                    {
                        AudioManager.PlayClip(ResourceLabel.BubbleClip);
                        AlertPanel.Show(Language.GetStr(LanguageLabel.UI__F_IncreaseSource).Replace(TransferLabel.Value, string.Empty), Manager.ExtraCoinPersonSourceSpritesName);
                    });
                    content = content + "　　　　";
                }
                Bubble.Lab1.gameObject.SetActive(true);
                Bubble.Lab1.text = content;
            }

            personText = personText.Replace(TransferLabel.Value, cs);
            Bubble.Lab2.text = personText;
            Bubble.Lab2.gameObject.SetActive(true);
        });
        tween = AnimManager.CreateTweenOutline(ResourceManager.Get(CanvasLabel.F_CoinPersonLab), 0,
            201 / 255f, 1, true, true, Curve.EaseOutQuad);
        tween.PingPong = true;

        // Fe_Info gets a quicker 0.1f value. Fe_Close runs it backward, and nothing else here
        // opens it.
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Fe_Info), 0, 1, 0.1f);

        ResourceManager.AddButtonEvent(CanvasLabel.Fe_Close, () =>
        {
            AudioManager.PlayClip(AudioLabel.Close);
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Fe_Info));
        });

        // The button is disabled and the label changed before Login starts, so it cannot send a
        // second login while the first is running. This method never re-enables it.
        ResourceManager.AddButtonEvent(CanvasLabel.Fg_Btn, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ResourceManager.Get<Button>(CanvasLabel.Fg_Btn).interactable = false;
            ResourceManager.SetText(CanvasLabel.Fg_Lab, Language.GetStr(LanguageLabel.UI__Fg_Lab1));
            HttpManager.Login(LoginCallback);
        });

        ResourceManager.AddButtonEvent(CanvasLabel.Fg_Close, () =>
        {
            AudioManager.PlayClip(AudioLabel.Close);
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Fg_Reconnect));
        });

        // Each time Fg_Reconnect opens, Fg_Lab is set back to its first text, replacing the text
        // Fg_Btn set on a previous attempt.
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Fg_Reconnect), 0, 1, 0.1f)
            .OnForwardStart += () => { ResourceManager.SetText(CanvasLabel.Fg_Lab, Language.GetStr(LanguageLabel.UI__Fg_Lab0)); };

        #endregion

        #region G

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.G_Tit), new MulLanStr(LanguageLabel.UI__G_Tit));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.G_SpecialLab),
            new MulLanStr(LanguageLabel.UI__G_SpecialLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.G_RegularLab),
            new MulLanStr(LanguageLabel.UI__G_RegularLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.G_RetrieveLab),
            new MulLanStr(LanguageLabel.UI__G_RetrieveLab));

        ResourceManager.AddButtonEvent(CanvasLabel.G_Close, () =>
        {
            AudioManager.PlayClip(AudioLabel.Close);
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.G_Flower));
        });

        // Opening G_Flower plays the bubble clip and hides C_Main. G_Special is hidden when no
        // special flower is unlocked. It is not shown again here when that count later rises.
        var gFlower = ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.G_Flower), 0, 1, 0.25f);
        gFlower.OnForwardStart += () =>
        {
            AudioManager.PlayClip(AudioLabel.Bubble);
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.C_Main));
            if (GardenManager.TotalUnlockSpecialFlower == 0)
            {
                ResourceManager.SetActive(CanvasLabel.G_Special, false);
            }
        };
        gFlower.OnBackwardStart += () =>
        {
            // On close, every flower info entry with a UIPartical animator gets the Stop trigger.
            // Entries whose Animator is null are skipped.
            foreach (var data in GardenManager.GetFlowerInfoDict())
            {
                if (data.Value.UIPartical.Animator == null)
                {
                    continue;
                }
                data.Value.UIPartical.Animator.SetTrigger("Stop");
            }
        };
        // Closing restores C_Main and resets the C_Group tween to origin, the same pair used when
        // the sign-in and minigame panels close.
        gFlower.OnBackwardFinish += () =>
        {
            ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.C_Main));
            ExtensionAnim.GetTweenCG(ResourceManager.Get(CanvasLabel.C_Group)).InOrigin = true;
        };

        // Special and Regular act as a pair of tabs. Each shows its own scroll view, hides the
        // other, and disables only its own button.
        ResourceManager.AddButtonEvent(CanvasLabel.G_Special, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ResourceManager.SetActive(CanvasLabel.G_SpecialScrr, true);
            ResourceManager.SetActive(CanvasLabel.G_RegularScrr, false);
            ResourceManager.Get<Button>(CanvasLabel.G_Special).interactable = false;
            ResourceManager.Get<Button>(CanvasLabel.G_Regular).interactable = true;
        });

        // G_Regular gets a position tween between two points read once from G_PosTraL and
        // G_PosTraR.
        ExtensionAnim.CreateTweenVec2D(ResourceManager.Get(CanvasLabel.G_Regular),
            ResourceManager.Get(CanvasLabel.G_PosTraL).position,
            ResourceManager.Get(CanvasLabel.G_PosTraR).position, 0.25f, false, true, true);

        ResourceManager.AddButtonEvent(CanvasLabel.G_Regular, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ResourceManager.SetActive(CanvasLabel.G_SpecialScrr, false);
            ResourceManager.SetActive(CanvasLabel.G_RegularScrr, true);
            ResourceManager.Get<Button>(CanvasLabel.G_Special).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.G_Regular).interactable = false;
        });

        // The panel is closed before RetriveAllFlower runs, so the G_Flower backward handlers
        // start at the same time as the retrieval.
        ResourceManager.AddButtonEvent(CanvasLabel.G_Retrieve, () =>
        {
            AudioManager.PlayClip(AudioLabel.Close);
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.G_Flower));
            GardenManager.RetriveAllFlower();
        });

        ResourceManager.AddButtonEvent(CanvasLabel.H_Close, () =>
        {
            AudioManager.PlayClip(AudioLabel.Close);
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.H_FlowerCard));
        });

        // Opening the flower card hides C_Main. Nothing in this method runs C_Main forward when
        // the card closes.
        var h_FlowerCard = ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.H_FlowerCard), 0, 1, 0.25f);
        
        h_FlowerCard.OnForwardStart += () =>
        {
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.C_Main));
        };
        
        h_FlowerCard.OnBackwardFinish += () =>
        {
            // The two child objects are found by the path "H_UIFlashLight/H_UIFlash" and
            // "H_UIFlashLight/H_UIParticleSystem" under H_Icon1, built with String.Format, so
            // renaming either child breaks the lookup.
            ExtensionComponent.SetActive(ResourceManager.Get(CanvasLabel.H_Icon1).Find(String.Format("{0}/{1}", CanvasLabel.H_UIFlashLight, CanvasLabel.H_UIFlash)), false);
            ExtensionComponent.SetActive(ResourceManager.Get(CanvasLabel.H_Icon1).Find(String.Format("{0}/{1}", CanvasLabel.H_UIFlashLight, CanvasLabel.H_UIParticleSystem)), false);
            // FlowerCardMaterialTween can be null here, for example before any card has started
            // it, so it is paused only when set.
            if (GardenManager.FlowerCardMaterialTween != null)
            {
                GardenManager.FlowerCardMaterialTween.Pause();
            }
        };

        // Planting uses GardenManager.SelectFlowerInfo, which the card code is expected to have
        // set before this button can be pressed.
        ResourceManager.AddButtonEvent(CanvasLabel.H_Icon2, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            GardenManager.PlantFlower(GardenManager.SelectFlowerInfo);
        });

        #endregion

        #region I

        // I_BlackMask is the mask that the dress room and Return handlers later change to 0.5. CG
        // is set to false on its tween right after creation.
        var iBlackMask = ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.I_BlackMask), 1, 0, 1, true, false);
        iBlackMask.CG = false;

        #endregion

        #region L

        // C_Info's tween stops at 0.9 rather than 1.
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.C_Info), 0, 0.9f, 0.25f);

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.L_MusicOnLab), new MulLanStr(LanguageLabel.UI__L_On));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.L_MusicOffLab),
            new MulLanStr(LanguageLabel.UI__L_Off));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.L_AudioOnLab), new MulLanStr(LanguageLabel.UI__L_On));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.L_AudioOffLab),
            new MulLanStr(LanguageLabel.UI__L_Off));

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.L_Tit), new MulLanStr(LanguageLabel.UI__L_Tit));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.L_UserTit), new MulLanStr(LanguageLabel.UI__L_UserTit));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.L_AudioTit),
            new MulLanStr(LanguageLabel.UI__L_AudioTit));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.L_SupportTit),
            new MulLanStr(LanguageLabel.UI__L_SupportTit));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.L_LanguageTit),
            new MulLanStr(LanguageLabel.UI__L_LanguageTit));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.L_AudioLab),
            new MulLanStr(LanguageLabel.UI__L_AudioLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.L_MusicLab),
            new MulLanStr(LanguageLabel.UI__L_MusicLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.L_ReportLab),
            new MulLanStr(LanguageLabel.UI__L_ReportLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.L_ChangeLab),
            new MulLanStr(LanguageLabel.UI__L_ChangeLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.L_CreditsLab),
            new MulLanStr(LanguageLabel.UI__L_CreditsLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.L_ShareLab),
            new MulLanStr(LanguageLabel.UI__L_ShareLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.L_ConfirmLab),
            new MulLanStr(LanguageLabel.UI__L_ConfirmLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.L_ResetLab),
            new MulLanStr(LanguageLabel.UI__L_ResetLab0));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.L_TraChiLab),
            new MulLanStr(LanguageLabel.UI__L_TraChiLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.L_SimChiLab),
            new MulLanStr(LanguageLabel.UI__L_SimChiLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.L_EnglishLab),
            new MulLanStr(LanguageLabel.UI__L_EnglishLab));

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.La_Tit), new MulLanStr(LanguageLabel.UI__La_Tit));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.La_CancelLab),
            new MulLanStr(LanguageLabel.Common__Cancel));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.La_ConfirmLab),
            new MulLanStr(LanguageLabel.Common__Confirm));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.La_Placeholder),
            new MulLanStr(LanguageLabel.UI__La_Placeholder));

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Lb_Tit), new MulLanStr(LanguageLabel.UI__Lb_Tit));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Lb_CancelLab),
            new MulLanStr(LanguageLabel.Common__Cancel));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Lb_ConfirmLab),
            new MulLanStr(LanguageLabel.Common__Confirm));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Lb_Placeholder),
            new MulLanStr(LanguageLabel.UI__Lb_Placeholder));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Lb_Placeholder0),
            new MulLanStr(LanguageLabel.UI__Lb_Placeholder0));

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Lc_CreditsContent), new MulLanStr(LanguageLabel.UI__Lc_CreditsContent));

        // The user label is filled once from the player config ID. Switching configs through
        // La_Confirm does not update it from here.
        ResourceManager.SetText(CanvasLabel.L_UserLab, ConfigManager.GetStringFormConfig(PlayerConfigLabel.ID));

        // Opening settings hides C_Main and closing restores it, with each step done in the
        // tween's own handler.
        var l_tween = ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.L_Setting), 0, 1, 0.25f);
        l_tween.OnForwardStart += () => { ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.C_Main)); };
        l_tween.OnBackwardFinish += () => { ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.C_Main)); };

        ResourceManager.SetButtonEvent(CanvasLabel.L_Confirm, () =>
        {
            AudioManager.PlayClip(AudioLabel.Close);
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.L_Setting));
        });

        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Lc_CreditsMask), 0, 1, 0.25f);
        // Closing credits runs the mask and content tweens backward and stops
        // StopPlayCreditsRoutine on the Auxiliary instance.
        ResourceManager.SetButtonEvent(CanvasLabel.Lc_CreditsMask, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Lc_CreditsMask));
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Lc_CreditsContent));
            Auxiliary.Instance.StopCoroutine(StopPlayCreditsRoutine);
        });

        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Lc_CreditsContent), 0, 1, 0.25f);
        ResourceManager.SetButtonEvent(CanvasLabel.L_CreditsBtn, () =>
        {
            ShowCredits();
            AudioManager.PlayClip(AudioLabel.ClickButton);
        });
        ResourceManager.SetButtonEvent(CanvasLabel.L_ShareBtn, () =>
        {
            IAPManager.Share();
            AudioManager.PlayClip(AudioLabel.ClickButton);
        });
        // In the editor, the share button is made non-interactable right after its handler is
        // bound.
        if (Application.isEditor)
        {
            ResourceManager.Get<Button>(CanvasLabel.L_ShareBtn).interactable = false;
        }
        ResourceManager.SetButtonEvent(CanvasLabel.L_AudioBtn, () =>
        {
            AudioManager.Instance.AudioSwitch();
            AudioManager.PlayClip(AudioLabel.ClickButton);
        });

        ResourceManager.SetButtonEvent(CanvasLabel.L_MusicBtn, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            AudioManager.Instance.MusicSwitch();
        });

        ResourceManager.SetButtonEvent(CanvasLabel.L_ReportBtn, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.Lb_Info));
        });

        ResourceManager.AddButtonEvent(CanvasLabel.L_ChangeBtn, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.La_Info));
        });

        // The reset runs only from the bubble's callback, after the user confirms. Pressing the
        // button alone changes nothing.
        ResourceManager.AddButtonEvent(CanvasLabel.L_ResetBtn, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            Bubble.Show(null, Language.GetStr(LanguageLabel.UI__L_ResetLab1),
                null, null, () => { ConfigManager.ResetConfigDocument(); });
        });

        // Each language button disables itself, turns itself orange and the other two light gray,
        // and then calls SwitchLanguage. Switching is assumed to reach OnLanguageChange, which
        // FirstInit subscribed to earlier.
        ResourceManager.SetButtonEvent(CanvasLabel.L_TraChi, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ResourceManager.Get<Button>(CanvasLabel.L_TraChi).interactable = false;
            ResourceManager.Get<Button>(CanvasLabel.L_SimChi).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.L_English).interactable = true;

            ResourceManager.Get<Button>(CanvasLabel.L_TraChi).image.color = Lib.Orange;
            ResourceManager.Get<Button>(CanvasLabel.L_SimChi).image.color = Lib.LightGray;
            ResourceManager.Get<Button>(CanvasLabel.L_English).image.color = Lib.LightGray;

            LanguageManager.SwitchLanguage(CurrentLanguage.ChineseTraditional);
        });

        ResourceManager.SetButtonEvent(CanvasLabel.L_SimChi, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ResourceManager.Get<Button>(CanvasLabel.L_TraChi).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.L_SimChi).interactable = false;
            ResourceManager.Get<Button>(CanvasLabel.L_English).interactable = true;

            ResourceManager.Get<Button>(CanvasLabel.L_TraChi).image.color = Lib.LightGray;
            ResourceManager.Get<Button>(CanvasLabel.L_SimChi).image.color = Lib.Orange;
            ResourceManager.Get<Button>(CanvasLabel.L_English).image.color = Lib.LightGray;

            LanguageManager.SwitchLanguage(CurrentLanguage.ChineseSimplified);
        });

        ResourceManager.SetButtonEvent(CanvasLabel.L_English, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ResourceManager.Get<Button>(CanvasLabel.L_TraChi).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.L_SimChi).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.L_English).interactable = false;

            ResourceManager.Get<Button>(CanvasLabel.L_TraChi).image.color = Lib.LightGray;
            ResourceManager.Get<Button>(CanvasLabel.L_SimChi).image.color = Lib.LightGray;
            ResourceManager.Get<Button>(CanvasLabel.L_English).image.color = Lib.Orange;

            LanguageManager.SwitchLanguage(CurrentLanguage.English);
        });

        // In the audit edition, the Traditional Chinese and English buttons are hidden and only
        // the Simplified Chinese button remains.
        if (Initializer.Instance.AuditEdition)
        {
            ResourceManager.SetActive(CanvasLabel.L_TraChi, false);
            ResourceManager.SetActive(CanvasLabel.L_English, false);
        }

        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.La_Info), 0, 1, 0.25f);

        ResourceManager.AddButtonEvent(CanvasLabel.La_Cancel, () =>
        {
            AudioManager.PlayClip(AudioLabel.Close);
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.La_Info));
        });

        // An ID equal to HttpManager.ID shows an identical-ID bubble. Any other text in the input
        // field is passed to SwitchConfig.
        ResourceManager.AddButtonEvent(CanvasLabel.La_Confirm, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            string id = ResourceManager.Get<InputField>(CanvasLabel.La_InputField).text;
            if (id == HttpManager.ID)
            {
                Bubble.Show(null, Language.GetStr(LanguageLabel.Common__IdenticalID));
            }
            else
            {
                Manager.SwitchConfig(id);
            }
        });

        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Lb_Info), 0, 1, 0.25f);

        ResourceManager.AddButtonEvent(CanvasLabel.Lb_Cancel, () =>
        {
            AudioManager.PlayClip(AudioLabel.Close);
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Lb_Info));
        });

        // The report is sent by HttpManager.ReportIssue. This handler does not close Lb_Info.
        ResourceManager.AddButtonEvent(CanvasLabel.Lb_Confirm, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            HttpManager.ReportIssue();
        });

        #endregion

        #region M

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.M_Tit), new MulLanStr(LanguageLabel.UI__M_Tit));

        ResourceManager.AddButtonEvent(CanvasLabel.M_Close, () =>
        {
            AudioManager.PlayClip(AudioLabel.Close);
            ExtensionAnim.TweenBacGra(ResourceManager.Get(CanvasLabel.M_Achieve));
        });

        // The achievement panel reuses the management panel's two-tween chain: the color tween is
        // captured in achieveFade before mAchieve is reassigned, and closing runs the color tween,
        // then the position tween, then restores C_Main.
        TweenRoot mAchieve = ExtensionAnim.CreateTweenGra(ResourceManager.Get(CanvasLabel.M_Achieve), new Color(0, 0, 0, 180 / 255f),
            0.5f, true);
        var achieveFade = mAchieve;
        mAchieve.OnForwardStart += () => { achieveFade.Duration = 0.5f; };
        mAchieve.OnBackwardStart += () => { achieveFade.Duration = 0.25f; };
        mAchieve.OnBackwardFinish += () => { ExtensionAnim.TweenBacVec(ResourceManager.Get(CanvasLabel.M_Achieve0)); };
        mAchieve = ExtensionAnim.CreateTweenVec2D(ResourceManager.Get(CanvasLabel.M_Achieve0),
            ResourceManager.Get(CanvasLabel.M_PosTra).position, 0.5f);
        mAchieve.OnForwardStart += () =>
        {
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.C_Main));
            ResourceManager.SetActive(CanvasLabel.M_Achieve, true);
        };
        mAchieve.OnForwardFinish += () =>
        {
            ExtensionAnim.TweenForGra(ResourceManager.Get(CanvasLabel.M_Achieve));
        };
        // Unlike the management chain, closing here deactivates both M_Achieve and M_Achieve0.
        mAchieve.OnBackwardFinish += () =>
        {
            ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.C_Main));
            ResourceManager.SetActive(CanvasLabel.M_Achieve, false);
            ResourceManager.SetActive(CanvasLabel.M_Achieve0, false);
        };

        #endregion

        #region O

        // Toast is attached to O_Toast as a script here, so Toast.Show, used by the dress room
        // handler, depends on this line having run.
        Extension.AddScript<Toast>(ResourceManager.Get(CanvasLabel.O_Toast));

        #endregion

        #region N

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.N_Lab), new MulLanStr(LanguageLabel.UI__N_Lab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.N_ConfirmLab),
            new MulLanStr(LanguageLabel.Common__Confirm));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.N_FormerPlayerButtonText),
            new MulLanStr(LanguageLabel.UI__N_FormerPlayerButtonText));

        // N_Mask's color tween goes up to 0.7058824, which is 180/255.
        ExtensionAnim.CreateTweenGra(ResourceManager.Get(CanvasLabel.N_Mask), 0, 0.7058824f, 0.25f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.N_LabBK), 0, 1, 0.25f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.N_Arrow), 0, 1, 0.25f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.N_Tutorial), 0, 1, 0.25f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.N_Confirm), 0, 1, 0.25f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.N_FormerPlayerButton), 0, 1, 0.25f);

        #endregion

        #region P

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.P_HairLab), new MulLanStr(LanguageLabel.UI__P_HairLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.P_TopLab), new MulLanStr(LanguageLabel.UI__P_TopLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.P_DressLab),
            new MulLanStr(LanguageLabel.UI__P_DressLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.P_DecaratorLab),
            new MulLanStr(LanguageLabel.UI__P_DecaratorLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.P_WingLab), new MulLanStr(LanguageLabel.UI__P_WingLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.P_ShoeLab), new MulLanStr(LanguageLabel.UI__P_ShoeLab));

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Pa_Tit), new MulLanStr(LanguageLabel.UI__Pa_Tit));

        // P_Group's tween has the reversed 1, 0 values, so P_Open runs it backward and P_Close
        // runs it forward, the same inverse as the right side panel.
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.P_Group), 1, 0, 0.25f, true, false);

        // P_Open and P_Close swap their own visibility, so only one of the two is shown at a time.
        ResourceManager.SetButtonEvent(CanvasLabel.P_Open, () =>
        {
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.P_Group));
            ExtensionAnim.TweenBacVec(ResourceManager.Get(CanvasLabel.P_SidePanel));
            ResourceManager.SetActive(CanvasLabel.P_Open, false);
            ResourceManager.SetActive(CanvasLabel.P_Close, true);
        });

        ResourceManager.SetButtonEvent(CanvasLabel.P_Close, () =>
        {
            ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.P_Group));
            ExtensionAnim.TweenForVec(ResourceManager.Get(CanvasLabel.P_SidePanel));
            ResourceManager.SetActive(CanvasLabel.P_Open, true);
            ResourceManager.SetActive(CanvasLabel.P_Close, false);
        });

        // The side panel shows P_Share once it finishes forward and hides it as soon as it starts
        // backward.
        tween = ExtensionAnim.CreateTweenVec2D(ResourceManager.Get(CanvasLabel.P_SidePanel),
            ResourceManager.Get(CanvasLabel.P_Pos).position, 0.5f, false, true);
        tween.OnForwardFinish += () =>
        {
            ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.P_Share));
        };
        tween.OnBackwardStart += () =>
        {
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.P_Share));
        };

        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.P_DressRoom), 0, 1, 0.25f);

        // Saving passes true to SaveDressDatas. Resetting and leaving are left entirely to
        // PlayerManager.Player.
        ResourceManager.SetButtonEvent(CanvasLabel.P_Save, () => { PlayerManager.Player.SaveDressDatas(true); });
        ResourceManager.SetButtonEvent(CanvasLabel.P_Reset, () => { PlayerManager.Player.ResetDressDatas(); });

        ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.P_Hair), new Vector3(1, 1, 1),
            new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true);
        ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.P_Top), new Vector3(1, 1, 1),
            new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true);
        ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.P_Dress), new Vector3(1, 1, 1),
            new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true);
        ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.P_Decarator), new Vector3(1, 1, 1),
            new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true);
        ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.P_Wing), new Vector3(1, 1, 1),
            new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true);
        ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.P_Shoe), new Vector3(1, 1, 1),
            new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true);

        // The six dress-room tabs follow the same sequence as the management tabs: scale, sibling
        // order, interactable, tab page and icon. The chosen tab gets index 5, and the Dress
        // handler uses 6.
        ResourceManager.AddButtonEvent(CanvasLabel.P_Hair, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ExtensionAnim.TweenForScale(ResourceManager.Get(CanvasLabel.P_Hair));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Top));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Dress));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Decarator));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Wing));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Shoe));

            ResourceManager.Get(CanvasLabel.P_Hair).SetSiblingIndex(5);
            ResourceManager.Get(CanvasLabel.P_Top).SetSiblingIndex(0);
            ResourceManager.Get(CanvasLabel.P_Dress).SetSiblingIndex(1);
            ResourceManager.Get(CanvasLabel.P_Decarator).SetSiblingIndex(3);
            ResourceManager.Get(CanvasLabel.P_Wing).SetSiblingIndex(4);
            ResourceManager.Get(CanvasLabel.P_Shoe).SetSiblingIndex(2);

            ResourceManager.Get<Button>(CanvasLabel.P_Hair).interactable = false;
            ResourceManager.Get<Button>(CanvasLabel.P_Top).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Dress).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Decarator).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Wing).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Shoe).interactable = true;

            ResourceManager.SetActive(CanvasLabel.Pa_HairTab, true);
            ResourceManager.SetActive(CanvasLabel.Pb_TopTab, false);
            ResourceManager.SetActive(CanvasLabel.Pc_DressTab, false);
            ResourceManager.SetActive(CanvasLabel.Pd_DecaratorTab, false);
            ResourceManager.SetActive(CanvasLabel.Pe_WingTab, false);
            ResourceManager.SetActive(CanvasLabel.Pf_ShoeTab, false);

            ResourceManager.SetActive(CanvasLabel.P_HairIcon, true);
            ResourceManager.SetActive(CanvasLabel.P_TopIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_DressIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_DecaratorIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_WingIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_ShoeIcon, false);
        });

        // The Top tab repeats the pattern with Top selected and placed at index 5.
        ResourceManager.AddButtonEvent(CanvasLabel.P_Top, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Hair));
            ExtensionAnim.TweenForScale(ResourceManager.Get(CanvasLabel.P_Top));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Dress));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Decarator));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Wing));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Shoe));

            ResourceManager.Get(CanvasLabel.P_Hair).SetSiblingIndex(0);
            ResourceManager.Get(CanvasLabel.P_Top).SetSiblingIndex(5);
            ResourceManager.Get(CanvasLabel.P_Dress).SetSiblingIndex(1);
            ResourceManager.Get(CanvasLabel.P_Decarator).SetSiblingIndex(3);
            ResourceManager.Get(CanvasLabel.P_Wing).SetSiblingIndex(4);
            ResourceManager.Get(CanvasLabel.P_Shoe).SetSiblingIndex(2);

            ResourceManager.Get<Button>(CanvasLabel.P_Hair).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Top).interactable = false;
            ResourceManager.Get<Button>(CanvasLabel.P_Dress).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Decarator).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Wing).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Shoe).interactable = true;

            ResourceManager.SetActive(CanvasLabel.Pa_HairTab, false);
            ResourceManager.SetActive(CanvasLabel.Pb_TopTab, true);
            ResourceManager.SetActive(CanvasLabel.Pc_DressTab, false);
            ResourceManager.SetActive(CanvasLabel.Pd_DecaratorTab, false);
            ResourceManager.SetActive(CanvasLabel.Pe_WingTab, false);
            ResourceManager.SetActive(CanvasLabel.Pf_ShoeTab, false);

            ResourceManager.SetActive(CanvasLabel.P_HairIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_TopIcon, true);
            ResourceManager.SetActive(CanvasLabel.P_DressIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_DecaratorIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_WingIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_ShoeIcon, false);
        });

        // The Dress tab repeats the pattern with Dress selected. It is given index 6 rather than
        // 5.
        ResourceManager.AddButtonEvent(CanvasLabel.P_Dress, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Hair));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Top));
            ExtensionAnim.TweenForScale(ResourceManager.Get(CanvasLabel.P_Dress));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Decarator));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Wing));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Shoe));

            ResourceManager.Get(CanvasLabel.P_Hair).SetSiblingIndex(0);
            ResourceManager.Get(CanvasLabel.P_Top).SetSiblingIndex(1);
            ResourceManager.Get(CanvasLabel.P_Dress).SetSiblingIndex(6);
            ResourceManager.Get(CanvasLabel.P_Decarator).SetSiblingIndex(3);
            ResourceManager.Get(CanvasLabel.P_Wing).SetSiblingIndex(4);
            ResourceManager.Get(CanvasLabel.P_Shoe).SetSiblingIndex(2);

            ResourceManager.Get<Button>(CanvasLabel.P_Hair).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Top).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Dress).interactable = false;
            ResourceManager.Get<Button>(CanvasLabel.P_Decarator).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Wing).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Shoe).interactable = true;

            ResourceManager.SetActive(CanvasLabel.Pa_HairTab, false);
            ResourceManager.SetActive(CanvasLabel.Pb_TopTab, false);
            ResourceManager.SetActive(CanvasLabel.Pc_DressTab, true);
            ResourceManager.SetActive(CanvasLabel.Pd_DecaratorTab, false);
            ResourceManager.SetActive(CanvasLabel.Pe_WingTab, false);
            ResourceManager.SetActive(CanvasLabel.Pf_ShoeTab, false);

            ResourceManager.SetActive(CanvasLabel.P_HairIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_TopIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_DressIcon, true);
            ResourceManager.SetActive(CanvasLabel.P_DecaratorIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_WingIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_ShoeIcon, false);
        });

        // The Decarator tab repeats the pattern with Decarator at index 5. In this handler Dress
        // moves to 2 and Shoe to 3.
        ResourceManager.AddButtonEvent(CanvasLabel.P_Decarator, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Hair));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Top));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Dress));
            ExtensionAnim.TweenForScale(ResourceManager.Get(CanvasLabel.P_Decarator));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Wing));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Shoe));

            ResourceManager.Get(CanvasLabel.P_Hair).SetSiblingIndex(0);
            ResourceManager.Get(CanvasLabel.P_Top).SetSiblingIndex(1);
            ResourceManager.Get(CanvasLabel.P_Dress).SetSiblingIndex(2);
            ResourceManager.Get(CanvasLabel.P_Decarator).SetSiblingIndex(5);
            ResourceManager.Get(CanvasLabel.P_Wing).SetSiblingIndex(4);
            ResourceManager.Get(CanvasLabel.P_Shoe).SetSiblingIndex(3);

            ResourceManager.Get<Button>(CanvasLabel.P_Hair).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Top).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Dress).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Decarator).interactable = false;
            ResourceManager.Get<Button>(CanvasLabel.P_Wing).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Shoe).interactable = true;

            ResourceManager.SetActive(CanvasLabel.Pa_HairTab, false);
            ResourceManager.SetActive(CanvasLabel.Pb_TopTab, false);
            ResourceManager.SetActive(CanvasLabel.Pc_DressTab, false);
            ResourceManager.SetActive(CanvasLabel.Pd_DecaratorTab, true);
            ResourceManager.SetActive(CanvasLabel.Pe_WingTab, false);
            ResourceManager.SetActive(CanvasLabel.Pf_ShoeTab, false);

            ResourceManager.SetActive(CanvasLabel.P_HairIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_TopIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_DressIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_DecaratorIcon, true);
            ResourceManager.SetActive(CanvasLabel.P_WingIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_ShoeIcon, false);
        });

        // The Wing tab repeats the pattern with Wing at index 5 and Decarator at 4.
        ResourceManager.AddButtonEvent(CanvasLabel.P_Wing, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Hair));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Top));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Dress));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Decarator));
            ExtensionAnim.TweenForScale(ResourceManager.Get(CanvasLabel.P_Wing));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Shoe));

            ResourceManager.Get(CanvasLabel.P_Hair).SetSiblingIndex(0);
            ResourceManager.Get(CanvasLabel.P_Top).SetSiblingIndex(1);
            ResourceManager.Get(CanvasLabel.P_Dress).SetSiblingIndex(2);
            ResourceManager.Get(CanvasLabel.P_Decarator).SetSiblingIndex(4);
            ResourceManager.Get(CanvasLabel.P_Wing).SetSiblingIndex(5);
            ResourceManager.Get(CanvasLabel.P_Shoe).SetSiblingIndex(3);

            ResourceManager.Get<Button>(CanvasLabel.P_Hair).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Top).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Dress).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Decarator).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Wing).interactable = false;
            ResourceManager.Get<Button>(CanvasLabel.P_Shoe).interactable = true;

            ResourceManager.SetActive(CanvasLabel.Pa_HairTab, false);
            ResourceManager.SetActive(CanvasLabel.Pb_TopTab, false);
            ResourceManager.SetActive(CanvasLabel.Pc_DressTab, false);
            ResourceManager.SetActive(CanvasLabel.Pd_DecaratorTab, false);
            ResourceManager.SetActive(CanvasLabel.Pe_WingTab, true);
            ResourceManager.SetActive(CanvasLabel.Pf_ShoeTab, false);

            ResourceManager.SetActive(CanvasLabel.P_HairIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_TopIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_DressIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_DecaratorIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_WingIcon, true);
            ResourceManager.SetActive(CanvasLabel.P_ShoeIcon, false);
        });

        // The Shoe tab sets the indices 0 to 5 in declaration order, with Shoe last.
        ResourceManager.AddButtonEvent(CanvasLabel.P_Shoe, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Hair));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Top));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Dress));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Decarator));
            ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.P_Wing));
            ExtensionAnim.TweenForScale(ResourceManager.Get(CanvasLabel.P_Shoe));

            ResourceManager.Get(CanvasLabel.P_Hair).SetSiblingIndex(0);
            ResourceManager.Get(CanvasLabel.P_Top).SetSiblingIndex(1);
            ResourceManager.Get(CanvasLabel.P_Dress).SetSiblingIndex(2);
            ResourceManager.Get(CanvasLabel.P_Decarator).SetSiblingIndex(3);
            ResourceManager.Get(CanvasLabel.P_Wing).SetSiblingIndex(4);
            ResourceManager.Get(CanvasLabel.P_Shoe).SetSiblingIndex(5);

            ResourceManager.Get<Button>(CanvasLabel.P_Hair).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Top).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Dress).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Decarator).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Wing).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.P_Shoe).interactable = false;

            ResourceManager.SetActive(CanvasLabel.Pa_HairTab, false);
            ResourceManager.SetActive(CanvasLabel.Pb_TopTab, false);
            ResourceManager.SetActive(CanvasLabel.Pc_DressTab, false);
            ResourceManager.SetActive(CanvasLabel.Pd_DecaratorTab, false);
            ResourceManager.SetActive(CanvasLabel.Pe_WingTab, false);
            ResourceManager.SetActive(CanvasLabel.Pf_ShoeTab, true);

            ResourceManager.SetActive(CanvasLabel.P_HairIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_TopIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_DressIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_DecaratorIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_WingIcon, false);
            ResourceManager.SetActive(CanvasLabel.P_ShoeIcon, true);
        });

        ResourceManager.SetButtonEvent(CanvasLabel.P_Return, () => { PlayerManager.Player.LeaveDressroom(); });

        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.P_Share), 0, 1, 0.25f);

        // P_Open and P_Share are made inactive before ShareScreenShot is queued through
        // EndOfFrameCall, so both are already hidden by the time it runs.
        ResourceManager.SetButtonEvent(CanvasLabel.P_Share, () =>
        {
            ResourceManager.SetActive(CanvasLabel.P_Open, false);
            ResourceManager.SetActive(CanvasLabel.P_Share, false);
            repeatCallUtility.EndOfFrameCall.Call(ShareScreenShot);
        });

        // Cancelling brings P_Open back and hides P_CancelShare. P_Share stays inactive until the
        // side panel runs forward again.
        ResourceManager.SetButtonEvent(CanvasLabel.P_CancelShare, () =>
        {
            ResourceManager.SetActive(CanvasLabel.P_Open, true);
            ResourceManager.SetActive(CanvasLabel.P_CancelShare, false);
        });

        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Pa_Info), 0, 1,
            0.1f);

        ResourceManager.AddButtonEvent(CanvasLabel.Pa_Close, () =>
        {
            AudioManager.PlayClip(AudioLabel.Close);
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Pa_Info));
        });

        #endregion

        #region Q

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Q_Tit), new MulLanStr(LanguageLabel.UI__Q_Tit));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Q_Placeholder),
            new MulLanStr(LanguageLabel.UI__Q_Placeholder));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Q_CommentLab),
            new MulLanStr(LanguageLabel.UI__Q_CommentLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Q_CloseLab), new MulLanStr(LanguageLabel.UI__Q_CloseLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Q_NicknameTitle),
            new MulLanStr(LanguageLabel.UI__Q_NicknameTitle));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Q_ContentTitle),
            new MulLanStr(LanguageLabel.UI__Q_ContentTitle));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Q_FriendFilterTitle),
            new MulLanStr(LanguageLabel.UI__Q_FriendFilterTitle));

        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Q_Tip), 0, 1, 0.25f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Q_CommentBK), 0, 1, 0.25f);
        // Opening and closing the comment panel, and posting, are handled by SocialManager. Q_Tip
        // and Q_CommentBK only get their tweens here.
        ResourceManager.AddButtonEvent(CanvasLabel.Q_Close, () => { SocialManager.CloseCommentPanel(); });
        ResourceManager.AddButtonEvent(CanvasLabel.Q_CommentBtn, () => { SocialManager.Comment(); });

        #endregion

        #region R

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.R_NotifyTit), new MulLanStr(LanguageLabel.UI__R_Tit));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.R_CloseLab), new MulLanStr(LanguageLabel.Common__Confirm));

        tween = ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.R_Notify0), 0, 1, 0.25f);

        // R_Notify's tween drives R_NotifyBK's scale in step with it. When it finishes closing,
        // SignManager.ShowPanels runs to show whatever sign-in panel comes next.
        tween = ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.R_Notify), 0, 1, 0.25f);
        tween.OnForwardStart += () => { ExtensionAnim.TweenForScale(ResourceManager.Get(CanvasLabel.R_NotifyBK)); };
        tween.OnBackwardStart += () => { ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.R_NotifyBK)); };
        tween.OnBackwardFinish += () => { SignManager.ShowPanels(); };

        ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.R_NotifyBK), 0, 1, 0.25f);

        // Closing only runs R_Notify backward. The scale-down and the follow-up ShowPanels come
        // from that tween's handlers above.
        ResourceManager.AddButtonEvent(CanvasLabel.R_Close,
            () => { tween = ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.R_Notify)); });

        #endregion

        #region S

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.S_Tit), new MulLanStr(LanguageLabel.UI__S_Tit));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.S_CloseLab), new MulLanStr(LanguageLabel.Common__Confirm));

        ExtensionAnim.CreateTweenScale(ResourceManager.Get(CanvasLabel.S_RankPanel), 0, 1, 0.25f);

        // S_RankBK's tween drives S_RankPanel's scale the same way R_Notify drives R_NotifyBK.
        tween = ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.S_RankBK), 0, 1, 0.25f);
        tween.OnForwardStart += () => { ExtensionAnim.TweenForScale(ResourceManager.Get(CanvasLabel.S_RankPanel)); };
        tween.OnBackwardStart += () => { ExtensionAnim.TweenBacScale(ResourceManager.Get(CanvasLabel.S_RankPanel)); };

        ResourceManager.AddButtonEvent(CanvasLabel.S_Close, () => { SocialManager.CloseRankPanel(); });

        #endregion

        #region T

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.T_ConfirmLab), new MulLanStr(LanguageLabel.Common__Confirm));

        ResourceManager.SetSprite(CanvasLabel.T_InputField,
            ResourceManager.LoadSprite(ResourceLabel.Expression_InputField, Folder.Scene));

        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.T_NickName), 0, 1, 0.25f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.T_NickNameBK), 0, 1, 0.25f);

        // T_Confirm, T_Close and T_Random delegate to NickNameManager for resetting the name,
        // closing the panel and picking a random name.
        ResourceManager.AddButtonEvent(CanvasLabel.T_Confirm, () => { NickNameManager.ResetNickName(); });

        ResourceManager.AddButtonEvent(CanvasLabel.T_Close, () =>
        {
            AudioManager.PlayClip(AudioLabel.Close);
            NickNameManager.CloseNickNameSettingPanel();
        });
        ResourceManager.AddButtonEvent(CanvasLabel.T_Random, () =>
        {
            AudioManager.PlayClip(AudioLabel.Close);
            NickNameManager.SetRandomName();
        });

        #endregion

        #region U

        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.U_LoadingPanel), 1, 0, 1, true, false);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.U_Group), 0, 1, 0.5f);
        // The loading icon gets an Euler tween toward -360 on Z with a linear curve. With Repeat
        // set and StartForward called here, it keeps turning from startup.
        var uIcon = ExtensionAnim.CreateTweenEuler(ResourceManager.Get(CanvasLabel.U_Icon), new Vector3(0, 0, -360), 1.25f, false, true, true, Curve.Linear);
        uIcon.Repeat = true;
        uIcon.StartForward();

        #endregion

        #region V

        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.V_BlackMask), 1, 0, 0.25f, true, false);

        #endregion

        #region X

        // Two sprites are loaded by fixed names from Folder.Scene. The expression sprites below
        // use ResourceLabel constants.
        ResourceManager.Get<Image>(CanvasLabel.X_CreateChest).sprite = ResourceManager.LoadSprite("宝箱", Folder.Scene);
        ResourceManager.Get<ImagePlus>(CanvasLabel.X_CurrentInfoImagePlus).sprite = ResourceManager.LoadSprite("Expression", Folder.Scene);
        ResourceManager.SetSprite(CanvasLabel.X_SendPublicMessage, ResourceManager.LoadSprite(ResourceLabel.Expression_SendPublicMessage, Folder.Scene));
        ResourceManager.SetSprite(CanvasLabel.X_CryFace, ResourceManager.LoadSprite(ResourceLabel.Expression_CryFace, Folder.Scene));
        ResourceManager.SetSprite(CanvasLabel.X_ChagrinFace, ResourceManager.LoadSprite(ResourceLabel.Expression_ChagrinFace, Folder.Scene));
        ResourceManager.SetSprite(CanvasLabel.X_HappyFace, ResourceManager.LoadSprite(ResourceLabel.Expression_HappyFace, Folder.Scene));
        ResourceManager.SetSprite(CanvasLabel.X_SurpriseFace, ResourceManager.LoadSprite(ResourceLabel.Expression_SurpriseFace, Folder.Scene));
        ResourceManager.SetSprite(CanvasLabel.X_InputField, ResourceManager.LoadSprite(ResourceLabel.Expression_InputField, Folder.Scene));
        ResourceManager.SetSprite(CanvasLabel.X_HopeFace, ResourceManager.LoadSprite(ResourceLabel.Expression_HopeFace, Folder.Scene));
        ResourceManager.SetSprite(CanvasLabel.X_SweatFace, ResourceManager.LoadSprite(ResourceLabel.Expression_SweatFace, Folder.Scene));
        ResourceManager.SetSprite(CanvasLabel.X_OgleFace, ResourceManager.LoadSprite(ResourceLabel.Expression_OgleFace, Folder.Scene));
        ResourceManager.SetSprite(CanvasLabel.X_Expression, ResourceManager.LoadSprite(ResourceLabel.Expression_Expression, Folder.Scene));
        ResourceManager.SetSprite(CanvasLabel.X_BlueFace, ResourceManager.LoadSprite(ResourceLabel.Expression_BlueFace, Folder.Scene));

        ResourceManager.SetButtonEvent(CanvasLabel.X_CreateChest, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ChestManager.OpenCreateChestPanel();
        });

        ResourceManager.SetButtonEvent(CanvasLabel.X_Quit, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            SFSManager.GardenSmartFox.PlazaRoomController.LeavePlazaRoom();
        });

        // The input is cleared only when SendPublicMessage returns true. A failed send keeps the
        // typed text.
        ResourceManager.SetButtonEvent(CanvasLabel.X_SendPublicMessage, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            if (SFSManager.GardenSmartFox.PlazaRoomController.SendPublicMessage(ResourceManager.Get<InputField>(CanvasLabel.X_InputField).text))
            {
                ResourceManager.Get<InputField>(CanvasLabel.X_InputField).text = string.Empty;
            }
        });

        // The expression grid is opened and closed through OpenExpressionGrid and
        // CloseExpressionGrid. Tapping X_Mask closes it.
        ResourceManager.AddButtonEvent(CanvasLabel.X_Expression, () =>
        {
            OpenExpressionGrid();
        });

        ResourceManager.AddButtonEvent(CanvasLabel.X_Mask, () =>
        {
            CloseExpressionGrid();
        });

        // Each face button sends its own ExpressionID to the plaza room controller and then closes
        // the grid.
        ResourceManager.AddButtonEvent(CanvasLabel.X_BlueFace, () =>
        {
            SFSManager.GardenSmartFox.PlazaRoomController.SendExpression(ExpressionID.郁闷);
            CloseExpressionGrid();
        });
        ResourceManager.AddButtonEvent(CanvasLabel.X_SweatFace, () =>
        {
            SFSManager.GardenSmartFox.PlazaRoomController.SendExpression(ExpressionID.汗颜);
            CloseExpressionGrid();
        });
        ResourceManager.AddButtonEvent(CanvasLabel.X_SurpriseFace, () =>
        {
            SFSManager.GardenSmartFox.PlazaRoomController.SendExpression(ExpressionID.惊讶);
            CloseExpressionGrid();
        });
        ResourceManager.AddButtonEvent(CanvasLabel.X_HappyFace, () =>
        {
            SFSManager.GardenSmartFox.PlazaRoomController.SendExpression(ExpressionID.开心);
            CloseExpressionGrid();
        });
        ResourceManager.AddButtonEvent(CanvasLabel.X_CryFace, () =>
        {
            SFSManager.GardenSmartFox.PlazaRoomController.SendExpression(ExpressionID.哭);
            CloseExpressionGrid();
        });
        ResourceManager.AddButtonEvent(CanvasLabel.X_HopeFace, () =>
        {
            SFSManager.GardenSmartFox.PlazaRoomController.SendExpression(ExpressionID.期待);
            CloseExpressionGrid();
        });
        ResourceManager.AddButtonEvent(CanvasLabel.X_OgleFace, () =>
        {
            SFSManager.GardenSmartFox.PlazaRoomController.SendExpression(ExpressionID.色咪咪);
            CloseExpressionGrid();
        });
        ResourceManager.AddButtonEvent(CanvasLabel.X_ChagrinFace, () =>
        {
            SFSManager.GardenSmartFox.PlazaRoomController.SendExpression(ExpressionID.委屈);
            CloseExpressionGrid();
        });

        ResourceManager.SetButtonEvent(CanvasLabel.X_OpenInfo, () =>
        {
            ResourceManager.SetActive(CanvasLabel.X_CurrentInfo, false);
            ResourceManager.SetActive(CanvasLabel.X_InfoBK, true);
            // After swapping to the full info view, X_Info's layout rebuild is deferred with
            // DelayCall's value of 1 instead of being requested in the same call.
            Auxiliary.Instance.DelayCall(() =>
            {
                LayoutRebuilder.MarkLayoutForRebuild(ResourceManager.Get<RectTransform>(CanvasLabel.X_Info));
            }, 1);
        });

        ResourceManager.SetButtonEvent(CanvasLabel.X_CloseInfo, () =>
        {
            ResourceManager.SetActive(CanvasLabel.X_CurrentInfo, true);
            ResourceManager.SetActive(CanvasLabel.X_InfoBK, false);
        });

        #endregion

        #region Y

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Y_Tit), new MulLanStr(LanguageLabel.UI__Yb_Tit));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Y_BtnLab), new MulLanStr(LanguageLabel.Common__Confirm));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Yb_Tit), new MulLanStr(LanguageLabel.UI__Yb_Tit));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Yb_Desc), new MulLanStr(LanguageLabel.UI__Yb_LuckyDesc));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Yb_BtnLab), new MulLanStr(LanguageLabel.Common__Confirm));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Yb_SliderTit), new MulLanStr(LanguageLabel.UI__Yb_SliderTit));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Yb_ToggleLab0), new MulLanStr(LanguageLabel.UI__Yb_Lucky));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Yb_ToggleLab1), new MulLanStr(LanguageLabel.UI__Yb_GuessColor));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Yb_ToggleLab2), new MulLanStr(LanguageLabel.UI__Yb_GuessNumber));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Ya_BtnLab), new MulLanStr(LanguageLabel.Common__Confirm));

        ResourceManager.SetSprite(CanvasLabel.Y_InputField, ResourceManager.LoadSprite(ResourceLabel.Expression_InputField, Folder.Scene));
        ResourceManager.SetSprite(CanvasLabel.Yb_InputField, ResourceManager.LoadSprite(ResourceLabel.Expression_InputField, Folder.Scene));

        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Y_Tip), 0, 1, 0.5f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Y_Chest), 0, 1, 0.25f);

        ResourceManager.Get<Image>(CanvasLabel.Ya_Icon).sprite = ResourceManager.LoadSprite("钻石", Folder.Atlas);

        // The slider, input field and three toggles report every value change straight to
        // ChestManager's handlers. No filtering is done here.
        ResourceManager.Get<Slider>(CanvasLabel.Yb_Slider).onValueChanged.AddListener(ChestManager.OnSliderValueChange);
        ResourceManager.Get<InputField>(CanvasLabel.Yb_InputField).onValueChanged.AddListener(ChestManager.OnInputValueChange);

        ResourceManager.SetButtonEvent(CanvasLabel.Y_Close, () =>
        {
            AudioManager.PlayClip(AudioLabel.Close);
            ChestManager.CloseCreateChestPanel();
        });

        ResourceManager.Get<Toggle>(CanvasLabel.Yb_Toggle0).onValueChanged.AddListener(ChestManager.OnLuckyToggle);
        ResourceManager.Get<Toggle>(CanvasLabel.Yb_Toggle1).onValueChanged.AddListener(ChestManager.OnColorToggle);
        ResourceManager.Get<Toggle>(CanvasLabel.Yb_Toggle2).onValueChanged.AddListener(ChestManager.OnNumberToggle);

        ResourceManager.SetButtonEvent(CanvasLabel.Yb_Btn, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            ChestManager.CreateChest();
        });

        ResourceManager.SetButtonEvent(CanvasLabel.Y_Btn, () =>
        {
            AudioManager.PlayClip(AudioLabel.Close);
            // The award request passes the raw Y_InputField text to PlazaRoomChest.SelectedChest,
            // which must be set before this button is used.
            PlazaRoomChest.SelectedChest.GetAward(ResourceManager.Get<InputField>(CanvasLabel.Y_InputField).text);
        });

        ResourceManager.SetButtonEvent(CanvasLabel.Ya_Btn, () =>
        {
            ChestManager.CloseCreateChestPanel();
        });

        #endregion

        #region Z

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Z_CreateLab), new MulLanStr(LanguageLabel.UI__Z_CreateLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Z_CloseLab), new MulLanStr(LanguageLabel.Common__Close));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Z_InfoLab0), new MulLanStr(LanguageLabel.UI__Z_InfoLab0));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Z_InfoLab1), new MulLanStr(LanguageLabel.UI__Z_InfoLab1));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Z_InfoLab2), new MulLanStr(LanguageLabel.UI__Z_InfoLab2));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Z_InfoLab3), new MulLanStr(LanguageLabel.UI__Z_InfoLab3));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Z_InfoLab4), new MulLanStr(LanguageLabel.UI__Z_InfoLab4));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Z_InfoLab5), new MulLanStr(LanguageLabel.UI__Z_InfoLab5));

        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Z_BK), 0, 1, 0.25f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.Z_Tip), 0, 1, 0.25f);

        ResourceManager.SetButtonEvent(CanvasLabel.Z_Create, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            PlazaRoomManager.OpenCreateRoomPanel();
        });
        ResourceManager.SetButtonEvent(CanvasLabel.Z_Close, () =>
        {
            AudioManager.PlayClip(AudioLabel.Close);
            PlazaRoomManager.CloseJoinRoomPanel();
        });
        // Each press flips the create-by-me filter according to PlazaRoomManager.FilterFlag, so
        // two presses return it to its first state.
        ResourceManager.SetButtonEvent(CanvasLabel.Z_InfoImg50, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            if (PlazaRoomManager.FilterFlag)
            {
                PlazaRoomManager.DisableCreateByMeFilter();
            }
            else
            {
                PlazaRoomManager.EnableCreateByMeFilter();
            }
        });

        #endregion

        #region AA

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.AA_Lab), new MulLanStr(LanguageLabel.UI__AA_Lab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.AA_BtnLab), new MulLanStr(LanguageLabel.UI__AA_BtnLab));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.AAa_Tit), new MulLanStr(LanguageLabel.UI__AAa_Tit));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.AAb_Tit), new MulLanStr(LanguageLabel.UI__AAb_Tit));

        ResourceManager.SetSprite(CanvasLabel.AA_InputField, ResourceManager.LoadSprite(ResourceLabel.Expression_InputField, Folder.Scene));

        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.AA_Tip), 0, 1, 0.25f);
        ExtensionAnim.CreateTweenCG(ResourceManager.Get(CanvasLabel.AA_CreatePlazaRoom), 0, 1, 0.25f);

        ResourceManager.SetButtonEvent(CanvasLabel.AA_Close, () =>
        {
            AudioManager.PlayClip(AudioLabel.Close);
            PlazaRoomManager.CloseCreateRoomPanel();
        });
        // The input is cleared only after CreateRoom returns, so anything CreateRoom reads from
        // AA_InputField still holds the typed text.
        ResourceManager.SetButtonEvent(CanvasLabel.AA_Btn, () =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            PlazaRoomManager.CreateRoom();
            ResourceManager.Get<InputField>(CanvasLabel.AA_InputField).text = string.Empty;
        });

        #endregion

        AlertPanel.Init();

        // K_Tit uses best fit with a maximum font size of 21.
        ResourceManager.Get<Text>(CanvasLabel.K_Tit).resizeTextForBestFit = true;
        ResourceManager.Get<Text>(CanvasLabel.K_Tit).resizeTextMaxSize = 21;

        /* Setting Up */
        if (!TutorialManager.NewplayerTutorial)
        {
            // The minigame label is set here only when the new-player tutorial is not active.
            SetEnterMinigameGameLabel();
        }
        // Resetting C_Group, F_Manage and F_Manage0 to origin and deactivating F_Manage leaves the
        // management panel closed at startup, so the first open runs its chain from the starting
        // state.
        ExtensionAnim.GetTweenCG(ResourceManager.Get(CanvasLabel.C_Group)).InOrigin = true;

        ExtensionAnim.GetTweenGra(ResourceManager.Get(CanvasLabel.F_Manage)).InOrigin = true;
        ResourceManager.SetActive(CanvasLabel.F_Manage, false);
        ExtensionAnim.GetTweenVec(ResourceManager.Get(CanvasLabel.F_Manage0)).InOrigin = true;
    }

    #endregion
}
