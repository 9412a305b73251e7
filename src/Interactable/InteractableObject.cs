using System.Collections.Generic;
using game;
using UnityEngine;

namespace Interactable {
	/// <summary>
	/// A building or field that workers are sent to; they stand at PlacePos and play the animation
	/// that RequiredWorkers names for their kind.
	/// </summary>
	public class InteractableObject : MonoBehaviour {
		public Point PlacePos;
		public List<RequiredWorker> RequiredWorkers = new List<RequiredWorker>();

		public StatesApi StatesApi { get; } = new StatesApi();

		public void CancelInteraction() {
			foreach (var worker in FindObjectsOfType<CWorker>()) {
				worker.RemoveTarget(this);
			}
		}
	}
}
