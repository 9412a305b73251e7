/*
 * A worker state that plays the attack order sound on its first tick, follows the enemy until
 * FollowTarget finishes, then sets FightingState with the same enemy.
 */
using System;
using System.Collections;

namespace game {
	public class FollowEnemyState : BaseState {
		private readonly CWorker _worker;
		private readonly CEnemy _enemy;

		public override Type Type => typeof(FollowEnemyState);

		public FollowEnemyState(CWorker worker, CEnemy enemy) {
			_worker = worker;
			_enemy = enemy;
		}

		public override IEnumerator Tick() {
			GameController.Instance.GetSoundManager().PlayOneShotSound(_worker.AttackOrderReceiveSound);
			yield return _worker.FollowTarget(_enemy);
			_worker.StateMachine.SetState(new FightingState(_worker, _enemy));
		}
	}
}
