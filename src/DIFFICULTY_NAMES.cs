/*
 * Serializable difficulty levels; NORMAL is zero and thus the default.
 */
using System;

namespace game
{
    [Serializable]
    public enum DIFFICULTY_NAMES
    {
        NORMAL,
        EASY,
        HARD,
    }
}
