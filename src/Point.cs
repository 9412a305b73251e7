using System;
using UnityEngine;

namespace game {
	/// <summary>
	/// A point of the waypoint roads.
	/// </summary>
	[Serializable]
	public class Point {
		public Vector3 Position;
	}
}
