/*
 * Three movement modes for characters; LOOP is zero, the default.
 */
namespace game
{
    public enum NpcMoveType
    {
        LOOP,
        PING_PONG,
        IDLE
    }
}
