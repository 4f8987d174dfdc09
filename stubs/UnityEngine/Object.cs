// Stand-in for the Unity engine, which can't be had here: objects, components and messages.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Takes a GameObject out of the scene t seconds of scaled time from now, at the end of a frame.
    /// </summary>
    public static void Destroy(Object obj, float t = 0)
    {
        Host.destroys.Add(((GameObject)obj, Host.time + t));
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }

    public void SendMessage(string methodName, object value = null)
    {
        gameObject.SendMessage(methodName, value);
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    public void Invoke(string methodName, float time)
    {
        Host.invokes.Add((this, methodName, Host.time + time));
    }

    public void CancelInvoke()
    {
        Host.invokes.RemoveAll(i => i.target == this);
    }

    /// <summary>
    /// Calls a message by name, public or private, with or without its one argument; false when
    /// this behaviour has no such method.
    /// </summary>
    internal bool Receive(string methodName, object value = null)
    {
        var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        return method != null;
    }
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Vector3 eulerAngles;
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public Transform transform;
    internal List<Component> components = new List<Component>();
    bool active = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Host.objects.Add(this);
    }

    public bool activeSelf => active;

    public void SetActive(bool value)
    {
        active = value;
    }

    /// <summary>
    /// Awake and Start come in the next frame, so the host sets the fields first, as a scene does.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        if (component is MonoBehaviour behaviour)
        {
            Host.fresh.Add(behaviour);
        }
        return component;
    }

    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }

    public static GameObject Find(string name)
    {
        return Host.objects.FirstOrDefault(o => o.active && o.name == name);
    }

    /// <summary>
    /// Reaches every behaviour on the object, disabled ones too, as in Unity.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        if (!Receive(methodName, value))
        {
            Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    internal bool Receive(string methodName, object value = null)
    {
        bool received = false;
        foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
        {
            received |= behaviour.Receive(methodName, value);
        }
        return received;
    }
}
