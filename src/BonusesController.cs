/*
 * Holds the level's percentage bonuses. Speed bonus is the worker percent for a CWorker, the enemy
 * percent for a CEnemy, else 0. Income is built as new resources, counts scaled and rounded: 7 at
 * 20 percent gives 8.4, so 8.
 */
using System;
using System.Linq;
using UnityEngine;

namespace game {
	/// <summary>
	/// The level's bonuses in percent; a negative speed bonus slows.
	/// </summary>
	[Serializable]
	public class BonusesController {
		public float WorkersSpeedPercent;
		public float EnemiesSpeedPercent;
		public float ResourceIncomePercent;

		public float GetCharacterSpeedBonus(CMovingCharacter character) {
			if (character is CWorker) {
				return WorkersSpeedPercent;
			}

			return character is CEnemy ? EnemiesSpeedPercent : 0;
		}

		public ResourceList ApplyAllResourceBonuses(ResourceList income) {
			return new ResourceList {
				Resources = income.Resources.Select(r => new Resource {
					Sprite = r.Sprite,
					Count = Mathf.RoundToInt(r.Count * (1 + ResourceIncomePercent / 100f))
				}).ToList()
			};
		}
	}
}
