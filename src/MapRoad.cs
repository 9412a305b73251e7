using System.Collections;
using UnityEngine;

namespace game {
	/// <summary>
	/// The dotted road of the map: its children, in order from the start.
	/// </summary>
	public class MapRoad : MonoBehaviour {
		public void ClearRoadPoints() {
			for (int i = 0; i < transform.childCount; i++) {
				transform.GetChild(i).gameObject.SetActive(false);
			}
		}

		public void ShowToPoint(Vector3 position) {
			for (int i = 0; i <= NearestDot(position); i++) {
				transform.GetChild(i).gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Shows the dots after the one nearest to from, up to the one nearest to to, one by one
		/// over the seconds.
		/// </summary>
		public IEnumerator ShowFromPointToPoint(Vector3 from, Vector3 to, float seconds) {
			int first = NearestDot(from) + 1;
			int last = NearestDot(to);
			for (int i = first; i <= last; i++) {
				yield return new WaitForSeconds(seconds / (last - first + 1));
				transform.GetChild(i).gameObject.SetActive(true);
			}
		}

		private int NearestDot(Vector3 position) {
			int nearest = 0;
			for (int i = 1; i < transform.childCount; i++) {
				if ((transform.GetChild(i).position - position).sqrMagnitude <
					(transform.GetChild(nearest).position - position).sqrMagnitude) {
					nearest = i;
				}
			}

			return nearest;
		}
	}
}
