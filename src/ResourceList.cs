/*
 * A serializable resource list, empty when no count is above zero or it has no entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace game {
	[Serializable]
	public class ResourceList {
		public List<Resource> Resources = new List<Resource>();

		public bool IsEmpty() {
			return Resources.All(r => r.Count <= 0);
		}
	}
}
