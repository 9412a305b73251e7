/*
 * Walks a character to a point after an optional delay, then hands it to StandIdleState.
 */
using System;
using System.Collections;
using UnityEngine;

namespace game {
	public class MoveToPointState : BaseState {
		private readonly CMovingCharacter _movingCharacter;
		private readonly Point _targetPoint;
		private float _delay;
    
		public override Type Type => typeof(MoveToPointState);

		public MoveToPointState(CMovingCharacter movingCharacter, Point targetPoint, float delay = 0) {
			_movingCharacter = movingCharacter;
			_targetPoint = targetPoint;
			_delay = delay;
		}
    
		public override IEnumerator Tick() {
			if (_delay > 0) {
				yield return new WaitForSeconds(_delay);
			}

			// The default danger handling drops the last path point, so the walk ends one point
			// short of the target.
			yield return _movingCharacter.MoveToPoint(_targetPoint);
			
			_movingCharacter.StateMachine.SetState(new StandIdleState(_movingCharacter));
		}
	}
}
