/*
 * A worker state that switches to run speed on entry, moves to a fixed alarm point and stops
 * there; leaving the state restores normal speed, whichever state replaced it.
 */
using System;
using System.Collections;

namespace game {
	/// <summary>
	/// Runs to the alarm point and stands there.
	/// </summary>
	public class AlarmBellState : BaseState {
		private readonly CWorker _worker;
		private readonly Point _alarmPoint;

		public override Type Type => typeof(AlarmBellState);

		public AlarmBellState(CWorker worker, Point alarmPoint) {
			_worker = worker;
			_alarmPoint = alarmPoint;
		}

		public override void OnStateEnter() {
			_worker.Speed = _worker.RunSpeed;
		}

		public override IEnumerator Tick() {
			yield return _worker.MoveToPoint(_alarmPoint, false);
			_worker.StopMoving();
		}

		public override void OnStateExit() {
			_worker.ResetSpeed();
		}
	}
}
