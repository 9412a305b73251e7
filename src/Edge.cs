/*
 * Serializable pair of integers, Start and End, both defaulting to zero.
 */
using System;

namespace game
{
    [Serializable]
    public struct Edge
    {
        public int Start;
        public int End;
    }
}
