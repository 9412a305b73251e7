using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace game {
	/// <summary>
	/// The level's roads: Points joined by Edges, each of which runs both ways.
	/// </summary>
	public class CWaypoints : MonoBehaviour {
		public static CWaypoints Instance;

		public List<Point> Points = new List<Point>();
		public List<Edge> Edges = new List<Edge>();

		private void Awake() {
			Instance = this;
		}

		/// <summary>
		/// Distance is measured in the plane; depth is ignored.
		/// </summary>
		public Point GetNearPoint(Vector3 position) {
			return Points.OrderBy(p => ((Vector2) (p.Position - position)).sqrMagnitude).FirstOrDefault();
		}

		public List<Point> GetPath(Vector3 from, Vector3 to) {
			return GetPath(from, GetNearPoint(to));
		}

		/// <summary>
		/// The shortest road by length from the point nearest to from, both ends included; empty
		/// when no road leads there.
		/// </summary>
		public List<Point> GetPath(Vector3 from, Point to) {
			var start = GetNearPoint(from);
			var distances = new Dictionary<Point, float> {{start, 0}};
			var previous = new Dictionary<Point, Point>();
			var open = new List<Point> {start};
			while (open.Count > 0) {
				var point = open.OrderBy(p => distances[p]).First();
				open.Remove(point);
				if (point == to) {
					break;
				}

				foreach (var next in Neighbours(point)) {
					var distance = distances[point] + (next.Position - point.Position).magnitude;
					if (!distances.TryGetValue(next, out var known) || distance < known) {
						distances[next] = distance;
						previous[next] = point;
						open.Add(next);
					}
				}
			}

			var path = new List<Point>();
			if (to == null || !distances.ContainsKey(to)) {
				return path;
			}

			for (var point = to; point != start; point = previous[point]) {
				path.Insert(0, point);
			}

			path.Insert(0, start);
			return path;
		}

		/// <summary>
		/// The first point of the road where an active enemy stands; the two ends count only when
		/// checkEnds is set.
		/// </summary>
		public Point GetRoadDangerousPoint(Point from, Point to, bool checkEnds) {
			var path = GetPath(from.Position, to);
			int skip = checkEnds ? 0 : 1;
			return path.Skip(skip).Take(path.Count - 2 * skip).FirstOrDefault(IsOccupied);
		}

		public Point GetRandomFreePoint(Point point) {
			var free = Points.Where(p => p != point && !IsOccupied(p)).ToList();
			return free.Count > 0 ? free[Random.Range(0, free.Count)] : point;
		}

		private bool IsOccupied(Point point) {
			return CLevelController.Instance.GetUnitController().ActiveEnemies.Any(e => e.CurrentRoadPoint == point);
		}

		private IEnumerable<Point> Neighbours(Point point) {
			int index = Points.IndexOf(point);
			return Edges.Where(e => e.Start == index || e.End == index)
				.Select(e => Points[e.Start == index ? e.End : e.Start]);
		}
	}
}
