// Plain stand-ins for the outside packages the scripts use: the car controller (RCC_*), the
// waypoint mover (SWS.splineMove), the minimap (MapCanvasController, MapMarker), the native
// popup (MNPopup), the character controller (ThirdPersonController), the tween library
// (DG.Tweening, namespace only) and Play Games (GooglePlayGames.OurUtils, ResponseStatus).
using System;
using System.Collections.Generic;
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float maxspeed = 220f;
    public float steerAngle = 40f;
    public bool leftIndicatorOn, leftIndicatorOff, rightIndicatorOn, rightIndicatorOff;
}

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
}

public class RCC_CameraConfig : MonoBehaviour { }

public class MapCanvasController : MonoBehaviour
{
    public Transform playerTransform;
}

public class MapMarker : MonoBehaviour
{
    public bool isActive = true;
}

public class ThirdPersonController : MonoBehaviour
{
    public bool isJumping;
}

/// <summary>A native popup: Show writes it to the log, and the host presses a button with Press.</summary>
public class MNPopup
{
    internal static MNPopup shown;
    readonly string title, message;
    readonly Dictionary<string, Action> actions = new Dictionary<string, Action>();
    Action dismissed;

    public MNPopup(string title, string message) { this.title = title; this.message = message; }
    public void AddAction(string name, Action action) { actions[name] = action; }
    public void AddDismissListener(Action listener) { dismissed = listener; }

    public void Show()
    {
        Debug.Log("Popup: " + title + ": " + message + " [" + string.Join("/", actions.Keys) + "]");
        shown = this;
    }

    /// <summary>Host side: presses a button of the popup on screen by name; null dismisses it.</summary>
    public static void Press(string button)
    {
        MNPopup popup = shown;
        shown = null;
        if (button == null) popup.dismissed?.Invoke();
        else popup.actions[button]();
    }
}

namespace SWS
{
    /// <summary>Moves its object along a path; here it only keeps whether it is paused.</summary>
    public class splineMove : MonoBehaviour
    {
        public bool paused { get; private set; }

        public void Pause(float seconds = 0f)
        {
            paused = true;
            if (seconds > 0f) Invoke("Resume", seconds);
        }

        public void Resume()
        {
            CancelInvoke("Resume");
            paused = false;
        }
    }
}

namespace DG.Tweening
{
    public static class DOTween { }
}

namespace GooglePlayGames.OurUtils
{
    public static class PlayGamesHelperObject { }
}

namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus { Success = 1, SuccessWithStale = 2, LicenseCheckFailed = -1, InternalError = -2, NotAuthorized = -3, VersionUpdateRequired = -4, Timeout = -5 }
}
