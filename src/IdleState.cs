/*
 * Runs as a coroutine: the worker takes its idle speed, walks to StayIdlePoint, stops, waits
 * IdleWaitTime seconds, walks to HomePoint and switches to HomeIdleState. Setting any other state
 * stops this walk, and exit always restores normal speed.
 */
using System;
using System.Collections;
using UnityEngine;

namespace game {
	/// <summary>
	/// Strolls to the idle point, waits there and then goes home.
	/// </summary>
	public class IdleState : BaseState {
		private readonly CWorker _worker;

		public override Type Type => typeof(IdleState);

		public IdleState(CWorker worker) {
			_worker = worker;
		}

		public override IEnumerator Tick() {
			_worker.Speed = _worker.IdleMoveSpeed;
			yield return _worker.MoveToPoint(_worker.StayIdlePoint, false);
			_worker.StopMoving();
			yield return new WaitForSeconds(_worker.IdleWaitTime);
			yield return _worker.MoveToPoint(_worker.HomePoint, false);
			_worker.StateMachine.SetState(new HomeIdleState(_worker));
		}

		public override void OnStateExit() {
			_worker.ResetSpeed();
		}
	}
}
