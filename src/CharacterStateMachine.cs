using UnityEngine;

namespace game {
	public class CharacterStateMachine : MonoBehaviour {
		private Coroutine _tick;

		public BaseState CurrentState { get; private set; } = new EmptyState();

		public void SetState(BaseState state) {
			CurrentState.OnStateExit();
			if (_tick != null) {
				StopCoroutine(_tick);
			}

			CurrentState = state;
			state.OnStateEnter();
			var tick = StartCoroutine(state.Tick());
			// A Tick that sets another state before its first yield keeps that state's coroutine.
			if (CurrentState == state) {
				_tick = tick;
			}
		}
	}
}
