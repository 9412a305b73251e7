using System.Collections;
using UnityEngine;

namespace game {
	/// <summary>
	/// A timed effect on one character: Apply starts it, and it ends by itself when its duration
	/// is over.
	/// </summary>
	public abstract class StatusEffect {
		protected readonly CMovingCharacter Character;
		private float _timeLeft;

		protected StatusEffect(CMovingCharacter character, float duration) {
			Character = character;
			_timeLeft = duration;
		}

		public bool IsOver { get; private set; }

		public void Apply() {
			OnStart();
			Character.StartCoroutine(Run());
		}

		/// <summary>
		/// A running effect lasts longer by the other's duration.
		/// </summary>
		public void SumEffect(StatusEffect other) {
			_timeLeft += other._timeLeft;
		}

		protected abstract void OnStart();

		protected abstract void OnEnd();

		private IEnumerator Run() {
			while (_timeLeft > 0) {
				yield return null;
				_timeLeft -= Time.deltaTime;
			}

			IsOver = true;
			OnEnd();
		}
	}
}
