/*
 * Wraps one SmartFox client together with a connector, a logger, an event manager and a plaza-room
 * controller that all point back to it. Connecting triggers a login automatically, and a
 * successful login stores the User. Outgoing messages are either sent at once or queued.
 * ProcessRequest, run every frame, flushes the queue every BatchTime seconds as a single
 * ExtensionRequest. Every payload, even a single object, is wrapped in an SFSArray under
 * SFSLabel.DataArray.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Requests;
using UnityEngine;

[Serializable]
public class Connector : BaseConnector
{
    public Connector()
    {
        // Subscribing in the constructor makes every successful connection start a login right
        // away.
        onConnectSucceed += (baseEvent) =>
        {
            this.GardenSmartFox.Loggor.Login();
        };
    }

    public override void Connect()
    {
        Sfs2X.Util.ConfigData connectData = new Sfs2X.Util.ConfigData();
        connectData.Host = HttpManager.sfsIp;
        connectData.Port = HttpManager.sfsPort;
        connectData.Zone = Zone;
        GardenSmartFox.SmartFox.Connect(connectData);
    }

    public override void Disconnect()
    {
        // A logout request is sent before the socket is closed.
        GardenSmartFox.SmartFox.Send(new LogoutRequest());
        GardenSmartFox.SmartFox.Disconnect();
    }
}

public class GardenSmartFox
{
    public User User;

    public SmartFox SmartFox;

    public BaseLoggor Loggor;

    public BaseConnector Connector;

    public SFSEventManager EventManager;

    public PlazaRoomController PlazaRoomController;

    /// <summary>
    /// Batching state. BatchTimer accumulates frame time toward BatchTime. StaleRequests holds
    /// names already sent immediately in the current window. BatchOverrideRequests keeps only the
    /// latest request per name.
    /// </summary>
    public float BatchTimer = 0;
    public float BatchTime = 3;
    public List<string> StaleRequests = new List<string>();
    public List<SFSObject> BatchRequestList = new List<SFSObject>();
    public Dictionary<string, SFSObject> BatchOverrideRequests = new Dictionary<string, SFSObject>();

    public GardenSmartFox()
    {
        SmartFox = new SmartFox();
        Loggor = new Loggor().Init(this);
        Connector = new Connector().Init(this);
        EventManager = new SFSEventManager(this);
        PlazaRoomController = new PlazaRoomController(this);
    }

    /// <summary>
    /// When connected, execute runs at once. Otherwise the client is rebuilt and connects, and the
    /// optional callbacks are bound through CounterAction with a count of 1. execute runs on the
    /// next login event instead.
    /// </summary>
    public void ExecuteAfterCheckConection(Action execute = null, Action<bool, BaseEvent> onConnectResult = null, Action<bool, BaseEvent> onLoginResult = null)
    {
        if (!SmartFox.IsConnected)
        {
            Reset();
            Connector.Connect();

            if (onConnectResult != null) new CounterAction<bool, BaseEvent>((a, b) => onConnectResult(a, b), 1).Bind(ref Connector.onConnectResult);
            if (onLoginResult != null) new CounterAction<bool, BaseEvent>((a, b) => onLoginResult(a, b), 1).Bind(ref Loggor.onLoginReturn);
            new CounterAction<BaseEvent>(baseEven => ExAction.SafeInvoke(execute), 1).Bind(ref Loggor.onLogin);
        }
        else { ExAction.SafeInvoke(execute); }
    }

    public void Reset()
    {
        // Builds a fresh SmartFox and event manager, and re-initializes the existing logger and
        // connector against this instance. PlazaRoomController is kept.
        SmartFox = new SmartFox();
        Loggor.Init(this);
        Connector.Init(this);
        EventManager = new SFSEventManager(this);
    }

    public void ProcessRequest()
    {
        BatchTimer += Time.deltaTime;
        // With BatchTime 3, a flush happens about every 3 seconds. StaleRequests is cleared every
        // window, even when nothing is queued. Override requests are appended after the ordinary
        // ones, and both queues are replaced after sending.
        if (BatchTimer >= BatchTime)
        {
            BatchTimer = 0;
            StaleRequests = new List<string>();
            if (BatchRequestList.Count > 0 || BatchOverrideRequests.Count > 0)
            {
                BatchRequestList.AddRange(BatchOverrideRequests.Values.ToList());
                SendRequest(BatchRequestList);
                BatchRequestList = new List<SFSObject>();
                BatchOverrideRequests = new Dictionary<string, SFSObject>();
            }
        }
    }

    /// <summary>
    /// Immediate sends the object alone. Batch appends it to the queue. BatchAndOverride replaces
    /// any queued request of the same name, so only the latest is flushed. Any other type throws.
    /// </summary>
    public void AddRequest(SFSObject sfsObject, RequestType requestType, string requestName = null, BatchOption batchOption = BatchOption.Always)
    {
        if (requestType == RequestType.Immediate)
        {
            SendRequest(sfsObject);
        }
        else if (requestType == RequestType.Batch)
        {
            if (CheckBatchOption(sfsObject, requestName, batchOption)) { return; }
            BatchRequestList.Add(sfsObject);
        }
        else if (requestType == RequestType.BatchAndOverride)
        {
            if (CheckBatchOption(sfsObject, requestName, batchOption)) { return; }
            if (BatchOverrideRequests.ContainsKey(requestName)) BatchOverrideRequests[requestName] = sfsObject;
            else BatchOverrideRequests.Add(requestName, sfsObject);
        }
        else { throw new Exception(); }
    }

    /// <summary>
    /// Returns true when the request has already been sent. With TryNot, the first request of a
    /// name in each window goes out immediately and the name is recorded, and later ones in the
    /// same window fall through to batching. Always returns false. Any other option throws.
    /// </summary>
    private bool CheckBatchOption(SFSObject sfsObject, string requestName, BatchOption batchOption)
    {
        if (batchOption == BatchOption.Always) { return false; }
        else if (batchOption == BatchOption.TryNot)
        {
            if (!StaleRequests.Contains(requestName))
            {
                SendRequest(sfsObject);
                StaleRequests.Add(requestName);
                return true;
            }
            else { return false; }
        }
        else { throw new Exception(); }
    }

    private void SendRequest(SFSObject parameter)
    {
        List<SFSObject> objs = new List<SFSObject>();
        objs.Add(parameter);
        // A single object is also wrapped, so the server always receives an array payload.
        parameter = WrapIntoArray(objs);
        SmartFox.Send(new ExtensionRequest(HandlerID.PlazaRoom.GetHashString(), parameter));
    }

    private void SendRequest(List<SFSObject> parameters)
    {
        SFSObject sfsObject = WrapIntoArray(parameters);
        SmartFox.Send(new ExtensionRequest(HandlerID.PlazaRoom.GetHashString(), sfsObject));
    }

    public static SFSObject WrapIntoArray(List<SFSObject> sfsObjects)
    {
        SFSObject newObject = new SFSObject();
        ISFSArray newArray = new SFSArray();
        foreach (var obj in sfsObjects)
        {
            newArray.AddSFSObject(obj);
        }
        newObject.PutSFSArray(SFSLabel.DataArray, newArray);
        return newObject;
    }
}

[Serializable]
public class Loggor : BaseLoggor
{
    public Loggor()
    {
        onLogin += (baseEvent) =>
        {
            // Stores the logged-in user taken from the login event's parameters.
            GardenSmartFox.User = baseEvent.Params[SFSLabel.DefaultUser] as User;
        };
    }

    public override void Login()
    {
        string username = GetRandomUsername();
        GardenSmartFox.SmartFox.Send(new LoginRequest(username, string.Empty));
    }

    public override void Logout()
    {
        GardenSmartFox.SmartFox.Send(new LogoutRequest());
        GardenSmartFox.SmartFox.Disconnect();
    }

    public static string GetRandomUsername()
    {
        // The username is a random float rendered as text.
        return UnityEngine.Random.Range(0f, 1000f).ToString();
    }
}
