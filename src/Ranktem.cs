/*
 * Shows one leaderboard row and lets the player visit the listed entry. InitAtOnce caches the
 * children named in RanktemLabel, copies the visit cost text and wires the visit button. Reset
 * fills the row for one rank, and Visit closes the rank panel and travels to that entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MaterialUI;

/// <summary>
/// Each value must match the name of a child object that CompileDic collects under the row.
/// </summary>
public class RanktemLabel
{
    public static string Title = "Title";
    public static string TitleBK = "TitleBK";
    public static string VisitText = "VisitText";
    public static string PraiseText = "PraiseText";
    public static string VisitBtn = "VisitBtn";
    public static string ContentText = "ContentText";
}

public class Ranktem : Regist
{
    public Text Title;
    public Text VisitText;
    public Text PraiseText;
    public Text ContentText;

    public Image TitleBK;

    public Button VisitBtn;

    public int Rank;
    public int Praise;
    public string SerialNumber;

    public override bool InitAtOnce()
    {
        // When the base call returns true, this returns at once without looking up the children or
        // adding handlers again.
        if (base.InitAtOnce()) return true;

        Dictionary<string, Transform> components = new Dictionary<string, Transform>();
        Auxiliary.CompileDic(transform, components);

        Title = components[RanktemLabel.Title].GetComponent<Text>();
        TitleBK = components[RanktemLabel.TitleBK].GetComponent<Image>();
        VisitText = components[RanktemLabel.VisitText].GetComponent<Text>();
        PraiseText = components[RanktemLabel.PraiseText].GetComponent<Text>();
        VisitBtn = components[RanktemLabel.VisitBtn].GetComponent<Button>();
        ContentText = components[RanktemLabel.ContentText].GetComponent<Text>();

        VisitText.text = ResourceManager.Get<Text>(CanvasLabel.C_CostLab).text;
        VisitBtn.onClick.AddListener(Visit);

        // The cost text is copied again on every level change, so the visit price stays in step
        // with the canvas label.
        Manager.OnLevelChange += (level) =>
        {
            VisitText.text = ResourceManager.Get<Text>(CanvasLabel.C_CostLab).text;
        };

        return false;
    }

    public void Visit()
    {
        SocialManager.CloseRankPanel();
        SocialManager.RecordRankPanel();

        // Passes the player's own serial number together with the serial number of the ranked
        // entry.
        VisitManager.Visit(ConfigSource.SerialNumber, SerialNumber);
    }

    /// <summary>
    /// rank and praise must parse as integers, or int.Parse throws FormatException, and
    /// serialNumber needs at least four characters; "12345678" is shown as "******5678".
    /// </summary>
    public void Reset(string rank, string praise, string serialNumber)
    {
        Rank = int.Parse(rank);
        Praise = int.Parse(praise);
        SerialNumber = serialNumber;

        Title.text = rank;
        PraiseText.text = praise;
        ContentText.text = "******"+ serialNumber.Substring(serialNumber.Length - 4);

        // Ranks 1, 2 and 3 each get their own colour, and every other rank uses the normal colour.
        if (Rank == 1)
            TitleBK.color = Lib.FirstRank;
        else if (Rank == 2)
            TitleBK.color = Lib.SecondRank;
        else if (Rank == 3)
            TitleBK.color = Lib.ThirdRank;
        else
            TitleBK.color = Lib.NormalRank;

        // Hides the visit button on the row that belongs to the current player.
        if(SerialNumber == HttpManager.SerialNumber)
            VisitBtn.SetActive(false);
    }
}
