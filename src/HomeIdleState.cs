using System;

namespace game {
	/// <summary>
	/// Stands at home, hidden unless the worker is visible there.
	/// </summary>
	public class HomeIdleState : BaseState {
		private readonly CWorker _worker;

		public override Type Type => typeof(HomeIdleState);

		public HomeIdleState(CWorker worker) {
			_worker = worker;
		}

		public override void OnStateEnter() {
			_worker.StopMoving();
			_worker.IsVisible = _worker.VisibleAtHomePoint;
		}

		public override void OnStateExit() {
			_worker.IsVisible = true;
		}
	}
}
