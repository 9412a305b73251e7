/*
 * Plays one-shot clips through the single AudioSource that GameController hands it.
 */
using UnityEngine;

namespace game {
	public class CSoundManager {
		private readonly AudioSource _source;

		public CSoundManager(AudioSource source) {
			_source = source;
		}

		public void PlayOneShotSound(AudioClip clip) {
			_source.PlayOneShot(clip);
		}
	}
}
