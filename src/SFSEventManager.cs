/*
 * Ties a GardenSmartFox connection to an EventDispatcher and a PlazaRoomEvent, each constructed
 * with this manager so both reach the connection through it.
 */
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Requests.Game;
using Sfs2X.Util;
using UnityEngine;

public class SFSEventManager
{

    public GardenSmartFox GardenSmartFox;

    public EventDispatcher EventDispatcher;

    public PlazaRoomEvent PlazaRoomEvent;

    public SFSEventManager(GardenSmartFox smartFox)
    {
        GardenSmartFox = smartFox;

        EventDispatcher = new EventDispatcher(this);

        PlazaRoomEvent = new PlazaRoomEvent(this);
    }
}
