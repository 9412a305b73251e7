namespace Interactable {
	/// <summary>
	/// The named state of an interactable object.
	/// </summary>
	public class StatesApi {
		public string CurrentStateName { get; private set; }

		public void SetStateByName(string stateName) {
			CurrentStateName = stateName;
		}
	}
}
