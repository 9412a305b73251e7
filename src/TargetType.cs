/*
 * The two kinds of worker target: a building or an enemy.
 */
namespace game {
	public enum TargetType {
		BUILDING,
		ENEMY,
	}
}
