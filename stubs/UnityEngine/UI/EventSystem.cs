// Stand-in for UnityEngine.EventSystems (Unity engine): the event system that keeps the selected UI object.
using System.Collections.Generic;

namespace UnityEngine.EventSystems {

	public abstract class UIBehaviour : MonoBehaviour { }

	/// <summary>
	/// The current event system and its selected object. A press of the host's touch screen lands on no UI object, so, as in
	/// Unity, it clears the selection; the clearing is seen from the start of that frame.
	/// </summary>
	public class EventSystem : UIBehaviour {
		static readonly List<EventSystem> systems = new List<EventSystem>();
		GameObject selected;

		public static EventSystem current { get { return systems.Count > 0 ? systems[systems.Count - 1] : null; } }

		public GameObject currentSelectedGameObject {
			get {
				if (Input.GetMouseButtonDown(0)) selected = null;
				return selected;
			}
		}
		public void SetSelectedGameObject(GameObject selected) { this.selected = selected; }

		void OnEnable() { systems.Remove(this); systems.Add(this); }
		void OnDisable() { systems.Remove(this); }
	}
}
