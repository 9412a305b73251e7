/*
 * Minigame kinds; NONE is zero, so it is the default.
 */
namespace game
{
	public enum MINIGAME_TYPE
	{
		NONE,
		MG_CARDS,
		MG_BATTLESHIPS,
		MG_SHOOTING,
		MG_TOURNAMENT,
	}
}
