/*
 * Creates scene objects for the builders: each helper makes or extends a GameObject, sets a local
 * position or component fields, and returns what the caller needs for wiring. Ui is the base for
 * Btn and Img, and Obj is the base for Sound; Box, Pointer and Field add to objects that already
 * exist.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Helpers the scene builders use to lay out objects as a scene file would hold them.
/// </summary>
public static class Make
{
    public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0, float yaw = 0)
    {
        GameObject go = new GameObject(name);
        // The parent is set before the local position, so x, y and z are relative to it; a null
        // parent leaves the object at the root.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        // Only yaw is applied; pitch and roll stay zero.
        go.transform.localRotation = Quaternion.Euler(0, yaw, 0);
        return go;
    }

    public static GameObject Ui(string name, Transform parent, string text = null, bool active = true, float x = 0, float y = 0)
    {
        // UI objects get a RectTransform and a z of 0.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        // Null text adds no Text component; an empty string still adds one.
        if (text != null) go.AddComponent<Text>().text = text;
        // Activity is set last, after the text, so hidden panels are made complete.
        go.SetActive(active);
        return go;
    }

    public static Button Btn(string name, Transform parent, string text, Action onClick, float x = 0, float y = 0)
    {
        // Buttons are always created active, with their label added through Ui.
        Button b = Ui(name, parent, text, true, x, y).AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    public static Image Img(string name, Transform parent, string sprite, bool active = true)
    {
        Image i = Ui(name, parent, null, active).AddComponent<Image>();
        // A new Sprite is made from the given name for each image.
        i.sprite = new Sprite(sprite);
        return i;
    }

    public static Collider Box(GameObject go, float sx, float sy, float sz, bool trigger, string tag = null)
    {
        Collider c = go.AddComponent<Collider>();
        c.size = new Vector3(sx, sy, sz);
        // The centre is raised by half the height, so the box stands on the object's origin from y
        // 0 to sy while staying centred in x and z.
        c.center = new Vector3(0, sy / 2, 0);
        c.isTrigger = trigger;
        // A null tag leaves the object's existing tag.
        if (tag != null) go.tag = tag;
        return c;
    }

    public static AudioSource Sound(string name, Transform parent, string clip = null)
    {
        AudioSource a = Obj(name, parent).AddComponent<AudioSource>();
        // Without a clip name the source is left without a clip.
        if (clip != null) a.clip = new AudioClip(clip);
        return a;
    }

    public static EventTrigger Pointer(GameObject go, Action down, Action up)
    {
        EventTrigger e = go.AddComponent<EventTrigger>();
        // The down and up actions become listeners on the trigger's pointer events.
        e.pointerDown.AddListener(down);
        e.pointerUp.AddListener(up);
        return e;
    }

    /// <summary>
    /// Sets a serialized private field, as the scene file would.
    /// </summary>
    public static void Field(object target, string name, object value)
    {
        // Looks the field up by name among instance fields, public or not; a misspelled name makes
        // GetField return null, and SetValue then throws.
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
