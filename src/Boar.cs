/*
 * A boar is an enemy whose main state is BoarBehaviorState. SetFieldTarget checks every Boar in
 * the scene, itself included, and claims the first listed field that is not "blocked" and held by
 * no boar, or null when none fits.
 */
using System.Collections.Generic;
using System.Linq;
using Interactable;
using UnityEngine;

namespace game {
	/// <summary>
	/// Raids fields: each boar claims a field that no other boar holds.
	/// </summary>
	public class Boar : CEnemy {
		public List<InteractableObject> Fields = new List<InteractableObject>();
		private InteractableObject _claimedField;

		public InteractableObject SetFieldTarget() {
			var boars = FindObjectsOfType<Boar>();
			_claimedField = Fields.Find(f => f.StatesApi.CurrentStateName != "blocked" && boars.All(b => b._claimedField != f));
			return _claimedField;
		}

		public void ReleaseFieldTarget(InteractableObject field) {
			if (_claimedField == field) {
				_claimedField = null;
			}
		}

		public override void GoToMainState() {
			StateMachine.SetState(new BoarBehaviorState(this));
		}
	}
}
