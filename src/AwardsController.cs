namespace game {
	/// <summary>
	/// Counts progress of the collectable awards in the player's profile.
	/// </summary>
	public class AwardsController {
		private readonly IPlayerProfile _profile;

		public AwardsController(IPlayerProfile profile) {
			_profile = profile;
		}

		public void AddAwardCollectableProgress(AwardCollectableType type, int count) {
			_profile.AddCollectable(type, count);
		}
	}
}
