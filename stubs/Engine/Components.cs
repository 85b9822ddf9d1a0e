// Stand-in for the Unity engine's built-in components and assets (colliders, rigidbody, animation,
// audio, camera, material) and the Inspector attributes. Physics, rendering and sound are not
// simulated: each keeps the state the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public class CapsuleCollider : Collider { }

    public class Collision
    {
        public Collision(Collider other) { collider = other; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        /// <summary>
        /// Adds the force straight to velocity, with no mass or time step; Unity's AddForce in its
        /// default mode scales the change by mass and the fixed step.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void Play(string stateName) { }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0f; }
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Always returns true here; Unity returns false when the clip cannot be played.
        /// </summary>
        public bool Play(string animation) { return true; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop here; in Unity it goes false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; Debug.Log("AudioSource " + name + " plays"); }
        public void Stop() { isPlaying = false; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Camera : Behaviour
    {
        /// <summary>No projection is kept: a screen point is the world point.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Texture : Object
    {
        public Texture() { name = "Texture"; }
    }

    public class Material : Object
    {
        public Material() { name = "Material"; }
        public Texture mainTexture;
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
