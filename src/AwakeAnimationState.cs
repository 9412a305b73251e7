using System;
using System.Collections;

namespace game {
	/// <summary>
	/// Plays the awake animation to its end, then goes idle.
	/// </summary>
	public class AwakeAnimationState : BaseState {
		private readonly CWorker _worker;

		public override Type Type => typeof(AwakeAnimationState);

		public AwakeAnimationState(CWorker worker) {
			_worker = worker;
		}

		public override IEnumerator Tick() {
			_worker.Animator.Play("awake");
			// Waits a frame so the state info reflects the awake animation.
			yield return null;
			while (_worker.Animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1) {
				yield return null;
			}

			_worker.StateMachine.SetState(new IdleState(_worker));
		}
	}
}
