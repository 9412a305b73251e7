/*
 * A component holding one public flag for other code to set and read.
 */
using UnityEngine;

namespace game {
	public class MouseEvents : MonoBehaviour {
		public bool IsInteractionDisabled;
	}
}
