/*
 * Builds one row of the plaza room list and joins that room when its button is clicked. The
 * parameterless Init looks up the child Text, Image and Button components by name once and caches
 * them in the public fields. Init(RoomData) depends on those fields, so it must run after that
 * lookup; it fills the row and rebinds the button. RefreshStatus can be called again later to
 * switch the row between open and full and to recolour the status from the room's remaining time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MaterialUI;

public class PlazaRoomItem : MonoBehaviour
{
    public bool Inited;

    public RoomData RoomData;

    public Text ID;
    public Text Name;
    public Text Status;
    public Text Duration;
    public Text People;
    public Text ButtonLab;

    public Image SystemIconBK;

    public Button Button;

    public void Init()
    {
        // The Inited flag makes repeat calls return early, so the child lookup runs at most once
        // per row.
        if (Inited) return;
        Inited = true;

        Dictionary<string, Transform> components = new Dictionary<string, Transform>();
        Auxiliary.CompileDic(transform, components);

        // The dictionary indexer throws KeyNotFoundException if a child with the expected name is
        // missing from the hierarchy.
        ID = components[PlazaRoomItemLabel.ID].GetComponent<Text>();
        Name = components[PlazaRoomItemLabel.Name].GetComponent<Text>();
        Status = components[PlazaRoomItemLabel.Status].GetComponent<Text>();
        Duration = components[PlazaRoomItemLabel.Duration].GetComponent<Text>();
        People = components[PlazaRoomItemLabel.People].GetComponent<Text>();
        SystemIconBK = components[PlazaRoomItemLabel.SystemIconBK].GetComponent<Image>();
        Button = components[PlazaRoomItemLabel.Btn].GetComponent<Button>();
        ButtonLab = components[PlazaRoomItemLabel.BtnLab].GetComponent<Text>();
    }

    /// <summary>
    /// Returns the same row so the call can be chained, and may be called again to show a different
    /// room.
    /// </summary>
    public PlazaRoomItem Init(RoomData roomData)
    {
        RoomData = roomData;

        // System rooms hide the numeric ID and show the system icon in its place; other rooms show
        // the ID as text.
        if (RoomData.IsSystemRoom)
        {
            ID.SetActive(false);
            SystemIconBK.SetActive(true);
        }
        else
        {
            ID.SetActive(true);
            SystemIconBK.SetActive(false);

            ID.text = RoomData.ID.ToString();
        }

        if (RoomData.IsSystemRoom)
        {
            LanguageManager.Add(Name, new MulLanStr(LanguageLabel.UI__Z_SystemRoomName));
        }
        else
        {
            Name.text = RoomData.Name;
        }
        if (RoomData.IsSystemRoom)
        {
            LanguageManager.Add(Duration, new MulLanStr(LanguageLabel.UI__Z_Permanent));
        }
        else
        {
            Duration.text = RoomData.Duration.ToString();
        }

        // A newly filled row always starts as available; RefreshStatus(false) is the way to mark
        // it full.
        RefreshStatus(true);

        // Clearing the listeners first matters when a row is refilled, otherwise one click would
        // also join every room it showed before.
        Button.onClick.RemoveAllListeners();
        Button.onClick.AddListener(() => OnJoinBtnClick(roomData));

        return this;
    }

    /// <summary>
    /// Setting Button.image.material to null restores the default look, and the gray material marks
    /// a full room.
    /// </summary>
    public void RefreshStatus(bool available)
    {
        if (available)
        {
            LanguageManager.Add(People,new MulLanStr(LanguageLabel.UI__Z_Available));
            People.color = Lib.RoomRunning;

            Button.image.material = null;
            LanguageManager.Add(ButtonLab, new MulLanStr(LanguageLabel.UI__Z_Join));
        }
        else
        {
            LanguageManager.Add(People, new MulLanStr(LanguageLabel.UI__Z_Full));
            People.color = Lib.RoomClosing;

            Button.image.material = Lib.GrayMat;
            LanguageManager.Add(ButtonLab, new MulLanStr(LanguageLabel.UI__Z_Full));
        }

        // The status reads Running only above ten minutes: 10.5 remaining minutes gives Running,
        // while exactly 10 gives Closing.
        if (RoomData.RemainTime.TotalMinutes > 10)
        {
            LanguageManager.Add(Status, new MulLanStr(LanguageLabel.UI__Z_Running));

            Status.color = Lib.RoomRunning;
        }
        else
        {
            LanguageManager.Add(Status, new MulLanStr(LanguageLabel.UI__Z_Closing));

            Status.color = Lib.RoomClosing;
        }
    }

    /// <summary>
    /// Plays the click sound first, then starts entering the room locally, then sends the join
    /// event with the room's ID.
    /// </summary>
    public static void OnJoinBtnClick(RoomData roomData)
    {
        AudioManager.PlayClip(AudioLabel.ClickButton);
        SFSManager.GardenSmartFox.PlazaRoomController.BeginEnterPlazaRoom(roomData);
        SFSManager.GardenSmartFox.EventManager.PlazaRoomEvent.JoinPlazaRoom(roomData.ID);
    }
}
