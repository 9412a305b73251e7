using UnityEngine;
using UnityEngine.UI;

namespace game {
	/// <summary>
	/// The map's bubble over a level button: the level's number and, for a minigame level, the
	/// minigame's name.
	/// </summary>
	public class MapBubble {
		private readonly GameObject _bubble;
		private readonly Text _text;

		public MapBubble(GameObject bubble, GameObject map, GameObject owner) {
			_bubble = bubble;
			_text = bubble.GetComponentInChildren<Text>(true);
		}

		public void Show(string text, Component component) {
			_bubble.transform.position = component.transform.position;
			_text.text = text;
			_bubble.SetActive(true);
		}

		public void Show(MapButton button) {
			var texts = GameController.Instance.GetTextReplaceController();
			var text = string.Format(texts.GetTextByKey("map_level"), button.LevelNumber);
			if (button.MiniGameType != MINIGAME_TYPE.NONE) {
				text += "\n" + texts.GetTextByKey(MapButton.MiniGameTypeToTransKey[button.MiniGameType]);
			}

			Show(text, button);
		}

		public void Hide() {
			_bubble.SetActive(false);
		}
	}
}
