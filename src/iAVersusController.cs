/*
 * Chooses attack moves for a computer-controlled player in one-on-one team play. Near the end of a
 * possession, or of a timed 1v1 game, each iaAttackAction call acts at once. Otherwise it acts
 * only once per timeAI seconds, an interval that shrinks as difficultyIA rises. Each decision
 * reads the defender's state and position and asks ActionGiver for an action type, passing the
 * difficulty. goStateFromAction then turns that action into a state change.
 */
using UnityEngine;

public class iAVersusController {
	public PlayerStateController playerController;
	private float waitTimeToAction;
	private bool alreadyReacted;
	private bool hasJustReacted;
	public int difficultyIA = 10;//[0;100]
	private float lastTimeAI = .1f;
	private float timeAI = 1f;

	public iAVersusController(PlayerStateController _player){
		playerController = _player;
		// Replaces the default of 10. The formula below gives 1.5 s between decisions at
		// difficulty 0, 1.375 s at 10 and 0.25 s at 100.
		difficultyIA = _player.difficultyIA;

		//The more the difficulty the less time/rand between the IA reactions
		timeAI = (-1.25f*difficultyIA/100) + 1.5f;
	}

	/// <summary>
	/// GoIn while idle with the ball reuses the Shoot case. Avoid, and GoIn without the ball, both
	/// pick a random side to drive toward the basket. Any other action type changes nothing.
	/// </summary>
	private void goStateFromAction(BaseIaValues.ActionTypes action){
		switch(action){
		case BaseIaValues.ActionTypes.Avoid:
			AI_AttackToBasket();
			break;
		case BaseIaValues.ActionTypes.Dunk:
			//Dunk
			playerController.ChangeState(EPlayerState.PS_TEAM_DUNK);
			break;
		case BaseIaValues.ActionTypes.Feint:
			//Feint
			playerController.ChangeState(EPlayerState.PS_TEAM_FAINT);
			break;
		case BaseIaValues.ActionTypes.GoIn:
			//Enter the basket or shoot if he has the ball
			if(playerController.currentStateEnum == EPlayerState.PS_TEAM_MODE_IDLE_BALL){
				goStateFromAction(BaseIaValues.ActionTypes.Shoot);
			}else{
				AI_AttackToBasket();
			}
			break;
		case BaseIaValues.ActionTypes.Shoot:
			//Shoot
			playerController.ChangeState(EPlayerState.PS_SHOOTING);
			break;
		}
	}

	public void iaAttackAction(){
		// This check and the timed-game one below skip the decision interval, so they fire on
		// every call while the 1.1 s cutoff holds.
		if(Game.Instance.possessionTime <= 1.1f){
			//Chapurata
			goStateFromAction(ActionGiver.EndTime(difficultyIA));
			return;
		}

		//Game objective finished?
		if(Game.Instance.gameObjectives == null)
			return;
		// Only TIME-restricted TEAM_ONE_VS_ONE games use the game clock for this end-of-time rule.
		if(Game.Instance.gameObjectives.objective.time.type == GameObjective.TimeRestriction.ETimeRestriction.TIME && Game.Instance.gameType == Game.GAME_TYPE.TEAM_ONE_VS_ONE
		   && Game.Instance.timeLeft <= 1.1f){

			//Chapurata
			goStateFromAction(ActionGiver.EndTime(difficultyIA));
			return;
		}

		PlayerStateController defendingPlayer = Game.Instance.GetDefenderFromAttacker(playerController);
		bool inFront = playerController.CurrentState.IsDefenderInFront();

		//Only reacting when in front and exiting a hold
		if(defendingPlayer.currentStateEnum == EPlayerState.PS_TEAM_HOLD ||
		   defendingPlayer.currentStateEnum == EPlayerState.PS_TEAM_MODE_JUMP_BLOCK ||
		   defendingPlayer.currentStateEnum == EPlayerState.PS_TEAM_FALL){
			// alreadyReacted stops this from firing again. It survives the next decision tick,
			// because hasJustReacted is still set then, and is cleared on the tick after that.
			if(!alreadyReacted && inFront){
				alreadyReacted = true;
				waitTimeToAction -= (waitTimeToAction*difficultyIA/100);
				hasJustReacted = true;
			}
		}

		// With waitTimeToAction at 0, timeAI 1.375 and the initial lastTimeAI of 0.1, the first
		// decision comes once Time.time reaches 1.475.
		if(Time.time-lastTimeAI-waitTimeToAction >= timeAI){

			if(alreadyReacted && !hasJustReacted){
				alreadyReacted = false;
			}

			lastTimeAI = Time.time;
			waitTimeToAction = 0;
			hasJustReacted = false;

			// Under 2 units from the basket with no defender in front gives the undefended
			// under-basket action. A player already going to the basket or anticipating a side is
			// left alone.
			float distToBasket = playerController.CurrentState.GetDistanceToBasket();
			if(!inFront){
				if(distToBasket < 2.0f){
					goStateFromAction(ActionGiver.UndernetUndefended(difficultyIA));
				}else if(playerController.currentStateEnum != EPlayerState.PS_TEAM_MODE_GOTO_BASKET &&
				         playerController.currentStateEnum != EPlayerState.PS_TEAM_ANTICIPATE_LEFT &&
				         playerController.currentStateEnum != EPlayerState.PS_TEAM_ANTICIPATE_RIGHT){

					if(defendingPlayer.currentStateEnum == EPlayerState.PS_TEAM_FALL){
						goStateFromAction(ActionGiver.AloneDefendDown(difficultyIA));
					}else{
						goStateFromAction(ActionGiver.Alone(difficultyIA));
					}
				}
			}else{
				if(defendingPlayer.currentStateEnum == EPlayerState.PS_TEAM_HOLD){
					goStateFromAction(ActionGiver.DefendHold(difficultyIA));
				}else if(defendingPlayer.currentStateEnum == EPlayerState.PS_TEAM_MODE_JUMP_BLOCK){
					// A jump block only draws a response after 10% of its animation has played;
					// before that, this tick passes with no action because lastTimeAI was already
					// reset.
					if(defendingPlayer.animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.1f){
						goStateFromAction(ActionGiver.DefendJump(difficultyIA));
					}
				}else if(playerController.currentStateEnum != EPlayerState.PS_TEAM_ANTICIPATE_LEFT &&
				         playerController.currentStateEnum != EPlayerState.PS_TEAM_ANTICIPATE_RIGHT &&
				         !(playerController.currentStateEnum == EPlayerState.PS_TEAM_MODE_GOTO_BASKET)){
					//If the player is none of the above, and defending is facing him nor it is going back to attack->Normal state
					goStateFromAction(ActionGiver.NormalState(difficultyIA));
				}
			}
		}
	}

	/// <summary>
	/// Random.Range(0, 2) on ints returns 0 or 1, so each side is picked half the time;
	/// goToBasketDir is 1 for right and -1 for left.
	/// </summary>
	private void AI_AttackToBasket(){
		if(Random.Range(0, 2) == 0){
			playerController.goToBasketDir = 1;
			playerController.ChangeState(EPlayerState.PS_TEAM_ANTICIPATE_RIGHT);
		}else{
			playerController.goToBasketDir = -1;
			playerController.ChangeState(EPlayerState.PS_TEAM_ANTICIPATE_LEFT);
		}
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
