using UnityEngine;
using UnityEngine.UI;

namespace game {
	/// <summary>
	/// Switches the map between the standard and the bonus levels.
	/// </summary>
	public class SwitchLevelsButton : MonoBehaviour {
		private void Awake() {
			GetComponent<Button>().onClick.AddListener(() => MapSceneController.Instance.SwitchLevels());
		}
	}
}
