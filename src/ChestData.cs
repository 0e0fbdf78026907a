/*
 * Builds one chest record from a SmartFox object sent by the server. It copies the chest's
 * counters, owner, activation time and type, and works out a world position. The first
 * construction reads a default chest position from a scene resource and caches it in static
 * fields. Every position, whether default or parsed, is shifted by the same static offset.
 */
using System;
using Sfs2X.Entities.Data;
using UnityEngine;

public class ChestData
{
    /// <summary>
    /// ChestManager compares the current room's ID with this value, so chests owned in this room
    /// are not recorded for refund.
    /// </summary>
    public static int SystemRoomDatabaseID = 1;

    public int Value;

    /// <summary>
    /// <para>数据库</para>
    /// </summary>
    public int Round;

    /// <summary>
    /// <para>数据库</para>
    /// </summary>
    public int RemainValue;

    /// <summary>
    /// <para>数据库</para>
    /// </summary>
    public int RemainRound;

    public int DatabaseRoomID;

    /// <summary>
    /// *唯一标识数。
    /// </summary>
    public long ID;

    /// <summary>
    /// *由启动者进行赋值。
    /// </summary>
    public long Owner;

    public DateTime ActivatedTime;

    public ChestType ChestType;

    public Vector3 Position;

    private static Vector3 ChestOffset = new Vector3(0f, 0, 0.079915f);

    private static bool Initialized = false;

    private static Vector3 DefaultPosition;

    public ChestData(ISFSObject arg)
    {
        // The default position is looked up lazily on first construction, so the resource it reads
        // must already be registered by then.
        if (!Initialized) { Initialize(); }

        ID = arg.GetLong(gd_chest.ID);
        Value = arg.GetInt(gd_chest.Value);
        Round = arg.GetInt(gd_chest.Round);
        RemainValue = arg.GetInt(gd_chest.RemainValue);
        RemainRound = arg.GetInt(gd_chest.RemainRound);
        DatabaseRoomID = arg.GetInt(gd_chest.DatabaseRoomID);
        Owner = arg.GetLong(gd_chest.Owner);
        // The server sends the activation time as a long count of seconds, and it is converted
        // through its string form.
        ActivatedTime = DateUtil.GetTimeFromSeconds(arg.GetLong(gd_chest.ActivatedTime).ToString());
        ChestType = (ChestType)arg.GetInt(gd_chest.Type);
        // The default position is computed up front because both the missing-key branch and the
        // "null" branch fall back to it.
        Vector3 defaultPosition = DefaultPosition + ChestOffset;
        if (arg.ContainsKey(gd_chest.Position))
        {
            var positionStr = arg.GetUtfString(gd_chest.Position);
            // A literal "null" string is treated the same as a missing position key.
            if (positionStr == "null") Position = defaultPosition;
            else Position = DataParse.ToVector(arg.GetUtfString(gd_chest.Position)) + ChestOffset;
        }
        else { Position = defaultPosition; }
    }

    /// <summary>
    /// Sets the flag before the lookup, so the lookup runs at most once per process.
    /// </summary>
    private static void Initialize()
    {
        Initialized = true;
        DefaultPosition = ResourceManager.Get(PlazaRoomLabel.PlazaRoomChestPos, true).position;
    }
}
