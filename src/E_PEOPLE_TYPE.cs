/*
 * Kinds of people; RequiredWorker.WorkerType takes one, E_WORKER being default.
 */
namespace game
{
	public enum E_PEOPLE_TYPE
	{
		E_WORKER,
		E_HERO,
		E_TIME,
		E_MERCENARY,
		E_WIFE,
		E_DOG,
		E_UNICORN,
		E_KNIGHT,
		E_CLICK,
		E_TIME_MANUAL,
		E_GREMLIN,
		E_GREMLIN_BIG,
        E_MILITIA,
	}
}
