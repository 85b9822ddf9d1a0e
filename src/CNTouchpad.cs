/*
 * Turns finger drags into axis movement. While a touch is captured it records the touch's world
 * position. On each tweak it reports the difference from the last recorded position, optionally
 * normalized. It then stores the new position as the base for the next delta.
 */
using UnityEngine;


public class CNTouchpad : CNAbstractController
{
	#region Serialized Fields

	[SerializeField, HideInInspector]
	private bool _isAlwaysNormalized = true;

	#endregion // Serialized Fields

	#region Properties

	public bool IsAlwaysNormalized
	{
		get { return _isAlwaysNormalized; }
		set { _isAlwaysNormalized = value; }
	}

	public Vector3 PreviousPosition { get; set; }

	#endregion // Properties

	#region Overrides

	protected virtual void Update()
	{
		// When TweakIfNeeded returns true, the capture step is skipped so the position just stored
		// by TweakControl stays in place.
		if(TweakIfNeeded())
		{
			return;
		}

		Touch relevantTouch;

		if(!IsTouchCaptured(out relevantTouch))
		{
			return;
		}

        PreviousPosition = ParentCamera.ScreenToWorldPoint(relevantTouch.position);
	}

	protected override void TweakControl(Vector2 touchPosition)
	{
		Vector3 currentPosition = ParentCamera.ScreenToWorldPoint(touchPosition);
		Vector3 deltaPosition = currentPosition - PreviousPosition;
		
		if(IsAlwaysNormalized)
		{
			// Normalizing reports only the drag direction, so fast and slow drags give the same
			// length; a zero delta stays zero.
			deltaPosition.Normalize();
		}

		CurrentAxisValues = deltaPosition;

		OnControllerMoved(deltaPosition);

		PreviousPosition = currentPosition;
	}

	#endregion // Overrides
}
