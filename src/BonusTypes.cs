/*
 * Lists twenty-seven bonus kinds that IPlayerProfile checks with IsBonusActive and turns on with
 * ActivateBonus; values run from zero in declaration order, with AMPHORA first.
 */
namespace game
{
    public enum BonusTypes
    {
        AMPHORA,
        APPLES,
        AQUARIUM,
        ARROWS,
        ASTROLABE,
        BOOK,
        BROOM,
        BUST,
        CHEST,
        GLOBE,
        HORN,
        HOURGLASS,
        INKWELL,
        KEYS,
        LIBRA,
        LYRA,
        MIRROR,
        OLIVES,
        PAINTING,
        RETORT,
        SANDALS,
        SHIELD,
        SPHERE,
        SPYGLASS,
        STAFF,
        STOPWATCH,
        SWORD,
    }
}
