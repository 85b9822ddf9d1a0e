// Plain stand-in for the touch-control package's base class CNAbstractController: it captures the
// first touch that begins, hands its moves to TweakControl, and resets when it ends.
using UnityEngine;

public abstract class CNAbstractController : MonoBehaviour
{
    int capturedFinger = -1;

    public Vector2 CurrentAxisValues { get; protected set; }
    public bool IsCurrentlyTweaking { get; protected set; }

    /// <summary>The camera that renders the control: on this object or above it.</summary>
    public Camera ParentCamera
    {
        get
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<Camera>()) return t.GetComponent<Camera>();
            return null;
        }
    }

    /// <summary>Follows the captured touch; true while one is captured.</summary>
    protected bool TweakIfNeeded()
    {
        if (!IsCurrentlyTweaking) return false;
        foreach (Touch touch in Input.touches)
        {
            if (touch.fingerId != capturedFinger) continue;
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) break;
            if (touch.phase == TouchPhase.Moved) TweakControl(touch.position);
            return true;
        }
        capturedFinger = -1;
        ResetControlState();
        return true;
    }

    /// <summary>Captures the first touch that begins.</summary>
    protected bool IsTouchCaptured(out Touch capturedTouch)
    {
        foreach (Touch touch in Input.touches)
            if (touch.phase == TouchPhase.Began)
            {
                capturedFinger = touch.fingerId;
                IsCurrentlyTweaking = true;
                capturedTouch = touch;
                return true;
            }
        capturedTouch = default(Touch);
        return false;
    }

    protected abstract void TweakControl(Vector2 touchPosition);

    protected virtual void ResetControlState()
    {
        IsCurrentlyTweaking = false;
        CurrentAxisValues = Vector2.zero;
        OnFingerLifted();
    }

    // The package would raise its moved and lifted events here; nothing in the game listens to them.
    protected void OnControllerMoved(Vector2 input) { }

    protected void OnFingerLifted() { }
}
