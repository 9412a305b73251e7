/*
 * A worker state that overrides only Type; all else comes from BaseState.
 */
using System;

namespace game {
	public class WorkerFreedFromCaveState : BaseState {
		public override Type Type => typeof(WorkerFreedFromCaveState);
	}
}
