using System;
using System.Collections;
using UnityEngine;

namespace game {
	/// <summary>
	/// Stands stunned under a copy of the stun prefab for a few seconds, then goes idle.
	/// </summary>
	public class StunnedState : BaseState {
		private const float StunTime = 3f;
		private readonly CWorker _worker;
		private readonly GameObject _stunPrefab;
		private GameObject _stun;

		public override Type Type => typeof(StunnedState);

		public StunnedState(CWorker worker, GameObject stunPrefab) {
			_worker = worker;
			_stunPrefab = stunPrefab;
		}

		public override void OnStateEnter() {
			_worker.StopMoving();
			_stun = UnityEngine.Object.Instantiate(_stunPrefab, _worker.transform);
			_stun.SetActive(true);
			_worker.Animator.Play("stunned");
		}

		public override IEnumerator Tick() {
			yield return new WaitForSeconds(StunTime);
			_worker.StateMachine.SetState(new IdleState(_worker));
		}

		public override void OnStateExit() {
			UnityEngine.Object.Destroy(_stun);
		}
	}
}
