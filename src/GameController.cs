using UnityEngine;

namespace game {
	/// <summary>
	/// Lives through all scenes: the player's profile, the build's kind and the game-wide
	/// services. Its object needs an AudioSource for the sound manager.
	/// </summary>
	public class GameController : MonoBehaviour {
		public static GameController Instance;

		public BuildsType Builds;

		private CSoundManager _soundManager;
		private AwardsController _awardsController;
		private CSceneManager _sceneManager;
		private TextReplaceController _textReplaceController;

		public PlayerProfile Profile { get; } = new PlayerProfile();
		public bool IsCollectorMode => (Builds & BuildsType.COLLECTION) != 0;
		public bool IsMapCheats => (Builds & BuildsType.MAP_CHEATS) != 0;

		private void Awake() {
			Instance = this;
			_soundManager = new CSoundManager(GetComponent<AudioSource>());
			_awardsController = new AwardsController(Profile);
			_sceneManager = new CSceneManager(Profile);
			_textReplaceController = new TextReplaceController();
		}

		public CSoundManager GetSoundManager() {
			return _soundManager;
		}

		public AwardsController GetAwardsController() {
			return _awardsController;
		}

		public CSceneManager GetSceneManager() {
			return _sceneManager;
		}

		public TextReplaceController GetTextReplaceController() {
			return _textReplaceController;
		}
	}
}
