/*
 * An empty serializable class; it holds no game data fields.
 */
using System;

namespace game {
	[Serializable]
	public class CommonGameData {
	}
}
