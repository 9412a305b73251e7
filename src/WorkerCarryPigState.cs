using System;
using System.Collections;

namespace game {
	/// <summary>
	/// Carries the pig home, hidden on the way, and puts it down there.
	/// </summary>
	public class WorkerCarryPigState : BaseState {
		private readonly CWorker _worker;
		private readonly Pig _pig;

		public override Type Type => typeof(WorkerCarryPigState);

		public WorkerCarryPigState(CWorker worker, Pig pig) {
			_worker = worker;
			_pig = pig;
		}

		public override IEnumerator Tick() {
			_pig.gameObject.SetActive(false);
			yield return _worker.MoveToPoint(_worker.HomePoint, false);
			_pig.transform.position = _worker.transform.position;
			_pig.gameObject.SetActive(true);
			_worker.StateMachine.SetState(new IdleState(_worker));
		}
	}
}
