using Interactable;

namespace game {
	/// <summary>
	/// An order for a worker: a building to work at or an enemy to fight, as Type says.
	/// </summary>
	public class WorkerTarget {
		public TargetType Type;
		public InteractableObject TargetObject;
		public CEnemy TargetEnemy;
	}
}
