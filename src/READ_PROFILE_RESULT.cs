/*
 * Profile read outcomes; READ_SUCCESS is zero, so an unassigned result equals it.
 */
namespace game
{
    public enum READ_PROFILE_RESULT
    {
        READ_SUCCESS,
        FILE_NOT_FOUND,
        HASH_NOT_FOUND,
        HASH_DOES_NOT_MATCH,
    } 
}
