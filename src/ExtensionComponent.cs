/*
 * Lets a Component stand in for its GameObject when activating it, adding components or
 * reparenting it, and sets Button click listeners in three ways: replacing all of them, adding
 * one, or adding one that removes itself after it fires.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Component扩展
/// </summary>
public static class ExtensionComponent
{
    public static void SetActive(this Component comp, bool active)
    {
        comp.gameObject.SetActive(active);
    }

    public static T AddComponent<T>(this Component comp) where T : Component
    {
        return comp.gameObject.AddComponent<T>();
    }

    public static Component AddComponent(this Component comp, Type type)
    {
        return comp.gameObject.AddComponent(type);
    }

    public static void SetParent(this Component comp, Transform parent)
    {
        comp.transform.SetParent(parent);
    }

    public static void SetParent(this GameObject go, Transform parent)
    {
        go.transform.SetParent(parent);
    }

    public static Button SetButtonEvent(this Button button, UnityAction onClick)
    {
        // Assigning a new event drops every listener held before, including persistent ones set in
        // the inspector.
        button.onClick = new Button.ButtonClickedEvent();
        button.onClick.AddListener(onClick);
        return button;
    }

    public static Button AddButtonEvent(this Button button, UnityAction onClick)
    {
        button.onClick.AddListener(onClick);
        return button;
    }

    public static Button AddButtonEventOnetime(this Button button, UnityAction onClick)
    {
        // The closure reads onClick when it runs, and by then onClick is the combined delegate
        // added below, so the removal matches that listener; the caller's action runs first and is
        // then removed.
        onClick += delegate
        {
            button.onClick.RemoveListener(onClick);
        };
        button.onClick.AddListener(onClick);
        return button;
    }
}
