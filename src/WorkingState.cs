using System;
using Interactable;

namespace game {
	/// <summary>
	/// Works at the target until StopWorking, with the animation the target names for the
	/// worker's kind.
	/// </summary>
	public class WorkingState : BaseState {
		private readonly CWorker _worker;
		private readonly InteractableObject _target;

		public override Type Type => typeof(WorkingState);

		public WorkingState(CWorker worker, InteractableObject target) {
			_worker = worker;
			_target = target;
		}

		public override void OnStateEnter() {
			_worker.SetDirection(_target.transform.position);
			_worker.SetWorkAnimation(_target.RequiredWorkers.Find(r => r.WorkerType == _worker.WorkerType).Animation);
		}
	}
}
