using UnityEngine.SceneManagement;

namespace game {
	/// <summary>
	/// Loads levels and cartoons; keeps what to show after a cartoon or after a level.
	/// </summary>
	public class CSceneManager {
		private readonly PlayerProfile _profile;

		public CSceneManager(PlayerProfile profile) {
			_profile = profile;
		}

		public int LevelAfterCartoon { get; set; }
		public string AfterLevelCartoonScene { get; set; }

		public void MoveToScene(string sceneName, bool isReplay) {
			_profile.SetCartoonShown(sceneName);
			SceneManager.LoadScene(sceneName);
		}

		public void LoadLevel(int levelNumber) {
			SceneManager.LoadScene("Level" + levelNumber);
		}
	}
}
