/*
 * Two movement directions; MOVE_DOWN is zero and so the default.
 */
namespace game
{
    enum BAT_MOVE_TYPE
    {
        MOVE_DOWN,
        MOVE_UP
    }
}
