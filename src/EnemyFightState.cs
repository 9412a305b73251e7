/*
 * Holds an enemy in its attack: on entry it stops, turns toward the character it fights and plays
 * the attack animation.
 */
using System;
using UnityEngine;

namespace game {
	public class EnemyFightState : BaseState {
		private CEnemy _enemy;
		private CMovingCharacter _character;
		private static readonly int AttackAction = Animator.StringToHash("attack");
    
		public override Type Type => typeof(EnemyFightState);

		public EnemyFightState(CEnemy enemy, CMovingCharacter character) {
			_enemy = enemy;
			_character = character;
		}

		public override void OnStateEnter() {
			_enemy.StopMoving();
			_enemy.SetDirection(_character.transform.position);
			_enemy.Animator.Play(AttackAction);
		}

	}
}
