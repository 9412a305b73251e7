/*
 * A component marking its object, with one public flag, IsEnchantedWorker.
 */
using UnityEngine;

namespace game {
	public class Pig : MonoBehaviour {
		public bool IsEnchantedWorker;
	}
}
