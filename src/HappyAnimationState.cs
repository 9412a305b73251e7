/*
 * On entry the worker stops and plays "happy"; nothing ends the state until another is set.
 */
using System;

namespace game {
	public class HappyAnimationState : BaseState {
		private readonly CWorker _worker;

		public override Type Type => typeof(HappyAnimationState);

		public HappyAnimationState(CWorker worker) {
			_worker = worker;
		}

		public override void OnStateEnter() {
			_worker.StopMoving();
			_worker.Animator.Play("happy");
		}
	}
}
