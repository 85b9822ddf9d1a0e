using UnityEngine;

using UnityEngine.UI;

[AddComponentMenu("MiniMap/Inner map")]
[RequireComponent(typeof(Image))]
public class InnerMap : MonoBehaviour
{
	private RectTransform _innerMapRect;

	/// <summary>
	/// Gets the rect transform of the map.
	/// </summary>
	/// <value>The rect transform of the map.</value>
	public RectTransform InnerMapRect
	{
		get
		{
			// Cached on first access; Unity's null check also covers a destroyed component.
			if (!_innerMapRect)
			{
				_innerMapRect = GetComponent<RectTransform>();
			}
			return _innerMapRect;
		}
	}



	/// <summary>
	/// Gets the real map radius.
	/// </summary>
	/// <returns>Distance from the local center of the map to edge.</returns>
	public float getMapRadius()
	{
		Vector3[] corners = new Vector3[4];
		InnerMapRect.GetLocalCorners(corners);
		float rad;
		// Takes the smaller half-extent so the radius fits both width and height. With a centred
		// pivot, a 200×100 rect gives corners[0] = (-100, -50) and a radius of 50.
		if (Mathf.Abs(corners[0].x) < Mathf.Abs(corners[0].y))
		{
			rad = Mathf.Abs(corners[0].x);
		}
		else
		{
			rad = Mathf.Abs(corners[0].y);
		}
		return rad;
	}
}
