/*
 * A worker state that overrides only Type, keeping BaseState's other behaviour.
 */
using System;

namespace game {
	public class WorkerAnimationWaitState : BaseState {
		public override Type Type => typeof(WorkerAnimationWaitState);
	}
}
