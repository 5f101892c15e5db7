using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using HeadlessUnity;

/// <summary>
/// Las escenas y los prefabs del juego. Unity keeps them in scene and prefab files; here, for every
/// scene the code loads and every prefab it loads from Resources, a builder makes the GameObjects
/// under the names the code looks for, adds their components and sets the inspector values the code
/// reads. The builders of each scene are in the Scenes*.cs files beside this one.
/// </summary>
public static partial class Scenes {

	/// <summary>
	/// The scene the game opens with.
	/// </summary>
	public const string First = "Intro";

	public static void Register() {
		Host.RegisterScene(First, BuildIntro);
		Host.RegisterScene("LoadingScreen", BuildLoadingScreen);
		Host.RegisterScene("CreateCharScene", BuildCreateCharScene);
		Host.RegisterScene("main_menu", BuildMainMenu);
		Host.RegisterScene("game_singleplayer", BuildSinglePlayer);
		Host.RegisterScene("game_singleplayer_vs", BuildVersus);
		Host.RegisterScene("game_3p", BuildThreePoint);
		Host.RegisterScene("scene_loteria", BuildRuleta);
		Host.RegisterScene("game_oneonone", BuildOneOnOne);
		RegisterPrefabs();
	}

	/// <summary>
	/// A new GameObject under parent, or at the scene root.
	/// </summary>
	static GameObject Node(string name, GameObject parent = null) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.SetParent(parent.transform, false);
		}
		return go;
	}

	static T Node<T>(string name, GameObject parent = null) where T : Component {
		return Node(name, parent).AddComponent<T>();
	}

	static GameObject Inactive(GameObject go) {
		go.SetActive(false);
		return go;
	}

	static Text Label(string name, GameObject parent, string text = "") {
		Text t = Node<Text>(name, parent);
		t.text = text;
		return t;
	}

	/// <summary>
	/// A button; a label, when given, is its child Text "Text" as in Unity's default button.
	/// </summary>
	static Button Btn(string name, GameObject parent, UnityAction onClick, string label = null) {
		Button b = Node<Button>(name, parent);
		b.targetGraphic = b.gameObject.AddComponent<Image>();
		if (onClick != null) {
			b.onClick.AddListener(onClick);
		}
		if (label != null) {
			Label("Text", b.gameObject, label);
		}
		return b;
	}

	static Toggle Check(string name, GameObject parent, UnityAction<bool> onChange) {
		Toggle t = Node<Toggle>(name, parent);
		if (onChange != null) {
			t.onValueChanged.AddListener(onChange);
		}
		return t;
	}

	static InputField Field(string name, GameObject parent, UnityAction<string> onEndEdit) {
		InputField f = Node<InputField>(name, parent);
		f.textComponent = Label("Text", f.gameObject);
		if (onEndEdit != null) {
			f.onEndEdit.AddListener(onEndEdit);
		}
		return f;
	}

	static Animator Anim(GameObject go, RuntimeAnimatorController controller) {
		Animator a = go.GetComponent<Animator>() ?? go.AddComponent<Animator>();
		a.runtimeAnimatorController = controller;
		return a;
	}
}
