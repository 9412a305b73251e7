/*
 * Walks a defeated enemy back to its spawn's road point at a fixed speed of 4, then raises
 * OnDefeated and returns it to the pool.
 */
using System;
using System.Collections;
using UnityEngine;

namespace game {
	public class EnemyMoveBackState : BaseState {
		private readonly CEnemy _enemy;
    
		public override Type Type => typeof(EnemyMoveBackState);

		public EnemyMoveBackState(CEnemy enemy) {
			_enemy = enemy;
		}

		public override IEnumerator Tick() {
			// Passing false keeps the final path point, so the enemy reaches the spawn point
			// itself.
			yield return _enemy.MoveToPoint(_enemy.SpawnPoint.RoadPoint, false);
			_enemy.OnDefeated.Invoke(_enemy);
			_enemy.SpawnPoint.PutEnemyBackToPool(_enemy);
		}

		public override void OnStateEnter() {
			_enemy.Speed = 4;
		}

		public override void OnStateExit() {
			_enemy.ResetSpeed();
		}
	}
}
