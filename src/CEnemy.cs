using UnityEngine;
using UnityEngine.Events;

namespace game {
	/// <summary>
	/// An enemy on the roads; it joins the unit controller's active enemies on Start.
	/// </summary>
	public class CEnemy : CMovingCharacter {
		public EnemyConfig Config = new EnemyConfig();
		public CSpawnPoint SpawnPoint;
		public UnityEvent<CEnemy> OnDefeated = new UnityEvent<CEnemy>();

		public MouseEvents MouseEvents { get; private set; }

		protected void Start() {
			MouseEvents = GetComponent<MouseEvents>();
			UnitController.AddActiveEnemy(this);
			GoToMainState();
		}

		public virtual void GoToMainState() {
			StateMachine.SetState(new StandIdleState(this));
		}

		public void CancelInteraction() {
			foreach (var worker in FindObjectsOfType<CWorker>()) {
				worker.RemoveTarget(this);
			}
		}
	}
}
