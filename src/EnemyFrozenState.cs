/*
 * Freezes an enemy inside an ice block for a set time. On entry it disables the animator and mouse
 * interaction and removes the enemy from the active list; exit restores all three.
 */
using System;
using System.Collections;
using UnityEngine;

namespace game {
	public class EnemyFrozenState : BaseState {
		private CEnemy _enemy;
		private float _freezeTime;

		public override Type Type => typeof(EnemyFrozenState);

		public EnemyFrozenState(CEnemy enemy, float freezeTime) {
			_enemy = enemy;
			_freezeTime = freezeTime;
		}

		public override IEnumerator Tick() {
			var iceblock = _enemy.transform.Find("iceblock");
			iceblock.gameObject.SetActive(true);
			iceblock.GetComponentInChildren<Animator>().Play("show");
			while (_freezeTime > 0) {
				// Counts down with scaled frame time, so the freeze follows Time.timeScale.
				_freezeTime -= Time.deltaTime;
				yield return null;
			}

			iceblock.GetComponentInChildren<Animator>().Play("hide");
			yield return null; //to prevent wrong normalized time
			// Waits for the hide animation to finish before removing the block and returning to
			// the main state.
			while (iceblock.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime < 1) {
				yield return null;
			}

			iceblock.gameObject.SetActive(false);
			_enemy.GoToMainState();
		}

		public override void OnStateEnter() {
			_enemy.Animator.enabled = false;
			_enemy.MouseEvents.IsInteractionDisabled = true;
			CLevelController.Instance.GetUnitController().RemoveActiveEnemy(_enemy);
		}

		public override void OnStateExit() {
			_enemy.Animator.enabled = true;
			_enemy.MouseEvents.IsInteractionDisabled = false;
			CLevelController.Instance.GetUnitController().AddActiveEnemy(_enemy);
		}
	}
}
