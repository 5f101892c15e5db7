/*
 * Drives the in-game shot bar. Init hides the bar and reads the handedness preference. StepUpdate,
 * called with the current player, shows or hides the bar through In/Out triggers. While the In
 * state is fully reached, it also updates the fill and moves two arrows with a span drawn between
 * them.
 */
using UnityEngine;

public class UIGameBar : MonoBehaviour {

	public RectTransform rectBG;
	public RectTransform rectIndicator;
	public RectTransform rectArrowTop;
	public RectTransform rectArrowBottom;
	public RectTransform rectUser;
	public UnityEngine.UI.Image imageUser;
	public UnityEngine.UI.Image imageGreen;
	public Animator animator;


	private bool visible;
	private bool handIsLeft;
	
	public void Init()
	{
		visible = false;
		ResetTriggers();
		animator.Play("BarDisabled",0,0f);
		// A missing preference defaults to 1, so the left-handed layout is the default.
		int leftPref = PlayerPrefs.GetInt("hand_isleft",1);
		
		if (leftPref == 1)
		{
			handIsLeft = true;
		}
		else
		{
			handIsLeft = false;
		}
		
		animator.SetBool("left", handIsLeft);
	}
	
	void ShowBar()
	{
		ResetTriggers();
		animator.SetTrigger("In");
	}

	void HideBar()
	{
		ResetTriggers();
		animator.SetTrigger("Out");
	}

	void ResetTriggers()
	{
		animator.ResetTrigger("Out");
		animator.ResetTrigger("In");
	}

	public void StepUpdate(PlayerStateController player)
	{
		bool overrideGreen = false;
		AnimatorStateInfo aniStateInfo = animator.GetCurrentAnimatorStateInfo(0);
		// Visibility comes from the animator: true only in BarIn or BarInRight and not
		// mid-transition, so triggers are not sent again while a clip is still playing.
		visible = (aniStateInfo.IsName("BarIn") || aniStateInfo.IsName("BarInRight")) && !animator.IsInTransition(0);

		BaseGameState currentState = Game.Instance.gameStateController.currentState;

		bool showBar = true;
		if (!((currentState is SinglePlayerGameState) ||
		    (currentState is TeamGameState) ||
		    (currentState is ThreePointGameState)))
			showBar = false;

		// esolo mostramos la barra si el juego no es estado de replay, o de carga inicial de la cámara (que no está en ninguno de estos estados)
		if (Game.Instance.replay.isReplayOn || !Game.Instance.gameStateController.currentState.start)
			showBar = false;
		
		// en el cooperativo no mostramos la barra si el objetivo es el cesto
		if (Game.Instance.teamAttacking == 2 && currentState is TeamGameState)
			showBar = false;
			

		if (showBar)
		{
			if (!visible)
				ShowBar();
		}
		else
		{
			if (visible)
				HideBar();
		}
		
		if (!visible)
			return;

		if(player != null && player.CanShoot()){
			imageGreen.color = Color.Lerp(imageGreen.color,Color.white,TimeManagement.GetDT()*10f);
		}
		
		if (player == null || (player.hasBall == false)) {
			// Without a ball, the fill eases to zero and the green image fades toward dim grey,
			// using the time-scale-free delta.
			imageUser.fillAmount = Mathf.Lerp(imageUser.fillAmount,0,TimeManagement.GetDT()*10f);
			overrideGreen = true;
		} else {
			imageUser.fillAmount = player.input.BarPercent;
		}

		if (overrideGreen)
			imageGreen.color = Color.Lerp(imageGreen.color,Color.grey*0.2f,TimeManagement.GetDT()*2f);

		Vector2 bPos = rectArrowBottom.anchoredPosition;
		if (player != null) {
			float heightA = (player.input.IndicatorHeight - player.input.DMult);
			// Maps a 0..1 height onto y from -148 to 153. For example, IndicatorHeight 0.5 and
			// DMult 0.1 give 0.4, about -27.6 for the bottom arrow, and 0.6, about 32.6 for the
			// top.
			float bottomY = Mathf.Lerp(-148,153, heightA);
			bPos.y = Mathf.Lerp(bPos.y, bottomY, Time.deltaTime*30);
			rectArrowBottom.anchoredPosition = bPos;
		}

		Vector2 tPos = rectArrowTop.anchoredPosition;
		if (player != null) {
			float heightB = (player.input.IndicatorHeight + player.input.DMult);
			float topY = Mathf.Lerp(-148,153, heightB);
			tPos.y = Mathf.Lerp(tPos.y, topY, Time.deltaTime*30);
			rectArrowTop.anchoredPosition = tPos;
		}
		
		
		Vector2 pairPos = rectIndicator.anchoredPosition;
		// The span sits at the bottom arrow and is as tall as the gap between the arrows, 60.2 in
		// the example above.
		pairPos.y = bPos.y;
		
		float diff = tPos.y - bPos.y;
		
		rectIndicator.anchoredPosition = pairPos;
		
		Vector2 pairSize = rectIndicator.sizeDelta;
		pairSize.y = diff;
		rectIndicator.sizeDelta = pairSize;
    }
}
