/*
 * A worker state with nothing of its own but its Type.
 */
using System;

namespace game {
	public class WorkerStonedState : BaseState {
		public override Type Type => typeof(WorkerStonedState);
	}
}
