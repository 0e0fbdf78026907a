/*
 * Local record for one chest: its room, whether the award was received, optionally the guesses
 * left and optionally the last system-chest activation. It round-trips through a '|'-separated
 * string, ChestID|DatabaseRoomID|Received[|RemainGuessAmt[|LastActivatedTime]], that is stored in
 * the player config.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public class ChestOperateData
{
    public long ChestID;
    public bool Received;
    public int DatabaseRoomID;
    public int? RemainGuessAmt;
    public DateTime? LastActivatedTime;

    public ChestOperateData(string datastr)
    {   
        string[] datas = datastr.Split(new char[] { '|' });
        ChestID = long.Parse(datas[0]);
        DatabaseRoomID = int.Parse(datas[1]);
        Received = int.Parse(datas[2]).ToBool();
        // Trailing fields are optional. For example, "42|7|1|0" sets RemainGuessAmt to 0 and
        // leaves LastActivatedTime null.
        if (datas.Length > 3) RemainGuessAmt = int.Parse(datas[3]);
        if (datas.Length > 4) LastActivatedTime = DateTime.Parse(datas[4]);
    }

    public ChestOperateData(bool received, long chestID, int databaseRoomID)
    {
        Received = received;
        ChestID = chestID;
        DatabaseRoomID = databaseRoomID;
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(ChestID);
        builder.Append("|" + DatabaseRoomID);
        builder.Append("|" + Received.ToInt());
        if (RemainGuessAmt != null) builder.Append("|" + RemainGuessAmt);
        // The date is written with the default DateTime formatting and read back by DateTime.Parse
        // in the constructor.
        if (LastActivatedTime != null) builder.Append("|" + LastActivatedTime);
        return builder.ToString();
    }
}
