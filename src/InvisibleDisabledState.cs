/*
 * Hides a character's renderers and then disables the character component itself.
 */
using System;

namespace game {
	public class InvisibleDisabledState : BaseState {
		private readonly CMovingCharacter _movingCharacter;
    
    
		public override Type Type => typeof(InvisibleDisabledState);
    
		public InvisibleDisabledState(CMovingCharacter movingCharacter) {
			_movingCharacter = movingCharacter;
		}
    
		public override void OnStateEnter() {
			// Visibility is set first, through the IsVisible setter's renderer pass.
			_movingCharacter.IsVisible = false;
			_movingCharacter.enabled = false;
		}
	}
}
