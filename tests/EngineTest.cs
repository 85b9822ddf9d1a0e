using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base of every test: an empty engine, the log kept, and small scene-building helpers.</summary>
public abstract class EngineTest
{
    protected readonly List<string> Log = new List<string>();

    protected EngineTest()
    {
        EngineHost.EchoLog = false;
        EngineHost.Reset();
        Application.logMessageReceived += (text, stack, type) => Log.Add(text);
    }

    /// <summary>A new object, active unless said, under parent if one is given.</summary>
    protected static GameObject Obj(string name = "obj", GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>A new object that carries a T; inside EngineHost.Build its Awake waits for the build's end.</summary>
    protected static T With<T>(string name = "obj", GameObject parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>Sends a physics message (OnTriggerEnter/Stay/Exit) from the other object's collider.</summary>
    protected static void Touch(Component target, string message, GameObject other)
    {
        Collider c = other.GetComponent<Collider>() ?? other.AddComponent<BoxCollider>();
        target.SendMessage(message, message.StartsWith("OnCollision") ? (object)new Collision(c) : c);
    }
}
