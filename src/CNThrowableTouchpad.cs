/*
 * A touchpad whose axis value keeps going after input, shrinking by SpeedDecay each frame and
 * reporting each decayed value until it fades to almost zero.
 */
using UnityEngine;


public class CNThrowableTouchpad : CNTouchpad
{
	#region Serialized Fields

	[SerializeField, HideInInspector]
	private float _speedDecay = 0.9f;

	#endregion // Serialized Fields

	#region Properties

	public float SpeedDecay
	{
		get { return _speedDecay; }
		set { _speedDecay = value; }
	}

	#endregion // Properties

	#region Overrides

	protected override void ResetControlState()
	{
		IsCurrentlyTweaking = false;
		OnFingerLifted();
	}

	protected override void Update()
	{
		base.Update();

		// Below a squared length of 0.001 (length about 0.032) the value snaps to zero and no
		// event is sent; with decay 0.9 a unit vector reaches that in about 33 frames.
		if(CurrentAxisValues.sqrMagnitude <= 0.001f)
		{
			CurrentAxisValues = Vector2.zero;
			return;
		}
	
		CurrentAxisValues *= SpeedDecay;

		OnControllerMoved(CurrentAxisValues);
	}

	#endregion // Overrides
}
