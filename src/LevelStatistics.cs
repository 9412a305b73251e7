using System;

namespace game {
	/// <summary>
	/// A level's result; Medal 0 means the level has no medal yet.
	/// </summary>
	[Serializable]
	public class LevelStatistics {
		public int Medal;
		public int Score;
	}
}
