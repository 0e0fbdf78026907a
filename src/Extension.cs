/*
 * Adds a component of type T to a GameObject. A component that derives from Regist is disabled,
 * gets InitAtOnce called at once and is added to Initializer.RegistList; any other type throws.
 */
using System;
using UnityEngine;

public static class Extension
{
    /// <summary>
    /// Forwards to the GameObject overload through comp.gameObject.
    /// </summary>
    public static T AddScript<T>(this Component comp) where T : Component
    {
        return AddScript<T>(comp.gameObject);
    }

    public static T AddScript<T>(this GameObject go) where T : Component
    {

        Component comp = go.AddComponent(typeof(T));
        // 如果组件是继承注册类的，则执行注册操作

        if (comp is Regist)
        {
            Regist regist = comp as Regist;
            regist.enabled = false;
            regist.InitAtOnce();

            // 将其挂载于注册的链表管理，因为组件的Awake(),Start()方法可能会引发死循环
            Initializer.RegistList.Add(regist);

            return (comp as T);
        }
        else
        {
            throw new System.Exception();
        }
    }
}
