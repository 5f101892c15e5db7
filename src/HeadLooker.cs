/*
 * Turns a character's head bone toward whatever it should watch, after animation has posed the
 * skeleton each frame. LateUpdate picks a target: the game's ball while it is airborne, otherwise
 * game.canasta. With no game ball, it keeps watching the last ball if that ball is still active
 * and airborne. Failing that, AssignLookTransform searches for an airborne ball. The aim is
 * smoothed over frames, and the head gets only a small clamped extra rotation on top of the
 * animated pose.
 */
using UnityEngine;

public class HeadLooker : MonoBehaviour {
	private Transform headBone;
	private Ball currentBall;
	private Transform lookTransform;
	private Quaternion lookAt;
	private Game game;
	private PlayerStateController player;
	
	void Start () {
		game = Game.Instance;
		// If this hierarchy path is not found, headBone stays null and LateUpdate returns early on
		// every frame.
		headBone = transform.Find("Bip_TurboHub001/Bip_TurboSpine1/Bip_TurboSpine2/Bip_TurboSpine3/Bip_TurboHub002/Bip_TurboSpine/Bip_TurboHub004");
	}
	
	void LateUpdate () {
		// Nothing happens until Start has run and found the bone, or while the object has no
		// parent.
		if(game == null || !headBone || !transform.parent)
			return;
		
		if(player == null){
			player = transform.parent.gameObject.GetComponent<PlayerStateController>();
		}
		
		if(game.ball != null){
			currentBall = game.ball;
			if(currentBall.bUpInTheAir){
				lookTransform = currentBall.transform;
			}else{
				lookTransform = game.canasta;
			}
		}
		else
		if(currentBall != null && currentBall.gameObject.activeSelf && currentBall.bUpInTheAir)
		{
			lookTransform = currentBall.transform;
		}
		else
			AssignLookTransform();
		
		if(lookTransform){ 
			Debug.DrawLine(headBone.position, lookTransform.position, Color.yellow);
			// Lerp factor is deltaTime*3, so at 60 fps about 5% of the remaining angle is closed
			// per frame.
			lookAt = Quaternion.Lerp(lookAt, Quaternion.LookRotation(lookTransform.position - headBone.position), Time.deltaTime * 3);
			
			// DeltaAngle maps 0..360 euler values into -180..180 before clamping. For example, a
			// pitch of 350 gives DeltaAngle(0,-350)=10, which stays within ±10.
			float xAngle =  Mathf.Clamp(Mathf.DeltaAngle(0, -lookAt.eulerAngles.x), -10, 10);
			float yAngle = Mathf.Clamp(Mathf.DeltaAngle(0, transform.eulerAngles.y - lookAt.eulerAngles.y), -10, 10);
			// If either offset is exactly zero, the head keeps its animated pose this frame.
			// Otherwise the rotation is added in local space.
			if(yAngle != 0 && xAngle != 0)
				headBone.Rotate(yAngle, 0, xAngle); // done on the final rotation state(since) because this is the mechanim model.(Actually it gets the rotation from the original )
			
		}    
	}
	
	/// <summary>
	/// Stores the first airborne ball found, and leaves lookTransform untouched if none is
	/// airborne.
	/// </summary>
	void AssignLookTransform()
	{
		if(game.gameType == Game.GAME_TYPE.THREE_POINT)
		{
			bool bSomethingUpInTheAir = false;
			bool bDone = false;
			// bDone stops the cart loop after the inner break, so the first match in cart order
			// wins.
			for(int c=0;c < Game.Instance.carts.Length && !bDone;c++)
			{
				for(int i=0;i<Game.Instance.carts[c].GetRealBalls().Count;i++)
				{
					if(Game.Instance.carts[c].GetRealBalls()[i].bUpInTheAir)
					{
						bSomethingUpInTheAir = true;
						currentBall=Game.Instance.carts[c].GetRealBalls()[i];
						lookTransform = Game.Instance.carts[c].GetRealBalls()[i].transform;
						bDone=true;
						break;
					}
				}
			}
		}else
		{
			// Outside three-point mode, only the first Team1 player's balls are searched.
			if(Game.Instance.Team1[0].getBalls()!=null)
			{
				bool bSomethingUpInTheAir = false;
				for(int j=0;j<Game.Instance.Team1[0].getBalls().Length;j++)
				{
					if(Game.Instance.Team1[0].getBalls()[j].bUpInTheAir)
					{
						bSomethingUpInTheAir = true;
						currentBall=Game.Instance.Team1[0].getBalls()[j];
						lookTransform = Game.Instance.Team1[0].getBalls()[j].transform;
						break;
					}
				}
			}
		}
	}
}
