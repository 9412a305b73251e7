/*
 * Three build languages; ENG is zero, so it is the default.
 */
namespace game
{
    public enum BuildLang
    {
        ENG,
        RUS,
        DCH,
    }
}
