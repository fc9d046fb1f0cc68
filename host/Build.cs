using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// What a scene file does: creates objects and sets their serialized fields, before Awake.
/// </summary>
internal static class Build
{
    public const int WallLayer = 8;
    public const int PlayerLayer = 9;
    public const int ClickableLayer = 10;

    private static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
    private static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    /// <summary>
    /// A blank placeholder sprite that carries a name.
    /// </summary>
    public static Sprite Sprite(string name)
    {
        if (!sprites.TryGetValue(name, out Sprite sprite))
        {
            sprites[name] = sprite = new Sprite { name = name };
        }
        return sprite;
    }

    /// <summary>
    /// A silent placeholder clip that carries a name.
    /// </summary>
    public static AudioClip Clip(string name)
    {
        if (!clips.TryGetValue(name, out AudioClip clip))
        {
            clips[name] = clip = new AudioClip { name = name };
        }
        return clip;
    }

    public static Sprite[] Sprites(params string[] names) => names.Select(Sprite).ToArray();

    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent?.transform, false);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    /// <summary>
    /// Adds a component and sets the named fields, given as name, value pairs. Serialized lists,
    /// arrays and serializable classes left unset are empty, never null, as in a scene file.
    /// </summary>
    public static T Add<T>(this GameObject go, params object[] fields) where T : Component
    {
        T component = go.AddComponent<T>();
        foreach (FieldInfo field in Fields(typeof(T)).Where(f => f.GetValue(component) == null))
        {
            Type type = field.FieldType;
            bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField));
            if (!serialized || typeof(UnityEngine.Object).IsAssignableFrom(type) || type == typeof(string))
            {
                continue;
            }
            if (type.IsArray)
            {
                field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
            }
            else if (!type.IsInterface && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false))
            {
                field.SetValue(component, Activator.CreateInstance(type, true));
            }
        }
        for (int i = 0; i < fields.Length; i += 2)
        {
            component.Set((string)fields[i], fields[i + 1]);
        }
        return component;
    }

    public static T Set<T>(this T target, string name, object value)
    {
        FieldInfo field = Fields(target.GetType()).FirstOrDefault(f => f.Name == name)
            ?? throw new ArgumentException($"{target.GetType().Name} has no field {name}");
        field.SetValue(target, Convert(value, field.FieldType));
        return target;
    }

    private static object Convert(object value, Type type)
    {
        if (value == null || type.IsInstanceOfType(value) || !(value is IEnumerable items))
        {
            return value;
        }
        Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
        IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
        foreach (object item in items)
        {
            list.Add(item);
        }
        if (!type.IsArray)
        {
            return list;
        }
        Array array = Array.CreateInstance(element, list.Count);
        list.CopyTo(array, 0);
        return array;
    }

    private static IEnumerable<FieldInfo> Fields(Type type)
    {
        for (Type t = type; t != null && t != typeof(UnityEngine.Object); t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                yield return field;
            }
        }
    }

    public static SpriteRenderer Renderer(this GameObject go, string sprite)
    {
        return go.Add<SpriteRenderer>("sprite", sprite == null ? null : Sprite(sprite));
    }

    public static TextMeshPro Text(GameObject parent, string name, string text = "")
    {
        return Obj(name, parent).Add<TextMeshPro>("text", text);
    }

    public static BoxCollider2D Box(this GameObject go, float width, float height, bool trigger = true)
    {
        return go.Add<BoxCollider2D>("size", new Vector2(width, height), "isTrigger", trigger);
    }

    /// <summary>
    /// A sprite, its object and an AlphaChanger that fades it.
    /// </summary>
    public static AlphaChanger Fader(this GameObject go, string sprite)
    {
        return go.Add<AlphaChanger>("spriteRenderers", new[] { go.Renderer(sprite) });
    }

    /// <summary>
    /// A persistent call, as the inspector sets it: target, public method and an optional argument.
    /// </summary>
    public static UnityEvent Call(UnityEngine.Object target, string method, object argument = null)
    {
        UnityEvent unityEvent = new UnityEvent();
        unityEvent.AddPersistentListener(target, method, argument);
        return unityEvent;
    }

    /// <summary>
    /// Adds a persistent call to an event already built.
    /// </summary>
    public static UnityEvent And(this UnityEvent unityEvent, UnityEngine.Object target, string method, object argument = null)
    {
        unityEvent.AddPersistentListener(target, method, argument);
        return unityEvent;
    }
}
