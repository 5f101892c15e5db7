/*
 * Shows a character popup with a portrait and a localized speech bubble. Show stores the popup
 * type, text key, name, optional close callback and intrusive flag. It then starts a coroutine
 * that reloads the portrait only when it differs from the current sprite, and plays the full or
 * small background intro. Entrance, exit, continue and skip are separate public steps. The
 * intrusive flag set in Show decides which background exit clip plays later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIBoss : MonoBehaviour
{
	public delegate void Delegate_OnClose();
	public Animator animBG;
	public GameObject g;
	public UnityEngine.UI.Image imageSubject;
	public UnityEngine.UI.Text bocadillo_text;
	public UnityEngine.UI.Button skipButton;
	public UnityEngine.Animator animator_text;
	public Delegate_OnClose callbackClose;
	
	private bool intrussive;
	private string literal;
	private string nombre;
	private EditedMatch.PopupType _type;
	
	/// <summary>
	/// Any type not matched by an earlier branch falls through to the final path.
	/// </summary>
	string GetSubjectResourceName(EditedMatch.PopupType t)
	{
		if (t == EditedMatch.PopupType.AndersenLose)
			return "UI/Boss/general_image_andersen2";
		else if (t == EditedMatch.PopupType.AndersenWin)
			return "UI/Boss/general_image_andersen1";
		else if (t == EditedMatch.PopupType.CoachPose1)
			return "UI/Boss/general_image_coach1";
		else if (t == EditedMatch.PopupType.CoachPose2)
			return "UI/Boss/general_image_coach2";
		else if (t == EditedMatch.PopupType.HardemLose)
			return "UI/Boss/general_image_hardem2";
		else if (t == EditedMatch.PopupType.HardemWin)
			return "UI/Boss/general_image_hardem1";
		else if (t == EditedMatch.PopupType.KareemLose)
			return "UI/Boss/general_image_kareem2";
		else if (t == EditedMatch.PopupType.KareemWin)
			return "UI/Boss/general_image_kareem1";
		else if (t == EditedMatch.PopupType.MingLose)
			return "UI/Boss/general_image_ming2";
		else if (t == EditedMatch.PopupType.MingWin)
			return "UI/Boss/general_image_ming1";
		else if (t == EditedMatch.PopupType.RodmanLose)
			return "UI/Boss/general_image_rodman2";
		else return "UI/Boss/general_image_rodman1";
	}
	
	IEnumerator ShowBoss()
	{
		// Compares the sprite's name with the third path segment. Every path here has the form
		// UI/Boss/name, so index 2 is the file name.
		if (imageSubject.sprite == null || imageSubject.sprite.name != GetSubjectResourceName(_type).Split('/')[2])
		{
			UIGenericPopup.Instance.ShowLoading();
			// Clearing the reference before UnloadUnusedAssets lets the previous portrait be freed
			// before the new one loads.
			imageSubject.sprite = null;
			yield return Resources.UnloadUnusedAssets();
			ResourceRequest request = Resources.LoadAsync(GetSubjectResourceName(_type),typeof(Sprite));
			yield return request;
			imageSubject.sprite = request.asset as Sprite;
			// Waits one frame after assigning the sprite before hiding the loading indicator.
			yield return null;
			UIGenericPopup.Instance.HideLoading();
		}

		if (!intrussive)
			animBG.Play("BossBGINSmall", 0, 0f);
		else
			animBG.Play("BossBGIN", 0, 0f);
		
		// Skip is offered for coach poses while the tutorial step is not -1, or in any scene whose
		// name contains game.
		if (((_type == EditedMatch.PopupType.CoachPose1 || _type == EditedMatch.PopupType.CoachPose2) && God.instance.tutorial.step != -1) || Application.loadedLevelName.Contains("game"))
			skipButton.gameObject.SetActive(true);
		else
			skipButton.gameObject.SetActive(false);
	}
	
	public void Show(EditedMatch.PopupType type,string _literal,string _name,Delegate_OnClose _callback = null,bool _intrussive = true)
	{
		nombre = _name;
		intrussive = _intrussive;
		callbackClose = _callback;
		literal = _literal;
		_type = type;
		imageSubject.enabled = false;
		StartCoroutine(ShowBoss());
	}

	public void MakePlayerEntrance()
	{
		g.SetActive(true);
		g.GetComponent<Animator>().Play("BossIn", 0, 0f);
		animator_text.Play("BocadilloIn",0,0f);
		// The localized text receives the stored name under the key nombre.
		bocadillo_text.text = LocaleManager.getLiteral(literal,"nombre",nombre);
	}

	public void MakePlayerOut()
	{
		g.GetComponent<Animator>().Play("BossOut", 0, 0f);
		animator_text.Play("BocadilloOut",0,0f);
	}

	public void OnButtonContinue()
	{
		skipButton.gameObject.SetActive(false);
		if (intrussive)
			animBG.Play("BossBGOut", 0, 0f);
		else
			animBG.Play("BossBGOUT_Small", 0, 0f);
	}

	public void DisableCurrent()
	{
		g.SetActive(false);
		animBG.Play("BossBGDisabled", 0, 0f);
		animator_text.Play("BocadilloDisabled",0,0f);
		skipButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// Skipping ends the whole tutorial, marks the first player as created, and clears this popup.
	/// It then switches to the arcade screen when already in main_menu, or loads main_menu
	/// otherwise.
	/// </summary>
	public void OnButtonSkip()
	{
		UIGenericPopup.Instance.ShowLoading();
		God.instance.tutorial.SkipAll();
		PlayerPrefs.SetInt("first_player_created",1); // son el mismo por defecto
		UIGenericPopup.Instance.HideLoading();
		
		DisableCurrent();

		if (Application.loadedLevelName == "main_menu")
			UIHome.Instance.SetCurrentScreen(EHomeSrcreen.HS_ARCADE);
		else
			Application.LoadLevel("main_menu");
	}
}
