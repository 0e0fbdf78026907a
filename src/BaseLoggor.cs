/*
 * Base for loggers that turns SmartFox login, login-error and logout events into callbacks. Init
 * must run first, storing the GardenSmartFox wrapper and subscribing the three handlers.
 * Subclasses implement Login and Logout, and server replies come back through these handlers.
 */
using Sfs2X.Core;
using Sfs2X.Util;
using System;

/// <summary>
/// 登录器基类,用来登录游戏服务器
/// </summary>
public abstract class BaseLoggor
{
    public GardenSmartFox GardenSmartFox;
    public Action<BaseEvent> onLogin;
    public Action<BaseEvent> onLoginError;
    public Action<BaseEvent> onLogout;
    /// <summary>
    /// Gets true from OnLogin and false from OnLoginError; OnLogout does not call it.
    /// </summary>
    public Action<bool, BaseEvent> onLoginReturn;

    /// <summary>
    /// 告诉登录器，需要登录，我会触发这个方法
    /// </summary>
    public abstract void Login();
    /// <summary>
    /// 告诉登录器，登出
    /// </summary>
    public abstract void Logout();

    public BaseLoggor Init(GardenSmartFox smartFox)
    {
        GardenSmartFox = smartFox;
        GardenSmartFox.SmartFox.AddEventListener(Sfs2X.Core.SFSEvent.LOGIN, OnLogin);
        GardenSmartFox.SmartFox.AddEventListener(Sfs2X.Core.SFSEvent.LOGIN_ERROR, OnLoginError);
        GardenSmartFox.SmartFox.AddEventListener(Sfs2X.Core.SFSEvent.LOGOUT, OnLogout);
        return this;
    }

    public void OnLogin(BaseEvent baseEvent)
    {
        // onLogin fires before onLoginReturn, and any callback left unset is skipped.
        if (onLogin != null)
        {
            onLogin(baseEvent);
        }
        if (onLoginReturn != null)
        {
            onLoginReturn(true, baseEvent);
        }
    }

    public void OnLoginError(BaseEvent baseEvent)
    {
        if (onLoginError != null)
        {
            onLoginError(baseEvent);
        }
        if (onLoginReturn != null)
        {
            onLoginReturn(false, baseEvent);
        }
    }

    public void OnLogout(BaseEvent baseEvent)
    {
        if (onLogout != null)
        {
            onLogout(baseEvent);
        }
    }
}
