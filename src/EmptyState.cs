/*
 * A state with no behaviour of its own, known only by its Type.
 */
using System;

namespace game {
	public class EmptyState : BaseState 
	{
		public override Type Type => typeof(EmptyState);
	}
}
