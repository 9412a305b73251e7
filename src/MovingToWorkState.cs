/*
 * A worker state whose Tick plays the worker's order sound through the game's sound manager, then
 * waits on MoveToPoint's routine to the target's place position. Once that routine ends, it sets
 * the worker's state machine to WorkingState for the same target.
 */
using System;
using System.Collections;
using Interactable;

namespace game {
	public class MovingToWorkState : BaseState {
		private readonly CWorker _worker;
		private readonly InteractableObject _target;

		public override Type Type => typeof(MovingToWorkState);

		public MovingToWorkState(CWorker worker, InteractableObject target) {
			_worker = worker;
			_target = target;
		}

		public override IEnumerator Tick() {
			GameController.Instance.GetSoundManager().PlayOneShotSound(_worker.OrderReceivedSound);
			yield return _worker.MoveToPoint(_target.PlacePos, false);
			_worker.StateMachine.SetState(new WorkingState(_worker, _target));
		}
	}
}
