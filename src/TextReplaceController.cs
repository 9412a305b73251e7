using System.Collections.Generic;

namespace game {
	/// <summary>
	/// The game's texts by key, in English; an unknown key is given back as it is.
	/// </summary>
	public class TextReplaceController {
		private static readonly Dictionary<string, string> Texts = new Dictionary<string, string> {
			{"map_cartoon", "Watch the cartoon again"},
			{"map_level", "Level {0}"},
			{"MiniGame_Icons", "Minigame: icons"},
			{"MiniGame_Seabattle", "Minigame: sea battle"},
			{"MiniGame_Shooting", "Minigame: shooting"},
			{"MiniGame_Tournament", "Minigame: tournament"},
		};

		public string GetTextByKey(string key) {
			return Texts.TryGetValue(key, out var text) ? text : key;
		}
	}
}
