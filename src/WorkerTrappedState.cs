/*
 * A worker state that overrides only Type, adding no behaviour.
 */
using System;

namespace game {
	public class WorkerTrappedState : BaseState {
		public override Type Type => typeof(WorkerTrappedState);
	}
}
