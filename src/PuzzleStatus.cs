/*
 * Three puzzle states; NONE is zero, so unassigned fields hold it.
 */
namespace game
{
    public enum PuzzleStatus
    {
        NONE,
        HIDDEN,
        FOUND,
    }
}
