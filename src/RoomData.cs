/*
 * Holds one room's settings, read from a server data object by short single-letter keys, with the
 * start and end seconds converted to DateTime values. Rooms compare equal by ID alone, and the
 * hash code uses only the ID to match. A room with ID 1 is flagged as a system room and reports a
 * fixed remaining time.
 */
using System;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

public class RoomData {
	static string IDLabel = "i";
	static string OwnerLabel = "o";
	static string	DurationLabel = "d";
	static string MaxPlayerLabel = "m";
	static string	NameLabel = "n";
	static string	StartTimeLabel = "s";
	static string	EndTimeLabel = "e";

	public int		ID;
	public int Duration;
	public int MaxPlayer;
	public long Owner;
	public bool IsSystemRoom;
	public string Name;
	public DateTime StartTime;
	public DateTime EndTime;

	public RoomData(ISFSObject arg) {
		ID = arg.GetInt(IDLabel);
		Owner = arg.GetLong(OwnerLabel);
		Duration = arg.GetInt(DurationLabel);
		MaxPlayer = arg.GetInt(MaxPlayerLabel);
		Name = arg.GetUtfString(NameLabel);
		// The long seconds value is passed to DateUtil.GetTimeFromSeconds as text.
		StartTime = DateUtil.GetTimeFromSeconds(arg.GetLong(StartTimeLabel).ToString());
		EndTime = DateUtil.GetTimeFromSeconds(arg.GetLong(EndTimeLabel).ToString());
		if(ID == 1) {
			IsSystemRoom = true;
		}
	}

	public TimeSpan RemainTime {
		get {
			if(IsSystemRoom) {
				// A system room always reports a constant one day, whatever its end time.
				return new TimeSpan(1, 0, 0, 0);
			}
			else {
				// The result goes negative once the end time has passed: an EndTime of 10:00
				// checked at 10:05 gives minus five minutes.
				return EndTime.Subtract(DateTime.Now);
			}
		}
	}

	public PlazaRoomItem CreateItem() {
		PlazaRoomItem item = ResourceManager.Get(ResourceLabel.PlazaRoomItem, Folder.UI, false, ResourceManager.Get(CanvasLabel.Z_Grid), false, ObjType.PlazaRoomItem, typeof(PlazaRoomItem) ).GetComponent<PlazaRoomItem>();
		item.Init();
		return item;
	}

	public static bool operator ==(RoomData r1, RoomData r2) {
		// If either side is null, the two are equal only when both are null.
		if(ReferenceEquals(r1, null) || ReferenceEquals(r2, null)) {
			return ReferenceEquals(r1, r2);
		}
		if(r1.ID == r2.ID) {
			return true;
		}
		return false;
	}

	public static bool operator !=(RoomData r1, RoomData r2) {
		return !(r1 == r2);
	}

	public override bool Equals(object obj) {
		return this == (RoomData)obj;
	}
	
	public override int GetHashCode() {
		return ID.GetHashCode();
	}
}
