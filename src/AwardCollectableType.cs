/*
 * Enumerates the counter kinds that IPlayerProfile's collectable methods read, add to and set,
 * keyed by value; NONE is zero, so any unassigned field of this type holds NONE.
 */
namespace game
{
    public enum AwardCollectableType
    {
        NONE,
        KILL_X_SKELETONS_HERO,
        KILL_X_SUCCUBUS,
        KILL_X_GORGONS,
        KILL_X_BOARS,
        KILL_X_WOLFS,
        CATCH_X_SHEEP,
        OPEN_X_CHESTS,
        BREAK_X_AMPHORES,
        FOOD_X,
        GOLD_X,
        MANA_X,
        WOOD_X,
        EXTINGUISH_X_FIRES,
        CLOCK_X_USAGES,
        IMPROVE_RESULTS_X,
        SHOOT_X_ENEMIES,
        X_CARD_GAMES,
        USE_GROWTH_BOILER_X,
        USE_MAGIC_ALTARS_X,
        KILL_X_CYCLOPS,
        LOTUSES_X,
        CAGES_X,
    }
}
