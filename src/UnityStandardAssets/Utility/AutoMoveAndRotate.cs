using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class AutoMoveAndRotate : MonoBehaviour
	{
		public Transform target;
		public float walkingSpeed = 1.5f;

		private void Update ()
		{
			// Turns toward the target and walks to it in scaled time, then stays there.
			Vector3 toTarget = target.position - transform.position;
			if (toTarget == Vector3.zero)
			{
				return;
			}
			transform.rotation = Quaternion.LookRotation (toTarget);
			transform.position = Vector3.MoveTowards (transform.position, target.position, walkingSpeed * Time.deltaTime);
		}
	}
}
