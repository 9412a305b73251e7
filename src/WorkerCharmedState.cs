/*
 * A worker state that overrides only its Type and nothing else.
 */
using System;

namespace game {
	public class WorkerCharmedState : BaseState {
		public override Type Type => typeof(WorkerCharmedState);
	}
}
