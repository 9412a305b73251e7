/*
 * Runs an enemy's defeat. On entry it stops the enemy, plays the defeat sound, removes it from the
 * active enemy list and adds award progress. Tick fires the defeat events, then returns the enemy
 * to its spawn pool, or sends it walking back when it has no die animation.
 */
using System;
using System.Collections;
using Interactable;
using UnityEngine;

namespace game {
	public class EnemyDieState : BaseState {
		private CEnemy _enemy;

		private static readonly int DieAction = Animator.StringToHash("die");
		private GameController _gc;
    
		public override Type Type => typeof(EnemyDieState);

		public EnemyDieState(CEnemy enemy) {
			_enemy = enemy;
		}

		public override IEnumerator Tick() {
			_enemy.OnDefeated.Invoke(_enemy);
			_enemy.Config.OnDeathAnimationStarted.Invoke();
			// Skeletons skip the animation check and go back to the pool after two seconds.
			if (_enemy.Config.Type == EnemyType.SKELETON) {
				yield return new WaitForSeconds(2f);
				_enemy.SpawnPoint.PutEnemyBackToPool(_enemy);
			}
			else if (_enemy.Animator.HasState(0, DieAction)) {
				_enemy.Animator.Play(DieAction);
				// Waiting one frame lets the animator enter die before its normalized time is
				// read.
				yield return null;
				while (_enemy.Animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1) {
					yield return null;
				}
				_enemy.SpawnPoint.PutEnemyBackToPool(_enemy);
			}
			else {
				// Enemies without a die state retreat through EnemyMoveBackState instead.
				_enemy.StateMachine.SetState(new EnemyMoveBackState(_enemy));
			}

			_enemy.Config.OnDeathAnimationFinished.Invoke();
		}

		public override void OnStateEnter() {
			_enemy.StopMoving();
			_gc = GameController.Instance;
			_gc.GetSoundManager().PlayOneShotSound(_enemy.Config.DefeatSound);
			CLevelController.Instance.GetUnitController().RemoveActiveEnemy(_enemy);
			ApplyCollectableAward();
		}
    
		private void ApplyCollectableAward() {
			var awardsController = _gc.GetAwardsController();
			// Wolf and Apollo wolf add to the same counter; types not listed add nothing.
			switch (_enemy.Config.Type) {
				case EnemyType.BOAR: {
					awardsController.AddAwardCollectableProgress(AwardCollectableType.KILL_X_BOARS, 1);
					break;
				}
				case EnemyType.SUCCUBUS: {
					awardsController.AddAwardCollectableProgress(AwardCollectableType.KILL_X_SUCCUBUS, 1);
					break;
				}
				case EnemyType.WOLF: 
				case EnemyType.APOLLO_WOLF: {
					awardsController.AddAwardCollectableProgress(AwardCollectableType.KILL_X_WOLFS, 1);
					break;
				}
				case EnemyType.SPIRIT: {
					awardsController.AddAwardCollectableProgress(AwardCollectableType.KILL_X_GORGONS, 1);
					break;
				}
			}
		}
	}
}
