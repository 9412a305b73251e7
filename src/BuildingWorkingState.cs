/*
 * A named state with no behaviour: its Tick ends at once.
 */
using System;

namespace game {
	public class BuildingWorkingState : BaseState {
		public override Type Type => typeof(BuildingWorkingState);
	}
}
