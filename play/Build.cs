// The host's part of the editor: small helpers the scene builders make GameObjects with, as the
// editor's scenes and prefabs hold them. Art and sound are blank: a texture, clip, style or skin
// field the builder leaves empty gets a placeholder named after the field.
using System;
using System.Reflection;
using UnityEngine;

public static class Build
{
    public static GameObject Obj(string name, string tag = null, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>Adds a component and gives its empty art, sound and style fields blank placeholders.</summary>
    public static T Add<T>(GameObject go) where T : Component
    {
        T c = go.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.GetValue(c) != null) continue;
            if (typeof(Texture).IsAssignableFrom(f.FieldType)) f.SetValue(c, new Texture2D(1, 1) { name = f.Name });
            else if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
            else if (f.FieldType == typeof(GUISkin)) f.SetValue(c, new GUISkin { name = f.Name });
            else if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle(f.Name));
        }
        return c;
    }

    public static Texture[] Textures(string name, int count)
    {
        Texture[] all = new Texture[count];
        for (int i = 0; i < count; i++) all[i] = new Texture2D(1, 1) { name = name + i };
        return all;
    }

    public static Collider Box(GameObject go, float width, float height, bool trigger = false)
    {
        Collider c = go.AddComponent<Collider>();
        c.size = new Vector3(width, height, 4);
        c.isTrigger = trigger;
        return c;
    }

    public static Rigidbody Body(GameObject go, float mass, bool gravity)
    {
        Rigidbody r = go.AddComponent<Rigidbody>();
        r.mass = mass;
        r.useGravity = gravity;
        r.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        return r;
    }

    /// <summary>A child that only plays a sound.</summary>
    public static GameObject Sound(string name, GameObject parent = null)
    {
        GameObject go = Obj(name, null, parent);
        go.transform.localPosition = Vector3.zero;
        go.AddComponent<AudioSource>();
        return go;
    }

    /// <summary>A child that only shows particles.</summary>
    public static GameObject Particles(string name, GameObject parent)
    {
        GameObject go = Obj(name, null, parent);
        go.transform.localPosition = Vector3.zero;
        go.AddComponent<ParticleSystem>();
        return go;
    }

    public static GameObject Prefab(GameObject go) { return Engine.MakePrefab(go); }
}
