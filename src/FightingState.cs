using System;
using System.Collections;
using UnityEngine;

namespace game {
	/// <summary>
	/// Holds the enemy in a fight for a while, then the enemy dies and the worker goes idle.
	/// </summary>
	public class FightingState : BaseState {
		private const float FightTime = 2f;
		private readonly CWorker _worker;
		private readonly CEnemy _enemy;

		public override Type Type => typeof(FightingState);

		public FightingState(CWorker worker, CEnemy enemy) {
			_worker = worker;
			_enemy = enemy;
		}

		public override void OnStateEnter() {
			_worker.StopMoving();
			_worker.SetDirection(_enemy.transform.position);
			_enemy.StateMachine.SetState(new EnemyFightState(_enemy, _worker));
			_worker.Animator.Play("attack");
		}

		public override IEnumerator Tick() {
			yield return new WaitForSeconds(FightTime);
			_enemy.StateMachine.SetState(new EnemyDieState(_enemy));
			_worker.StateMachine.SetState(new IdleState(_worker));
		}
	}
}
