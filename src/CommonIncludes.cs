using System;
using System.Collections;
using UnityEngine;

namespace game {
	/// <summary>
	/// Geometry of the tilted level plane and small coroutine helpers.
	/// </summary>
	public static class CommonIncludes {
		/// <summary>
		/// Depth added per unit of height, so that characters higher on the plane stand further
		/// away.
		/// </summary>
		public const float PlaneAngle = 1f;

		/// <summary>
		/// Up the plane, away from the viewer.
		/// </summary>
		public static readonly Vector3 PlaneForwardDirection = new Vector3(0, 1, 0);

		/// <summary>
		/// The turn about the model's vertical axis from facing the viewer to facing the direction.
		/// </summary>
		public static Quaternion DirectionByVector2(Vector2 direction) {
			return Quaternion.Euler(0, Mathf.Atan2(-direction.x, -direction.y) * Mathf.Rad2Deg, 0);
		}

		/// <summary>
		/// Calls action each frame with a value going from one number to the other over the seconds,
		/// the last call with the end value.
		/// </summary>
		public static IEnumerator UniversalTimeLerp(float from, float to, float seconds, Action<float> action) {
			for (float time = 0; time < seconds; time += Time.deltaTime) {
				action(Mathf.Lerp(from, to, time / seconds));
				yield return null;
			}

			action(to);
		}

		public static void ExecAfterDelay(this MonoBehaviour behaviour, Action action, float seconds) {
			behaviour.StartCoroutine(Delay(action, seconds));
		}

		private static IEnumerator Delay(Action action, float seconds) {
			yield return new WaitForSeconds(seconds);
			action();
		}
	}
}
