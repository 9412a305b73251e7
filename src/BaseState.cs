using System;
using System.Collections;

namespace game {
	/// <summary>
	/// A character's state: CharacterStateMachine calls OnStateEnter, runs Tick as a coroutine and
	/// calls OnStateExit when the next state is set.
	/// </summary>
	public abstract class BaseState {
		public abstract Type Type { get; }

		public virtual IEnumerator Tick() {
			yield break;
		}

		public virtual void OnStateEnter() {
		}

		public virtual void OnStateExit() {
		}
	}
}
