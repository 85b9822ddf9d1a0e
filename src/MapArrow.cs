using UnityEngine;

[AddComponentMenu("MiniMap/Map arrow")]
public class MapArrow : MonoBehaviour
{
	private RectTransform _arrowRect;
	/// <summary>
	/// Cache the rect transform.
	/// </summary>
	/// <value>The rect transform.</value>
	public RectTransform ArrowRect
	{
		get
		{
			if (!_arrowRect)
			{
				_arrowRect = GetComponent<RectTransform>();
				// Stays null while no RectTransform exists, so the lookup repeats on every access.
				if (!_arrowRect)
				{
					Debug.LogError("RectTransform not found. MapArrow script must by attached to an Image.");
				}
			}
			return _arrowRect;
		}
	}



	/// <summary>
	/// Rotate the local rotation given quaternion.
	/// </summary>
	/// <param name="quat">Quaternion for rotate.</param>
	public void rotate(Quaternion quat)
	{
		// This assigns world rotation, so any parent rotation is replaced rather than added to.
		ArrowRect.rotation = quat;
	}
}
