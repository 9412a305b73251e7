/*
 * Base behaviour for characters that walk the waypoint graph. Awake caches the model transform,
 * animator, collider, state machine and waypoints, and applies the level speed bonus. Movement
 * coroutines ask CWaypoints for a path and store it in the shared Road list. MoveTo then walks
 * that list segment by segment, updating CurrentRoadPoint and turning the model through
 * SetDirection. Speed combines a base value with percentage buff and debuff and is pushed to the
 * animator on every change. Visibility and named particle children are toggled together, so
 * effects that are on come back when the character is shown again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace game {
	public abstract class CMovingCharacter : MonoBehaviour {

		/// <summary>
		/// Each value maps to a child object name in EffectToGameObjectName.
		/// </summary>
		public enum ParticleEffects {
			INVISIBLE,
			SHIELD,
			SCARED,
			IN_LOVE,
			SLOW,
			FAST,
		}

		public bool PrintDebug = false;
		[HideInInspector] public SphereCollider Collider;
		/// <summary>
		/// Base speed before percentage modifiers; the Speed getter applies them.
		/// </summary>
		[SerializeField] private float _speed = 4;

		public CharacterStateMachine StateMachine { get; protected set; }
		public Point CurrentRoadPoint { get; private set; }


		/// <summary>
		/// Child names used by SetParticleEffect; every ParticleEffects value needs an entry, or
		/// the indexer throws KeyNotFoundException.
		/// </summary>
		public static Dictionary<ParticleEffects, string> EffectToGameObjectName =
			new Dictionary<ParticleEffects, string> {
				{ParticleEffects.INVISIBLE, "invisible_particle"},
				{ParticleEffects.SHIELD, "shield"},
				{ParticleEffects.SCARED, "scary_particle"},
				{ParticleEffects.IN_LOVE, "inlove_particle"},
				{ParticleEffects.SLOW, "slow_particle"},
				{ParticleEffects.FAST, "fast_particle"},
			};

		/// <summary>
		/// Speed captured in Awake before the level bonus is added, and restored by ResetSpeed.
		/// </summary>
		private float _initialSpeed;
		private float _speedPercentBuff = 0;
		private float _speedPercentDebuff = 0;
		protected CWaypoints Waypoints;
		protected CUnitController UnitController;
		protected Transform ModelTransform;
		/// <summary>
		/// Current path, overwritten by each movement call; MoveTo walks it from index 0.
		/// </summary>
		protected List<Point> Road = new List<Point>();
		protected int CurrentRoadIndex;

		public static readonly int FloatSpeed = Animator.StringToHash("Speed");
		public static readonly int StartMoving = Animator.StringToHash("StartMoving");
		public static readonly int Idle = Animator.StringToHash("idle");
		public static readonly int ResetTrigger = Animator.StringToHash("Reset");

		protected Quaternion StartRotation;

		private bool _isVisible = true;

		/// <summary>
		/// Last requested on/off for each effect, so SetVisible can re-enable the active ones.
		/// </summary>
		private Dictionary<ParticleEffects, bool> _particleEffectsStatuses =
			new Dictionary<ParticleEffects, bool> {
				{ParticleEffects.INVISIBLE, false},
				{ParticleEffects.SHIELD, false},
				{ParticleEffects.SCARED, false},
				{ParticleEffects.IN_LOVE, false},
				{ParticleEffects.SLOW, false},
				{ParticleEffects.FAST, false},
			};

		private readonly List<Renderer> _allRenderers = new List<Renderer>();
		private readonly List<StatusEffect> _effects = new List<StatusEffect>();

		/// <summary>
		/// Setting re-runs the Speed setter with the unchanged base, so the animator receives the
		/// new effective speed.
		/// </summary>
		public float SpeedPercentBuff {
			get => _speedPercentBuff;
			set {
				_speedPercentBuff = value;
				Speed = _speed;
			}
		}

		public float SpeedPercentDebuff {
			get => _speedPercentDebuff;
			set {
				_speedPercentDebuff = value;
				Speed = _speed;
			}
		}

		/// <summary>
		/// Keeps one effect per concrete type. A running effect of the same type absorbs the new
		/// one through SumEffect, and a finished one is replaced. Apply is called only on a newly
		/// added effect.
		/// </summary>
		public void ApplyEffect(StatusEffect effect) {
			var existingEffect = _effects.Find(e => e.GetType() == effect.GetType());
			if (existingEffect != null && !existingEffect.IsOver) {
				existingEffect.SumEffect(effect);
				return;
			}

			if (existingEffect != null) {
				_effects.Remove(existingEffect);
			}

			_effects.Add(effect);
			effect.Apply();
		}

		public float Speed {
			// Effective speed is the base times one plus the net percent: base 4 with buff 25 and
			// debuff 10 gives 4 × 1.15 = 4.6.
			get => _speed * (1f + (SpeedPercentBuff - SpeedPercentDebuff) / 100f);
			set {
				_speed = value;
				// The animator gets the effective value, not the base just assigned.
				Animator.SetFloat(FloatSpeed, Speed);
			}
		}

		public Animator Animator { get; protected set; }

		public bool IsVisible {
			get => _isVisible;
			set {
				_isVisible = value;
				SetVisible(_isVisible);
			}
		}

		public void SetZPos() {
			var pos = transform.position;
			// Depth follows height, scaled by PlaneAngle.
			pos.z = pos.y * CommonIncludes.PlaneAngle;
			transform.position = pos;
		}

		public void SetCurrentPosition(Vector3 pos) {
			pos.z = pos.y * CommonIncludes.PlaneAngle;
			transform.position = pos;
			// Re-snaps CurrentRoadPoint to the nearest waypoint after the jump.
			CurrentRoadPoint = Waypoints.GetNearPoint(transform.position);
		}

		public void ResetSpeed() {
			Speed = _initialSpeed;
		}


		/// <summary>
		/// Ends at once with an error if either side lacks a SphereCollider, because Follow's reach
		/// check needs both radii.
		/// </summary>
		public IEnumerator FollowTarget(CMovingCharacter target) {
			if (Collider == null || target.Collider == null) {
				UnityEngine.Debug.LogError("CMovingCharacter::FollowTarget - one of moving characters missing collider component.");
				yield break;
			}

			yield return Follow(target);
		}

		/// <summary>
		/// Never ends by itself, so the caller must stop it. Each pass walks only the next path
		/// segment toward the target, so the route keeps up with a moving target. With one point or
		/// fewer it waits a frame. Unlike FollowTarget, it has no reach check.
		/// </summary>
		public IEnumerator FollowTargetAtDistance(CMovingCharacter target, bool customMoveAnimation = false) {
			if (!customMoveAnimation) {
				PrepareMovement();
			}

			while (true) {
				Road = Waypoints.GetPath(transform.position, target.ModelTransform.position);
				if (Road.Count > 1) {
					Road = Road.GetRange(0, 2);
					yield return MoveTo();
				}
				else {
					yield return null;
				}
			}
		}

		/// <summary>
		/// With considerDanger the last path point is dropped, so the walk stops one point short: a
		/// path A, B, C ends at B. An empty path ends without touching the animator.
		/// </summary>
		public IEnumerator MoveToPoint(Point to, bool considerDanger = true) {
			Road = Waypoints.GetPath(transform.position, to);
			if (Road.Count == 0) {
				yield break;
			}

			if (considerDanger) {
				// A one-point path becomes empty here, and MoveTo then does nothing.
				Road.RemoveAt(Road.Count - 1);
			}

			PrepareMovement();
			yield return MoveTo();
		}

		/// <summary>
		/// Walks in a straight line to the point at the current speed, ignoring the waypoint path.
		/// </summary>
		public IEnumerator MoveStraightToPoint(Point to) {
			//to prevent  starting moving from current position smoothly
			yield return null;

			float timeSpent = 0;
			SetDirection(to.Position);

			var distance = (to.Position - transform.position).magnitude;

			// Already there: the new facing is kept and the coroutine returns.
			if (distance <= float.Epsilon) {
				yield break;
			}

			float theoreticalMoveTime = distance / Speed;
			Vector3 startPos = transform.position;

			// Interpolates by elapsed time over distance / Speed; Speed is read once, so later
			// changes don't affect this move.
			while (timeSpent < theoreticalMoveTime) {
				transform.position = Vector3.Lerp(startPos, to.Position, timeSpent / theoreticalMoveTime);
				timeSpent += Time.deltaTime;
				SetZPos();
				yield return null;
			}

			// Snaps to the exact point, because the last frame's fraction stays below one.
			transform.position = to.Position;
			SetZPos();
		}

		public void RotateFace() {
			// Turns at once to face a point one PlaneForwardDirection step behind the character's
			// position.
			SetDirection(transform.position - CommonIncludes.PlaneForwardDirection, true);
		}


		public void SetDirection(Vector3 nextPosition, bool immediately = false) {
			// The cast to Vector2 drops z, so only the x/y difference sets the heading.
			var direction = (Vector2) (nextPosition - ModelTransform.position);
			if (float.IsNaN(direction.x) || float.IsNaN(direction.y)) {
				return;
			}

			if (immediately) {
				ModelTransform.rotation = StartRotation * CommonIncludes.DirectionByVector2(direction);
			}
			else {
				// Turns over 0.2 s; a new call starts another rotation coroutine alongside any
				// that is still running.
				StartCoroutine(SmoothRotation(ModelTransform.rotation,
					StartRotation * CommonIncludes.DirectionByVector2(direction)));
			}
		}

		public void SetEffectByName(ParticleEffects type, bool isOn) {
			// Recorded before it is applied, so a later SetVisible(true) can restore it.
			_particleEffectsStatuses[type] = isOn;
			SetParticleEffect(type, isOn);
		}

		public virtual void StopMoving() {
			Debug("StopMoving called");
			// Clears a pending StartMoving trigger, so it cannot restart the walk after Idle
			// plays.
			Animator.ResetTrigger(StartMoving);
			Animator.Play(Idle);
		}


		/// <summary>
		/// Order matters here: Animator must be cached before the Speed assignment, and Waypoints
		/// before GetNearPoint.
		/// </summary>
		protected void Awake() {
			ModelTransform = transform.Find("image");
			Animator = GetComponentInChildren<Animator>();
			Collider = GetComponent<SphereCollider>();
			StateMachine = GetComponent<CharacterStateMachine>();
			Waypoints = CWaypoints.Instance;
			
			UnitController = CLevelController.Instance.GetUnitController();
			StartRotation = ModelTransform.rotation;
			_allRenderers.AddRange(GetComponentsInChildren<Renderer>(true));
			
			CurrentRoadPoint = Waypoints.GetNearPoint(transform.position);
			
			// Pushes the base speed to the animator before capturing it as the reset value.
			Speed = _speed;
			_initialSpeed = _speed;
			var speedBonus = CLevelController.Instance.BonusesController.GetCharacterSpeedBonus(this);
			if (speedBonus > 0) {
				// A positive bonus goes to the buff and a negative one to the debuff as its
				// magnitude: −20 adds 20 to SpeedPercentDebuff.
				SpeedPercentBuff += speedBonus;
			}
			else if (speedBonus < 0) {
				SpeedPercentDebuff += -speedBonus;
			}

			SetZPos();
		}

		protected void Debug(string info) {
			if (!PrintDebug) {
				return;
			}
			// Prefixes the frame number and passes the game object as log context.
			UnityEngine.Debug.Log($"{Time.frameCount} : {info}", this.gameObject);
		}
		
		
		private IEnumerator SmoothRotation(Quaternion fromRot, Quaternion toRot) {
			float elapsedTime = 0;
			// Quaternion.Lerp clamps its factor, so the final frame's overshoot past 0.2 s lands
			// exactly on toRot.
			while (elapsedTime < 0.2f) {
				elapsedTime += Time.deltaTime;
				ModelTransform.rotation = Quaternion.Lerp(fromRot, toRot, elapsedTime / 0.2f);
				yield return null;
			}
		}

		private void SetVisible(bool isVisible) {
			// Includes renderers on inactive children.
			_allRenderers.ForEach(r => { r.enabled = isVisible; });
			if (isVisible) {
				// Only re-enables effects; hiding leaves particle objects active, with their
				// renderers disabled.
				foreach (var effectStatus in _particleEffectsStatuses) {
					if (effectStatus.Value) {
						SetParticleEffect(effectStatus.Key, true);
					}
				}
			}
		}

		private void SetParticleEffect(ParticleEffects type, bool isOn) {
			// Finds a direct child by name; a missing child is skipped silently.
			transform.Find(EffectToGameObjectName[type])?.gameObject.SetActive(isOn);
		}

		private void PrepareMovement() {
			// Triggers only when layer 0 is not already in a state tagged Move, so a walk
			// animation already playing isn't restarted.
			if (!Animator.GetCurrentAnimatorStateInfo(0).IsTag("Move")) {
				Animator.SetTrigger(ResetTrigger);
				Animator.SetTrigger(StartMoving);
			}
		}

		private IEnumerator Follow(CMovingCharacter target) {
			Debug("Follow Coroutine Started");
			PrepareMovement();
			// The target counts as reached when the squared distance is within the squared sum of
			// the collider radii: radii 0.5 and 0.3 give 0.64, about 0.8 units.
			Func<bool> targetReachedCheck = () => {
				var distanceSqr = (target.transform.position - transform.position).sqrMagnitude;
				var distanceBetweenSphereCenters = Mathf.Pow(Collider.radius + target.Collider.radius, 2);
				return distanceSqr <= distanceBetweenSphereCenters;
			};
			while (true) {
				if (targetReachedCheck()) {
					//if enemies collided - we have to end fighting
					yield break;
				}

				// The path is rebuilt on every step because the target keeps moving; only its
				// first segment is walked.
				Road = Waypoints.GetPath(transform.position, target.ModelTransform.position);

				if (Road.Count > 1) {
					Road = Road.GetRange(0, 2);
				}

				// The reach check also runs every frame inside MoveTo, so the walk can stop
				// mid-segment.
				yield return MoveTo(targetReachedCheck);
			}
		}

		private IEnumerator MoveTo(Func<bool> cancelFunction = null) {
			Debug("MoveTo Coroutine Started");
			yield return null; //to prevent  starting moving from current position smoothly
			CurrentRoadIndex = 0;
			float timeSpent = 0;
			// A Road with fewer than two points has no segment to walk.
			while (CurrentRoadIndex < Road.Count - 1) {
				Vector3 nextTarget = GetNextTarget();
				SetDirection(nextTarget, false);
				var distance = (nextTarget - transform.position).magnitude;

				if (distance <= float.Epsilon) {
					// GetNextTarget has already advanced the index, so this skips a zero-length
					// segment.
					continue;
				}

				float theoreticalMoveTime = distance / Speed;
				Vector3 startPos = transform.position;

				while (timeSpent < theoreticalMoveTime) {
					transform.position = Vector3.Lerp(startPos, nextTarget, timeSpent / theoreticalMoveTime);
					timeSpent += Time.deltaTime;
					if (cancelFunction != null) {
						if (cancelFunction()) {
							yield break;
						}
					}

					yield return null;
				}

				transform.position = nextTarget;
				// Leftover time carries into the next segment: a 0.5 s segment that ends at 0.52 s
				// starts the next one 0.02 s in, keeping the pace steady across points.
				timeSpent -= theoreticalMoveTime;
			}

			Debug("MoveTo Coroutine Finished");
		}

		private Vector3 GetNextTarget() {
			// CurrentRoadPoint becomes the point being left, not the one ahead.
			CurrentRoadPoint = Road[CurrentRoadIndex];
			CurrentRoadIndex++;
			var nextTarget = Road[CurrentRoadIndex].Position;
			// Adds height-based depth to the point's own z.
			nextTarget.z += nextTarget.y * CommonIncludes.PlaneAngle;
			return nextTarget;
		}
	}
}
