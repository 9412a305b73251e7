/*
 * Declares the contract for a player's saved profile: read-only name, difficulty, bonus level and
 * score, settable hint, cursor and volume preferences, named boolean flags and named integer
 * parameters, collectable counters keyed by AwardCollectableType, award completion and bonus
 * activation, and statistics stored per level number.
 */
using System.Collections.Generic;

namespace game
{
    public interface IPlayerProfile
    {
        string Name { get; }
        DIFFICULTY_NAMES Difficulty { get; }
        int BonusLevel { get; }
        int TotalScore { get; } 
        bool IsHintsEnabled { get; set; }
        bool IsSystemCursor { get; set; }
        float SoundVolume { get; set; }
        float MusicVolume { get; set; }      
        CommonGameData CommonGameData { get; }

        bool IsCartoonShown(string cartoonName);

        // Universal scene logic variables saving & loading
        bool HasFlag(string flagName);
        /// <summary>
        /// Flags have only a setter here, so this contract gives no way to clear one.
        /// </summary>
        void SetFlag(string flagName);        
        void SetIntParam(string paramName, int val);
        int GetIntParam(string paramName);    
        
        int GetCollectable(AwardCollectableType type);
        /// <summary>
        /// AddCollectable takes a count to add, while SetCollectable takes the count to store.
        /// </summary>
        void AddCollectable(AwardCollectableType type, int count);
        void SetCollectable(AwardCollectableType type, int count);
        bool IsAwardCompleted(AwardType type);
        void SetAwardCompleted(AwardType type);
        bool HasPendingBonus();
        bool IsBonusActive(BonusTypes type);
        void ActivateBonus(BonusTypes type);                            
        void SetLevelStats(int levelNumber, LevelStatistics stats);
        /// <summary>
        /// Statistics are keyed by an integer level number; GetAllLevelStats returns them as one
        /// list.
        /// </summary>
        LevelStatistics GetLevelStats(int levelNumber);
        List<LevelStatistics> GetAllLevelStats();
    }
}
