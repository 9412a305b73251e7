using System;
using UnityEngine;

namespace game {
	/// <summary>
	/// A count of one resource, known by its sprite.
	/// </summary>
	[Serializable]
	public class Resource {
		public Sprite Sprite;
		public int Count;
	}
}
