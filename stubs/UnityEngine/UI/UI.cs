// Stand-in for UnityEngine.UI (Unity engine): the UI components keep their state; the host's typed commands click, toggle and type into them.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {

	public abstract class Graphic : UIBehaviour {
		public Color color { get; set; } = Color.white;
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic {
		public virtual string text { get; set; } = string.Empty;
	}

	public class Image : MaskableGraphic {
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite { get; set; }
		public Type type { get; set; }
		public float fillAmount { get; set; } = 1f;
	}

	[Serializable]
	public struct ColorBlock {
		public Color normalColor { get; set; }
		public Color highlightedColor { get; set; }
		public Color pressedColor { get; set; }
		public Color disabledColor { get; set; }
		public float colorMultiplier { get; set; }
		public float fadeDuration { get; set; }
		public static ColorBlock defaultColorBlock {
			get { return new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white, disabledColor = Color.gray, colorMultiplier = 1f, fadeDuration = 0.1f }; }
		}
	}

	public class Selectable : UIBehaviour {
		public bool interactable { get; set; } = true;
		public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
		public Graphic targetGraphic { get; set; }
		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
		public virtual bool IsInteractable() { return interactable; }
		public virtual void Select() { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject); }
	}

	public class Button : Selectable {
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Toggle : Selectable {
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		public ToggleGroup group { get; set; }
		bool on;
		public bool isOn {
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				if (on && group != null) group.NotifyToggleOn(this);
				onValueChanged.Invoke(on);
			}
		}
	}

	public class ToggleGroup : UIBehaviour {
		/// <summary>
		/// allowSwitchOff is stored but never read: turning off the only toggle that is on in a
		/// group turns it off here, while Unity keeps it on unless allowSwitchOff is set.
		/// </summary>
		public bool allowSwitchOff { get; set; }
		internal void NotifyToggleOn(Toggle t) {
			foreach (Toggle other in FindObjectsOfType<Toggle>()) if (other != t && other.group == this) other.isOn = false;
		}
	}

	public class InputField : Selectable {
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		public SubmitEvent onEndEdit = new SubmitEvent();
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public Text textComponent { get; set; }
		public int characterLimit { get; set; }
		public bool isFocused { get; private set; }
		string value = string.Empty;
		public string text {
			get { return value; }
			set {
				string v = value ?? string.Empty;
				if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
				if (this.value == v) return;
				this.value = v;
				if (textComponent != null) textComponent.text = v;
				onValueChanged.Invoke(v);
			}
		}
		public int caretPosition { get; set; }
		/// <summary>
		/// The shift argument is ignored and only the caret moves; in Unity, shift set to true
		/// selects the text up to the end.
		/// </summary>
		public void MoveTextEnd(bool shift) { caretPosition = value.Length; }
		public void ActivateInputField() { isFocused = true; }
	}
}

namespace UnityEngine {

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Canvas : Behaviour {
		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
	}
}
