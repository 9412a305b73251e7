/*
 * Keeps a character standing still: on entry it stops moving and turns at once through RotateFace.
 */
using System;
using System.Collections;

namespace game {
	public class StandIdleState : BaseState {
		private readonly CMovingCharacter _movingCharacter;
    
		public override Type Type => typeof(StandIdleState);
		
		
		public StandIdleState(CMovingCharacter movingCharacter) {
			_movingCharacter = movingCharacter;
		}

		//for not calling parent's Tick()
		public override IEnumerator Tick() {
			yield return null;
		}

		public override void OnStateEnter() {
			_movingCharacter.StopMoving();
			_movingCharacter.RotateFace();
		}
	}
}
