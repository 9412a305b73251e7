/*
 * An enemy's serializable settings: its kind, defeat sound, and events raised around its death
 * animation.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace game {
	[Serializable]
	public class EnemyConfig {
		public EnemyType Type;
		public AudioClip DefeatSound;
		public UnityEvent OnDeathAnimationStarted = new UnityEvent();
		public UnityEvent OnDeathAnimationFinished = new UnityEvent();
	}
}
