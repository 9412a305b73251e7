/*
 * A worker state that shows the scared effect on entry, marks the worker as recently scared and
 * switches to run speed. Tick runs the worker to its home point, then sets HomeIdleState. Any
 * exit, by that switch or another, clears the effect and resets speed, but WasScaredRecently stays
 * set.
 */
using System;
using System.Collections;

namespace game {
	/// <summary>
	/// Runs home scared and stays there.
	/// </summary>
	public class ScaredState : BaseState {
		private readonly CWorker _worker;

		public override Type Type => typeof(ScaredState);

		public ScaredState(CWorker worker) {
			_worker = worker;
		}

		public override void OnStateEnter() {
			_worker.SetEffectByName(CMovingCharacter.ParticleEffects.SCARED, true);
			_worker.WasScaredRecently = true;
			_worker.Speed = _worker.RunSpeed;
		}

		public override IEnumerator Tick() {
			yield return _worker.MoveToPoint(_worker.HomePoint, false);
			_worker.StateMachine.SetState(new HomeIdleState(_worker));
		}

		public override void OnStateExit() {
			_worker.SetEffectByName(CMovingCharacter.ParticleEffects.SCARED, false);
			_worker.ResetSpeed();
		}
	}
}
