/*
 * Sets keep shown cartoons, flags, completed awards and active bonuses. Dictionaries keep named
 * integers, collectable counts and per-level statistics. Reading anything never stored gives a
 * default (false, 0 or a fresh LevelStatistics) instead of throwing. Each write either adds to a
 * set or overwrites an entry. TotalScore is not stored but summed from the level statistics
 * whenever it is read.
 */
using System.Collections.Generic;
using System.Linq;

namespace game {
	/// <summary>
	/// The player's profile, kept in memory.
	/// </summary>
	public class PlayerProfile : IPlayerProfile {
		private readonly HashSet<string> _flags = new HashSet<string>();
		private readonly HashSet<string> _shownCartoons = new HashSet<string>();
		private readonly Dictionary<string, int> _intParams = new Dictionary<string, int>();
		private readonly Dictionary<AwardCollectableType, int> _collectables = new Dictionary<AwardCollectableType, int>();
		private readonly HashSet<AwardType> _completedAwards = new HashSet<AwardType>();
		private readonly HashSet<BonusTypes> _activeBonuses = new HashSet<BonusTypes>();
		/// <summary>
		/// Sorted by level number, so levels set as 5, 1, 2 come back from GetAllLevelStats as 1,
		/// 2, 5.
		/// </summary>
		private readonly SortedDictionary<int, LevelStatistics> _levelStats = new SortedDictionary<int, LevelStatistics>();

		public string Name { get; set; }
		public DIFFICULTY_NAMES Difficulty { get; set; }
		public int BonusLevel { get; set; }
		/// <summary>
		/// Summed over every stored level on each read; with no levels stored it is 0.
		/// </summary>
		public int TotalScore => _levelStats.Values.Sum(s => s.Score);
		public bool IsHintsEnabled { get; set; } = true;
		public bool IsSystemCursor { get; set; }
		public float SoundVolume { get; set; } = 1;
		public float MusicVolume { get; set; } = 1;
		public CommonGameData CommonGameData { get; } = new CommonGameData();

		public bool IsCartoonShown(string cartoonName) {
			return _shownCartoons.Contains(cartoonName);
		}

		public void SetCartoonShown(string cartoonName) {
			// Adding a name already in the set changes nothing, so repeated calls are harmless.
			_shownCartoons.Add(cartoonName);
		}

		public bool HasFlag(string flagName) {
			return _flags.Contains(flagName);
		}

		public void SetFlag(string flagName) {
			_flags.Add(flagName);
		}

		public void SetIntParam(string paramName, int val) {
			// A null name throws ArgumentNullException from the dictionary, while the string sets
			// above accept null.
			_intParams[paramName] = val;
		}

		public int GetIntParam(string paramName) {
			// An unset parameter reads as 0, the same as one set to 0, so the two cannot be told
			// apart.
			return _intParams.TryGetValue(paramName, out var val) ? val : 0;
		}

		public int GetCollectable(AwardCollectableType type) {
			return _collectables.TryGetValue(type, out var count) ? count : 0;
		}

		public void AddCollectable(AwardCollectableType type, int count) {
			// With 3 stored, AddCollectable(type, 2) stores 5; a negative count subtracts, and no
			// lower bound is kept.
			_collectables[type] = GetCollectable(type) + count;
		}

		public void SetCollectable(AwardCollectableType type, int count) {
			_collectables[type] = count;
		}

		public bool IsAwardCompleted(AwardType type) {
			return _completedAwards.Contains(type);
		}

		public void SetAwardCompleted(AwardType type) {
			_completedAwards.Add(type);
		}

		/// <summary>
		/// A bonus is pending while fewer bonuses are active than the bonus level gives.
		/// </summary>
		public bool HasPendingBonus() {
			// With BonusLevel 2 and one bonus active, 1 < 2 gives true; with BonusLevel 0 it is
			// never true.
			return _activeBonuses.Count < BonusLevel;
		}

		public bool IsBonusActive(BonusTypes type) {
			return _activeBonuses.Contains(type);
		}

		public void ActivateBonus(BonusTypes type) {
			// Activating an already active bonus leaves the count as it was, so it does not use up
			// a pending bonus.
			_activeBonuses.Add(type);
		}

		public void SetLevelStats(int levelNumber, LevelStatistics stats) {
			_levelStats[levelNumber] = stats;
		}

		public LevelStatistics GetLevelStats(int levelNumber) {
			// The fresh LevelStatistics for an unknown level is not stored; changes to it stay out
			// of the profile unless passed to SetLevelStats.
			return _levelStats.TryGetValue(levelNumber, out var stats) ? stats : new LevelStatistics();
		}

		public List<LevelStatistics> GetAllLevelStats() {
			// A new list in level order; adding to it or removing from it leaves the profile as it
			// was.
			return _levelStats.Values.ToList();
		}
	}
}
