/*
 * Worker character that reacts to orders, threats and level events by switching its state machine.
 * Targets arrive through AddTarget and are dropped through RemoveTarget or StopWorking. Stun,
 * scare and alarm requests each compare the current state type against a list of states they must
 * not interrupt. Start sets the home and idle points, enters an idle or spawn-animation state, and
 * listens for the level finishing. Buffs set flags that CanBeScared reads and toggle particle
 * effects from the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interactable;
using UnityEngine;

namespace game {
	public class CWorker : CMovingCharacter {
		public E_PEOPLE_TYPE WorkerType;
		public bool VisibleAtHomePoint;
		public AudioClip OrderReceivedSound;
		public AudioClip AttackOrderReceiveSound;
		public float RunSpeed = 4;
		public float IdleMoveSpeed = .5f;
		public float IdleWaitTime = 5f;
		/// <summary>
		/// Filled in Start by SetHomeAndIdlePoints while still null.
		/// </summary>
		public Point HomePoint { get; set; }
		public Point StayIdlePoint { get; set; }

		[HideInInspector] public InteractableObject TargetObject;
		[HideInInspector] public CEnemy TargetEnemy;

		private ResourceList _bag;

		private static readonly int BoolIsBag = Animator.StringToHash("IsBag");

		public bool IsInvisibilityOn { get; private set; }
		
		public bool IsShieldOn { get; private set; }
		
		public bool WasScaredRecently { get; set; }

		/// <summary>
		/// Setting it also drives the animator's IsBag flag, which is on whenever the bag is
		/// non-null.
		/// </summary>
		public ResourceList Bag {
			get => _bag;
			set {
				_bag = value;
				Animator.SetBool(BoolIsBag, _bag != null);
			}
		}


		/// <summary>
		/// Free only in either idle state; every other state counts as busy.
		/// </summary>
		public bool IsFree() {
			return StateMachine.CurrentState.Type == typeof(HomeIdleState) ||
			       StateMachine.CurrentState.Type == typeof(IdleState);
		}

		public void AddTarget(WorkerTarget target) {
			if (target.Type == TargetType.BUILDING) {
				TargetObject = target.TargetObject;
				// If the road to the target has a dangerous point, the target's interaction is
				// cancelled and the worker's state stays as it is.
				var dangerPoint = Waypoints.GetRoadDangerousPoint(CurrentRoadPoint, TargetObject.PlacePos, false);
				//prevents system from breaking when one road repeatedly adds task while other are trying to pass through it  
				if (dangerPoint != null) {
					TargetObject.CancelInteraction();
				}
				else {
					StateMachine.SetState(new MovingToWorkState(this, TargetObject));
				}
			}
			else {
				// Enemy orders use the enemy's current road point as the destination and start
				// FollowEnemyState instead.
				TargetEnemy = target.TargetEnemy;
				var dangerPoint = Waypoints.GetRoadDangerousPoint(CurrentRoadPoint, TargetEnemy.CurrentRoadPoint, false);
				if (dangerPoint != null) {
					TargetEnemy.CancelInteraction();
				}
				else {
					StateMachine.SetState(new FollowEnemyState(this, TargetEnemy));
				}
			}
		}

		public void RemoveTarget(InteractableObject target) {
			// Ignored unless this is the worker's current target and the worker is not already
			// working on it.
			if (TargetObject == null ||
			    TargetObject != target ||
			    StateMachine.CurrentState.Type == typeof(WorkingState)) {
				return;
			}

			TargetObject = null;
			// Only a worker still walking to the target goes back to idle; other states keep
			// running with the target cleared.
			if (StateMachine.CurrentState.Type == typeof(MovingToWorkState)) {
				StateMachine.SetState(new IdleState(this));
			}
		}

		public void RemoveTarget(CEnemy target) {
			if (TargetEnemy == null ||
			    TargetEnemy != target ||
			    StateMachine.CurrentState.Type == typeof(FightingState)) {
				return;
			}

			TargetEnemy = null;
			if (StateMachine.CurrentState.Type == typeof(FollowEnemyState)) {
				StateMachine.SetState(new IdleState(this));
			}
		}


		public void StunMe() {
			// Only plain workers can be stunned, and not while home idle, already stunned or
			// working inside a building.
			if (WorkerType != E_PEOPLE_TYPE.E_WORKER ||
			    StateMachine.CurrentState.Type == typeof(HomeIdleState) ||
			    StateMachine.CurrentState.Type == typeof(StunnedState) ||
			    StateMachine.CurrentState.Type == typeof(BuildingWorkingState)) {
				return;
			}

			StateMachine.SetState(new StunnedState(this, CLevelController.Instance.StunInteractablePrefab));
		}

		/// <summary>
		/// Returns whether the scare took effect, so callers can tell when it was refused.
		/// </summary>
		public bool ScareMe() {

			if(!CanBeScared()) {
				return false;
			}

			StateMachine.SetState(new ScaredState(this));
			return true;
		}

		public bool CanBeScared() {
			// Refused for non-workers, while invisible or shielded, and in any listed state,
			// including being already scared.
			return WorkerType == E_PEOPLE_TYPE.E_WORKER &&
				!IsInvisibilityOn &&
				!IsShieldOn &&
				StateMachine.CurrentState.Type != typeof(HomeIdleState) &&
				StateMachine.CurrentState.Type != typeof(BlockedState) &&
				StateMachine.CurrentState.Type != typeof(ScaredState) &&
				StateMachine.CurrentState.Type != typeof(StunnedState) &&
				StateMachine.CurrentState.Type != typeof(WorkerStonedState) &&
				StateMachine.CurrentState.Type != typeof(WorkerTrappedState) &&
				StateMachine.CurrentState.Type != typeof(WorkerCharmedState) &&
				StateMachine.CurrentState.Type != typeof(WorkerAnimationWaitState) &&
				StateMachine.CurrentState.Type != typeof(CapturedByGoblinState) &&
				StateMachine.CurrentState.Type != typeof(WorkerFreedFromCaveState) &&
				StateMachine.CurrentState.Type != typeof(WorkerCarryPigState) &&
				StateMachine.CurrentState.Type != typeof(BuildingWorkingState);
		}
		
		public void AlarmBell(Point alarmPoint) {
			// Same pattern as CanBeScared, without the buff checks and with its own list of
			// states.
			if (WorkerType != E_PEOPLE_TYPE.E_WORKER ||
			    StateMachine.CurrentState.Type == typeof(HomeIdleState) ||
			    StateMachine.CurrentState.Type == typeof(BlockedState) ||
			    StateMachine.CurrentState.Type == typeof(ScaredState) ||
			    StateMachine.CurrentState.Type == typeof(BuildingWorkingState) ||
			    StateMachine.CurrentState.Type == typeof(StunnedState) ||
			    StateMachine.CurrentState.Type == typeof(WorkerTrappedState) ||
			    StateMachine.CurrentState.Type == typeof(WorkerCharmedState) ||
				StateMachine.CurrentState.Type == typeof(WorkerCarryPigState) ||
			    StateMachine.CurrentState.Type == typeof(WorkerStonedState) ||
			    StateMachine.CurrentState.Type == typeof(WorkerAnimationWaitState) ||
			    StateMachine.CurrentState.Type == typeof(CapturedByGoblinState) ||
			    StateMachine.CurrentState.Type == typeof(WorkerFreedFromCaveState)) {
				return;
			}

			StateMachine.SetState(new AlarmBellState(this, alarmPoint));
		}

		public void SetWorkAnimation(string animationName) {
			// An unknown animation name logs a warning and falls back to Idle.
			if (!Animator.HasState(0, Animator.StringToHash(animationName))) {
				UnityEngine.Debug.LogWarning($"Animation {animationName} does not exists for worker {gameObject.name}");
				Animator.Play(Idle);
				return;
			}

			Animator.Play(animationName);
		}

		public void SetBag(ResourceList resList) {
			// Null or empty lists leave the current bag untouched; otherwise level resource
			// bonuses are applied before the list is stored.
			if (resList != null && !resList.IsEmpty()) {
				Bag = CLevelController.Instance.ApplyAllResourceBonuses(resList);
			}
		}

		public void ToggleInvisibilityBuff(bool isOn) {
			IsInvisibilityOn = isOn;
			SetEffectByName(ParticleEffects.INVISIBLE, isOn);
			
			// Expects a child at image/worker with a SkinnedMeshRenderer.
			var skinnedMeshRenderer = transform.Find("image/worker").gameObject.GetComponent<SkinnedMeshRenderer>();
			var colorPropertyNames = new List<string> { "_Color", "_TintColor", "_OutlineColor" };
			
			foreach (var colorProp in colorPropertyNames) {
				var color = skinnedMeshRenderer.material.GetColor(colorProp);
				// Alpha is 0.25 while invisible and 1 when off, on each of the three color
				// properties.
				color.a = isOn ? 0.25f : 1f;
				skinnedMeshRenderer.material.SetColor(colorProp, color);
			}
		}

		public void ToggleShieldBuff(bool isOn) {
			IsShieldOn = isOn;
			SetEffectByName(ParticleEffects.SHIELD, isOn);
		}

		public void StopWorking() {
			if (StateMachine.CurrentState.Type == typeof(WorkingState) ||
			    StateMachine.CurrentState.Type == typeof(BuildingWorkingState)) {
				// A worker whose target has a non-enchanted Pig component switches to carrying it;
				// any other working worker goes idle.
				var maybePig = TargetObject?.GetComponent<Pig>();
				if(maybePig != null && !maybePig.IsEnchantedWorker) {
					StateMachine.SetState(new WorkerCarryPigState(this, maybePig));
				}
				else {
					StateMachine.SetState(new IdleState(this));
				}
			}

			// Targets are cleared in every state, even when no state change happened.
			TargetObject = null;
			TargetEnemy = null;
		}


		private void SetHomeAndIdlePoints() {
			if (StayIdlePoint == null) {
				StayIdlePoint = CurrentRoadPoint;
			}

			// Mercenaries, dogs and militia use their starting spot as home; every other type goes
			// home to the unit controller's door point.
			switch (WorkerType) {
				case E_PEOPLE_TYPE.E_MERCENARY:
				case E_PEOPLE_TYPE.E_DOG:
				case E_PEOPLE_TYPE.E_MILITIA: {
					if (HomePoint == null) {
						HomePoint = CurrentRoadPoint;
					}

					break;
				}
				default: {
					if (HomePoint == null) {
						HomePoint = UnitController.DoorPoint;
					}

					break;
				}
			}
		}

		protected void Start() {
			SetHomeAndIdlePoints();
			UnitController = CLevelController.Instance.GetUnitController();
			
			// Zero time since load means the worker was placed with the level, so it skips the
			// awakening animation.
			if (Time.timeSinceLevelLoad == 0) {
				StateMachine.SetState(new IdleState(this));
			}
			else {
				StateMachine.SetState(new AwakeAnimationState(this));
			}

			// When the level finishes, plain workers not working inside a building switch to the
			// happy animation.
			CLevelController.Instance.LevelFinished.AddListener(() => {
				if (WorkerType == E_PEOPLE_TYPE.E_WORKER &&
				    StateMachine.CurrentState.Type != typeof(BuildingWorkingState)) {
					StateMachine.SetState(new HappyAnimationState(this));
				}
			});
		}
	}
}
