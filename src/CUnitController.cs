using System.Collections.Generic;
using UnityEngine;

namespace game {
	/// <summary>
	/// Keeps the enemies that are active on the level, and the door that workers go home to.
	/// </summary>
	public class CUnitController : MonoBehaviour {
		public Point DoorPoint;

		public List<CEnemy> ActiveEnemies { get; } = new List<CEnemy>();

		public void AddActiveEnemy(CEnemy enemy) {
			if (!ActiveEnemies.Contains(enemy)) {
				ActiveEnemies.Add(enemy);
			}
		}

		public void RemoveActiveEnemy(CEnemy enemy) {
			ActiveEnemies.Remove(enemy);
		}
	}
}
