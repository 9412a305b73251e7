using System.Collections.Generic;
using UnityEngine;

namespace game {
	/// <summary>
	/// Where enemies come from and where defeated ones wait, inactive, in the pool.
	/// </summary>
	public class CSpawnPoint : MonoBehaviour {
		public Point RoadPoint;

		public List<CEnemy> Pool { get; } = new List<CEnemy>();

		public void PutEnemyBackToPool(CEnemy enemy) {
			enemy.gameObject.SetActive(false);
			Pool.Add(enemy);
		}
	}
}
