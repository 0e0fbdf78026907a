/*
 * Routes each extension response received by the main SmartFox client to the matching handler on
 * the shared PlazaRoomEvent object. The constructor stores the SFSEventManager and subscribes
 * OnExtensionResponse, so dispatching starts as soon as an instance exists. Each response carries
 * a command string that is compared in turn against the hash string of each PlazaRoomRep value.
 * The first match calls one handler with the unchanged event, and a command that matches none
 * throws.
 */
using Sfs2X.Core;
using System;

public class EventDispatcher
{
    /// <summary>
    /// Supplies both the GardenSmartFox client used for the subscription and the PlazaRoomEvent
    /// object that receives every dispatched response.
    /// </summary>
    public SFSEventManager SFSEventManager;

    public EventDispatcher(SFSEventManager eventManager)
    {
        this.SFSEventManager = eventManager;
        // The listener goes through the manager's client, so eventManager must already hold a
        // created SmartFox instance when the constructor runs.
        this.SFSEventManager.GardenSmartFox.SmartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, this.OnExtensionResponse);
    }

    public void OnExtensionResponse(BaseEvent baseEvent)
    {
        // The command is read from the event's parameter table and turned into a string so that it
        // can be compared with GetHashString values.
        string cmd = baseEvent.Params[SFSLabel.DefaultCommand].ToString();
        // Branches are tested top to bottom. For example, a command equal to
        // PlazaRoomRep.OtherExitRoom.GetHashString() fails sixteen comparisons before
        // OnOtherExitRoom runs.
        if (cmd == PlazaRoomRep.JoinRoomError.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.OnJoinPlazaRoomError(baseEvent);
        }
        else if (cmd == PlazaRoomRep.JoinRoomSucceed.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.OnJoinPlazaRoomSucceed(baseEvent);
        }
        else if (cmd == PlazaRoomRep.CreateRoomError.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.OnCreateRoomError(baseEvent);
        }
        else if (cmd == PlazaRoomRep.CreateRoomSucceed.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.OnCreateRoomSucceed(baseEvent);
        }
        else if (cmd == PlazaRoomRep.ReceiveInfo.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.OnReceiveInfo(baseEvent);
        }
        else if (cmd == PlazaRoomRep.ActivateDefaultChest.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.OnActivateDefaultChest(baseEvent);
        }
        else if (cmd == PlazaRoomRep.CreateChestError.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.OnCreateChestError(baseEvent);
        }
        else if (cmd == PlazaRoomRep.CreateChestSucceed.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.OnCreateChestSucceed(baseEvent);
        }
        else if (cmd == PlazaRoomRep.ReceiveNewChest.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.OnReceiveNewChest(baseEvent);
        }
        else if (cmd == PlazaRoomRep.ReceiveChestRefund.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.OnReceiveChestRefund(baseEvent);
        }
        else if (cmd == PlazaRoomRep.ReceiveChestAward.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.OnReceiveChestAward(baseEvent);
        }
        else if (cmd == PlazaRoomRep.ReceiveAllChestData.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.OnReceiveAllChestData(baseEvent);
        }
        else if (cmd == PlazaRoomRep.ReceiveRoomData.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.OnReceiveRoomData(baseEvent);
        }
        else if (cmd == PlazaRoomRep.ReceiveCustomRoomData.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.OnReceiveCustomRoomData(baseEvent);
        }
        else if (cmd == PlazaRoomRep.ReceiveRoomFullStatus.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.OnReceiveRoomFullStatus(baseEvent);
        }
        else if (cmd == PlazaRoomRep.OtherEnterRoom.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.OnOtherEnterRoom(baseEvent);
        }
        else if (cmd == PlazaRoomRep.OtherExitRoom.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.OnOtherExitRoom(baseEvent);
        }
        else if (cmd == PlazaRoomRep.ReceiveChestExpireStatus.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.OnReceiveChestExpireStatus(baseEvent);
        }
        else if (cmd == PlazaRoomRep.ReactivateDefaultChest.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.OnReactivateDefaultChest(baseEvent);
        }
        else if (cmd == PlazaRoomRep.DeactivateDefaultChest.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.OnDeactivateDefaultChest(baseEvent);
        }
        else if (cmd == PlazaRoomRep.LeaveRoomSucceed.GetHashString())
        {
            // LeaveRoomSucceed maps to OnLeaveRoom, and CreateRobot below maps to a handler
            // without the On prefix, so match on the command rather than the name pattern when
            // editing.
            this.SFSEventManager.PlazaRoomEvent.OnLeaveRoom(baseEvent);
        }
        else if (cmd == PlazaRoomRep.CreateRobot.GetHashString())
        {
            this.SFSEventManager.PlazaRoomEvent.CreateRobot(baseEvent);
        }
        else
        {
            // Any command without a branch ends here, including one from a newly added
            // PlazaRoomRep value, so each new response type needs its own branch.
            throw new Exception();
        }
    }
}
