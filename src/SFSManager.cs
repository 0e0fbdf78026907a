/*
 * Unity component that owns the single GardenSmartFox. It creates the client in Start. Each frame
 * it pumps SmartFox events, updates the plaza-room controller and then flushes batched requests.
 * It disconnects when disabled or when the application quits.
 */
using UnityEngine;

public class SFSManager : Regist
{
    public static GardenSmartFox GardenSmartFox;

    public override bool InitAtOnce()
    {
        // The component is enabled here so that Unity calls its Update.
        this.enabled = true;
        return base.InitAtOnce();
    }

    public void Start()
    {
        GardenSmartFox = new GardenSmartFox();
    }
    public static PlazaRoomEvent PlazaRoomEvent
    {
        get
        {
            return GardenSmartFox.EventManager.PlazaRoomEvent;
        }
    }
    public static PlazaRoomController PlazaRoomController
    {
        get
        {
            return GardenSmartFox.PlazaRoomController;
        }
    }

    public void  OnDisable()
    {
        if (GardenSmartFox != null)
        {
            GardenSmartFox.Connector.Disconnect();
        }
    }
    public void  OnApplicationQuit()
    {
        if (GardenSmartFox != null)
        {
            GardenSmartFox.Connector.Disconnect();
        }
    }
    public void  Update()
    {
        // The order matters: incoming events are processed before the room controller updates, and
        // queued requests are flushed last.
        GardenSmartFox.SmartFox.ProcessEvents();
        GardenSmartFox.PlazaRoomController.Update();
        GardenSmartFox.ProcessRequest();
    }
}
