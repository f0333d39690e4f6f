// Small helpers for the host's part: building the objects of the scenes and prefabs in code.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static class Build
{
    /// <summary>A scene or prefab object (with a RectTransform when it is a UI object).</summary>
    public static GameObject Obj(string name, Transform parent, params Type[] comps)
    {
        var go = new GameObject(name, comps);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static GameObject UI(string name, Transform parent, params Type[] comps) =>
        Obj(name, parent, new[] { typeof(RectTransform) }.Concat(comps).ToArray());

    public static T Add<T>(string name, Transform parent) where T : Component => UI(name, parent).AddComponent<T>();

    public static Text Label(Transform parent, string name, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>A label whose text comes from the language files (LanguageItem).</summary>
    public static Text Lang(Transform parent, string name, string key)
    {
        var t = Label(parent, name);
        t.gameObject.AddComponent<LanguageItem>().key = key;
        return t;
    }

    public static Image Img(Transform parent, string name) => Add<Image>(name, parent);

    public static Button Btn(Transform parent, string name, UnityAction onClick)
    {
        var b = UI(name, parent, typeof(Image)).AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>A button with a language-file caption.</summary>
    public static Button Btn(Transform parent, string name, string key, UnityAction onClick)
    {
        var b = Btn(parent, name, onClick);
        Lang(b.transform, "Text", key);
        return b;
    }
}
