/*
 * Base for connectors that turns SmartFox connection events into plain callbacks. Init must run
 * first: it stores the GardenSmartFox wrapper and subscribes OnConnection and OnConnectionLost to
 * the client's CONNECTION and CONNECTION_LOST events. Subclasses implement Connect and Disconnect,
 * and outcomes come back through these handlers into whichever callbacks are set.
 */
using Sfs2X.Core;
using System;
/// <summary>
/// 连接器基类，用来连接初始化
/// </summary>
public abstract class BaseConnector
{
    /// <summary>
    /// 告诉登录器，需要连接，我会触发这个方法
    /// </summary>
    public abstract void Connect();
    public abstract void Disconnect();

    public GardenSmartFox GardenSmartFox;

    /// <summary>
    /// Static, so every connector shares the same zone name.
    /// </summary>
    public static string Zone = "Garden";

    public Action<BaseEvent> onConnectSucceed;
    public Action<BaseEvent> onConnectFailed;
    public Action<BaseEvent> onConnectionLost;
    public Action<bool, BaseEvent> onConnectResult;

    public BaseConnector Init(GardenSmartFox smartFox)
    {
        GardenSmartFox = smartFox;
        GardenSmartFox.SmartFox.AddEventListener(Sfs2X.Core.SFSEvent.CONNECTION, OnConnection);
        GardenSmartFox.SmartFox.AddEventListener(Sfs2X.Core.SFSEvent.CONNECTION_LOST, OnConnectionLost);
        return this;
    }

    public void OnConnection(BaseEvent baseEvent)
    {
        // The event's success flag picks the branch; the specific callback fires before
        // onConnectResult, and unset callbacks are skipped.
        if ((Boolean)baseEvent.Params[SFSLabel.DefaultResult])
        {
            if (onConnectSucceed != null)
                onConnectSucceed(baseEvent);
            if (onConnectResult != null)
                onConnectResult(true, baseEvent);
        }
        else
        {
            if (onConnectFailed != null)
                onConnectFailed(baseEvent);
            if (onConnectResult != null)
                onConnectResult(false, baseEvent);
        }
    }

    public void OnConnectionLost(BaseEvent baseEvent)
    {
        if (onConnectionLost != null)
        {
            onConnectionLost(baseEvent);
        }
    }
}
