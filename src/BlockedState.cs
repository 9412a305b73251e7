/*
 * A state with no behaviour of its own: its Tick ends at once.
 */
using System;

namespace game {
	public class BlockedState : BaseState {
		public override Type Type => typeof(BlockedState);
	}
}
