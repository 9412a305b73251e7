/*
 * A state with no behaviour; only its Type tells it apart.
 */
using System;

namespace game {
	public class CapturedByGoblinState : BaseState {
		public override Type Type => typeof(CapturedByGoblinState);
	}
}
