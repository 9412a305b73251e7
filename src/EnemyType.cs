/*
 * Ten enemy kinds, numbered in order; SHROOM is zero.
 */
namespace game
{
    public enum EnemyType
    {
        SHROOM,
        WOLF,
        APOLLO_WOLF,
        SKELETON,
        GOBLIN,
        SPIRIT,
        SUCCUBUS,
        GOBLIN_THIEF,
        BOAR,
        SCORPION,
    }
}
