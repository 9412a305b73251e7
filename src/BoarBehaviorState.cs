/*
 * Runs a boar's endless loop: claim a field target and attack it or, with none, wander to a random
 * free waypoint; every round ends with a three-second wait.
 */
using System;
using System.Collections;
using Interactable;
using UnityEngine;

namespace game {
	public class BoarBehaviorState : BaseState {
		private readonly Boar _boar;
		private InteractableObject _target;
		private int _patrolIndex;

		public override Type Type => typeof(BoarBehaviorState);

		public BoarBehaviorState(Boar boar) {
			_boar = boar;
		}

		public override IEnumerator Tick() {
			while (true) {
				_target = _boar.SetFieldTarget();
				// A null result means nothing to attack, so this round goes to the wander branch.
				if (_target != null) {
					yield return _boar.MoveToPoint(_target.PlacePos);
					_boar.StopMoving();
					_target.CancelInteraction();
					_boar.SetDirection(_target.transform.position);
					_boar.Animator.Play("attack");
					yield return null;
					// The target is blocked one frame after the attack animation starts, then
					// handed back through ReleaseFieldTarget.
					_target.StatesApi.SetStateByName("blocked");
					_boar.ReleaseFieldTarget(_target);
					yield return new WaitForSeconds(3f);
				}
				else {
					yield return _boar.MoveToPoint(
						CWaypoints.Instance.GetRandomFreePoint(_boar.CurrentRoadPoint));
					_boar.StopMoving();
					yield return new WaitForSeconds(3f);
				}
			}
		}

		public override void OnStateExit() {
			_boar.ReleaseFieldTarget(_target);
		}
	}
}
