using UnityEngine;
using UnityEngine.Events;

namespace game {
	/// <summary>
	/// The level: its unit controller (on this object or a child), bonuses and level events.
	/// </summary>
	public class CLevelController : MonoBehaviour {
		public static CLevelController Instance;

		public BonusesController BonusesController = new BonusesController();
		public GameObject StunInteractablePrefab;
		public UnityEvent LevelFinished = new UnityEvent();

		private CUnitController _unitController;

		private void Awake() {
			Instance = this;
			_unitController = GetComponentInChildren<CUnitController>(true);
		}

		public CUnitController GetUnitController() {
			return _unitController;
		}

		public ResourceList ApplyAllResourceBonuses(ResourceList income) {
			return BonusesController.ApplyAllResourceBonuses(income);
		}
	}
}
