/*
 * Serializable bit flags, one bit per build kind, combinable with bitwise OR.
 */
using System;

namespace game
{
    [Serializable, Flags]
    public enum BuildsType
    {
        /// <summary>
        /// NONE sets no bits, so a value is NONE only when no flag is set.
        /// </summary>
        NONE = 0,
        SURVEY = (1 << 0),
        STANDART = (1 << 1),
        COLLECTION = (1 << 2),
        CHEATS = (1 << 3),
        DEMO = (1 << 4),
        MAP_CHEATS = (1 << 5),
    }
}
