using UnityEngine;
using UnityEngine.UI;

public class Ruleta : MonoBehaviour {
	/// <summary>
	/// Values start at 1 because prize texture numbers are used as prizeTextures[textureNumber -
	/// 1].
	/// </summary>
	public enum TextureNums : int
	{
		Chapa1 = 1,
		Chapa2,
		Chapa3,
		Chapa4,
		Coins1,
		Coins2,
		Coins3,
		Coins4,
		BallNormal,
		BallSpecial,
		ClothArms,
		ClothBandF,
		ClothBandM,
		ClothEyesF,
		ClothEyesM,
		ClothHairF,
		ClothHairM,
		ClothMouthF,
		ClothMouthM,
		ClothShirtF,
		ClothShirtM,
		ClothShoesM,
		PlayerBronze,
		PlayerSilver,
		PlayerGold,
		PlayerDiamond,
		ConsumX2,
		ConsumPreci,
		ConsumSpeed
	}
	
	public int prize = (int)TextureNums.Chapa1;

	public Animator animator;

	public Material spinningMaterial;
	public Material prizeMaterial;
	public Renderer theRenderer;
	public ParticleSystem fxStarExplosion;

	public Vector2[] values;
	public Material[] ballMaterials;
	public Texture2D[] prizeTextures;
	public GameObject[] prizes;
	public UnityEngine.UI.Text[] textPrizes;

	bool isGoldBall = false;

	PrizeRuleta prizeToGive;

	public GameObject goldBallButton;
	public GameObject silverBallButton;

	public UIFooRuleta uiRuleta;
	public UIHeader header;

	// Use this for initialization
	void Start () {
		UIGenericPopup.Instance.HideLoading();
		Reset();
	}

	// Subscribed while enabled, so re-enabling the wheel subscribes OnScore again.
	void OnEnable() {
		PlayerStateController.eOnScored += OnScore;
	}
	
	/// <summary>
	/// Brings buttons, HUD, wheel material and animation back to the idle state before each shot.
	/// </summary>
	public void Reset() {
		
		// Establecemos el estado por defecto de los botones
		setupButtons();
		
		goldBallButton.transform.FindChild("ButtonWheel").GetComponent<Button>().interactable = true;
		goldBallButton.transform.FindChild("ButtonWheelActive").GetComponent<Button>().interactable = true;
		silverBallButton.transform.FindChild("ButtonWheel").GetComponent<Button>().interactable = true;
		silverBallButton.transform.FindChild("ButtonWheelActive").GetComponent<Button>().interactable = true;
		
		// HUD
		uiRuleta.UpdateData();	// Actualizamos la cantidad de consumibles de ruleta disponibles
		
		theRenderer.material = spinningMaterial;
		isGoldBall = false;
		
		// The trigger fires only when the state is not already active, so the idle animation is
		// not restarted.
		if(!animator.GetCurrentAnimatorStateInfo(0).IsName("loteria"))
		{
			animator.SetTrigger("loteria");
		}
	}

	void OnDisable() {
		PlayerStateController.eOnScored -= OnScore;
	}

	/// <summary>
	/// Runs on every score event while subscribed, draws the won prize and three decoy prizes, and
	/// shows them on the four balls.
	/// </summary>
	void OnScore(int i) {
		
		// HUD+
		goldBallButton.transform.FindChild("ButtonWheel").gameObject.SetActive(true);
		goldBallButton.transform.FindChild("ButtonWheelActive").gameObject.SetActive(false);
		silverBallButton.transform.FindChild("ButtonWheel").gameObject.SetActive(true);
		silverBallButton.transform.FindChild("ButtonWheelActive").gameObject.SetActive(false);
		// HUD-
		
		float prizePercentage = Random.Range(0.0f, 100.0f);

		// Removes 5% of the roll. Example: a roll of 60 gives 57, and each decoy is drawn between
		// 57 and 100.
		float decoyMinPercentage = prizePercentage - ((prizePercentage * 5) / 100);
		float secondPercentage = Random.Range(decoyMinPercentage, 100.0f);
		float thirdPercentage = Random.Range(decoyMinPercentage, 100.0f);
		float forthPercentage = Random.Range(decoyMinPercentage, 100.0f);

		// Only the real prize depends on the ball type; decoys are always drawn as gold.
		prizeToGive = PrizesRuleta.giveMePrize(prizePercentage, isGoldBall);
		PrizeRuleta prizeSecond = PrizesRuleta.giveMePrize(secondPercentage, true);
		PrizeRuleta prizeThird = PrizesRuleta.giveMePrize(thirdPercentage, true);
		PrizeRuleta prizeForth = PrizesRuleta.giveMePrize(forthPercentage, true);

		// Slot 2 always holds the prize that is awarded; slots 0, 1 and 3 hold decoys. The text
		// loop below has to keep the same order.
		prizes[0].renderer.material.mainTexture = prizeTextures[prizeThird.textureNumber-1];
		prizes[1].renderer.material.mainTexture = prizeTextures[prizeSecond.textureNumber-1];
		prizes[2].renderer.material.mainTexture = prizeTextures[prizeToGive.textureNumber-1];
		prizes[3].renderer.material.mainTexture = prizeTextures[prizeForth.textureNumber-1];

		// Escribir el valor o tipo del premio en cada bola
		string textPrize = string.Empty;

		// i2 == 2 keeps prizeToGive, which matches the slot 2 texture above.
		for(int i2=0; i2<4; i2++)
		{
			PrizeRuleta prize = prizeToGive;
			
			if(i2 == 0)
				prize = prizeThird;
			if(i2 == 1)
				prize = prizeSecond;
			if(i2 == 3)
				prize = prizeForth;
			
			switch(prize.prizeType)
			{
			case PrizeRuleta.PrizeType.SoftCur:
			case PrizeRuleta.PrizeType.HardCur:
				textPrize = prize.value.ToString();
				break;
			case PrizeRuleta.PrizeType.Clothing:
				// An unknown clothing id leaves the ball label empty.
				ItemClothing itemC = God.itemCollection.findById(prize.value);
				if(itemC != null)
				{
					
					string articleType = string.Empty;
					
					switch(itemC.itemType)
					{
					case ItemClothing.ItemType.Arms:
						articleType = LocaleManager.getLiteral("arm");
						break;
					case ItemClothing.ItemType.Balls:
						articleType = LocaleManager.getLiteral("ball");
						break;
					case ItemClothing.ItemType.Bands:
						articleType = LocaleManager.getLiteral("head_band");
						break;
					case ItemClothing.ItemType.Shirt:
						articleType = LocaleManager.getLiteral("shirt");
						break;
					case ItemClothing.ItemType.Shoes:
						articleType = LocaleManager.getLiteral("shoes"); ;
						break;
					}
					
					textPrize = articleType + " " + itemC.getBenefitText(string.Empty);
				}
				else
				{
					textPrize = string.Empty;
				}
				break;
			case PrizeRuleta.PrizeType.Consumable:
				textPrize = prize.quantity.ToString();
				break;
			}
			
			textPrizes[i2].text = textPrize;
		}

		// The prize is granted 1.5 s after the score and the buttons come back at 3.2 s, so a new
		// shot cannot start before the award.
		Invoke("messagePrize", 1.5f);
		Invoke("enableButtons", 3.2f);

		theRenderer.material = prizeMaterial;
		animator.Play("loteria stop");
	}

	/// <summary>
	/// Grants prizeToGive and saves the user. It reads isGoldBall at call time, so changing the
	/// ball type within 1.5 s changes the tracking label.
	/// </summary>
	void messagePrize() 
	{
		string pill = isGoldBall ? "Gold" : "silver";
		
		switch(prizeToGive.prizeType)
		{
		case PrizeRuleta.PrizeType.Clothing:
			God.usuari.RewardNewItem(prizeToGive.value);
			Tracker.trackRuleta(pill, "Win-Item", prizeToGive.value);
			break;
		case PrizeRuleta.PrizeType.Consumable:
			// One consumable and one tracking event for each unit of quantity; values other than 1
			// to 4 add nothing but are still tracked.
			for(int i=0; i<prizeToGive.quantity; i++)
			{
				if(prizeToGive.value == 1)
					God.usuari.AddConsumableItem(ItemConsumable.EItemConsumable.IC_2X);
				else if(prizeToGive.value == 2)
					God.usuari.AddConsumableItem(ItemConsumable.EItemConsumable.IC_PRECISION);
				
				else if(prizeToGive.value == 3)
					God.usuari.AddConsumableItem(ItemConsumable.EItemConsumable.IC_SPEED);
				else if(prizeToGive.value == 4)
					God.usuari.AddConsumableItem(ItemConsumable.EItemConsumable.IC_LIFE_RESTORE);
				
				Tracker.trackRuleta(pill, "Win-Consumable", prizeToGive.value);
			}
			break;
		case PrizeRuleta.PrizeType.SoftCur:
			God.store.awardCurrency(false, prizeToGive.value);
			Tracker.trackRuleta(pill, "Win-Soft", prizeToGive.value);
			break;
		case PrizeRuleta.PrizeType.HardCur:
			God.store.awardCurrency(true, prizeToGive.value);
			Tracker.trackRuleta(pill, "Win-Hard", prizeToGive.value);
			break;
		}
		// HUD
		header.UpdateData();
		God.gameStates.saveUser();
	}

	void enableButtons() {
		goldBallButton.transform.FindChild("ButtonWheel").GetComponent<Button>().interactable = true;
		goldBallButton.transform.FindChild("ButtonWheelActive").GetComponent<Button>().interactable = true;
		silverBallButton.transform.FindChild("ButtonWheel").GetComponent<Button>().interactable = true;
		silverBallButton.transform.FindChild("ButtonWheelActive").GetComponent<Button>().interactable = true;
		
		setupButtons();
	}
	
	public void LoteriaAnimationEnd()
	{
		fxStarExplosion.Clear();
		fxStarExplosion.Play();
	}
	
	/// <summary>
	/// Takes one gold ball first; when the game state is not ready, the ball is given back, the
	/// shot is cancelled and prepareGoldBall runs again.
	/// </summary>
	void startGoldBall()
	{
		Reset();

		// Se resta la cantidad una cantidad de bola
		God.usuari.GoodRouletteBalls -= 1;

		// HUD
		uiRuleta.UpdateData();
		
		// The cast result is used without a null check, so this requires the current state to be a
		// RuletaGameState.
		RuletaGameState theGameState = Game.Instance.gameStateController.currentState as RuletaGameState;
		
		if(theGameState.stateManager.currentStateEnum == EGameState.GS_RULETA_GAME)
		{
			// Si el estado del game controller es el correcto, continuamos con la ruleta
			isGoldBall = true;
			// Index 2 is the gold ball material and index 1 is silver, so ballMaterials needs at
			// least three entries.
			Game.Instance.matBall = ballMaterials[2];					
			
			theGameState.NewBall();
			
			// HUD
			goldBallButton.transform.FindChild("ButtonWheel").GetComponent<Button>().interactable = false;
			goldBallButton.transform.FindChild("ButtonWheelActive").GetComponent<Button>().interactable = false;
			silverBallButton.transform.FindChild("ButtonWheel").GetComponent<Button>().interactable = false;
			silverBallButton.transform.FindChild("ButtonWheelActive").GetComponent<Button>().interactable = false;
		}
		else
		{
			// Si el estado es diferente, cancelamos la ruleta actual...
			God.usuari.GoodRouletteBalls += 1;
			cancelBall();
			
			// ... y animamos para realizar un nuevo tiro
			prepareGoldBall();
		}
	}
	
	public void prepareGoldBall()
	{
		// With no gold balls left the shot has to be bought; startGoldBall runs only from the
		// purchase callback on success.
		if(God.usuari.GoodRouletteBalls <= 0)
		{
			// Mandamos comprar bolas, y si es correcto continuamos con el lanzamiento
			God.store.spendCurrency( StoreValues.PURCHASE_GOLD_ROULETTE
			                        , delegate(bool ok) {
				                            if(ok)
				                            {
					                            // Sumamos el consumible
					                            God.usuari.GoodRouletteBalls += 1;
					                            
					                            // HUD
					                            uiRuleta.UpdateData();
					                            header.UpdateData();

												// Tracks the purchase before startGoldBall takes the
												// ball back out.
												Tracker.trackRuleta("Gold", "BuyShot", StoreValues.PURCHASE_GOLD_ROULETTE.val);	
					                            
					                            startGoldBall();
				                            }
				                            else
				                            {
					                            // No se ha podido comprar, no debemos continuar
				                            }
			                            });
			
			// Establecemos el estado por defecto de los botones
			setupButtons();
			
			// Guardamos el usuario
			God.gameStates.saveUser();
		}
		else
			startGoldBall();
	}
	
	void startSilverBall()
	{
		Reset();

		// Shots inside a tutorial mission cost no silver ball.
		if(!God.instance.tutorial.isMission) {
			// Se resta la cantidad una cantidad de bola
			God.usuari.BadRouletteBalls -= 1;

			// HUD
			uiRuleta.UpdateData();
		}
		
		RuletaGameState theGameState = Game.Instance.gameStateController.currentState as RuletaGameState;
		if(theGameState.stateManager.currentStateEnum == EGameState.GS_RULETA_GAME)
		{
			// Si el estado del game controller es el correcto, continuamos con la ruleta
			isGoldBall = false;
			Game.Instance.matBall = ballMaterials[1];
			
			theGameState.NewBall();
			
			// HUD
			goldBallButton.transform.FindChild("ButtonWheel").GetComponent<Button>().interactable = false;
			goldBallButton.transform.FindChild("ButtonWheelActive").GetComponent<Button>().interactable = false;
			silverBallButton.transform.FindChild("ButtonWheel").GetComponent<Button>().interactable = false;
			silverBallButton.transform.FindChild("ButtonWheelActive").GetComponent<Button>().interactable = false;
		}
		else
		{
			// Si el estado es diferente, cancelamos la ruleta actual...
			if(!God.instance.tutorial.isMission)
				God.usuari.BadRouletteBalls += 1;
			cancelBall();
			
			// ... y animamos para realizar un nuevo tiro
			prepareSilverBall();
		}
	}
	
	public void prepareSilverBall()
	{
		// With no silver balls left outside a mission, a ball is bought first; a failed purchase
		// leaves the buttons in their default state.
		if(God.usuari.BadRouletteBalls <= 0 && !God.instance.tutorial.isMission)
		{
			// Mandamos comprar bolas, y si es correcto continuamos con el lanzamiento
			God.store.spendCurrency( StoreValues.PURCHASE_SILVER_ROULETTE
			                        , delegate(bool ok) {
				if(ok)
				{
					// Sumamos el consumible
					God.usuari.BadRouletteBalls += 1;
					
					// HUD
					uiRuleta.UpdateData();
					header.UpdateData();
					
					Tracker.trackRuleta("Silver", "BuyShot", StoreValues.PURCHASE_SILVER_ROULETTE.val);	
					
					startSilverBall();
				}
				else
				{
					// No se ha podido comprar, no debemos continuar
				}
			});
			
			// Establecemos el estado por defecto de los botones
			setupButtons();
			
			// Guardamos el usuario
			God.gameStates.saveUser();
		}
		else
			startSilverBall();
	}

	/// <summary>
	/// Sets button visibility only; interactable state is handled by callers.
	/// </summary>
	void setupButtons() {
		goldBallButton.transform.FindChild("ButtonWheel").gameObject.SetActive(true);
		goldBallButton.transform.FindChild("ButtonWheelActive").gameObject.SetActive(false);
		
		if(God.usuari.BadRouletteBalls <= 0)
		{
			// With no silver balls, the video button takes the silver slot when an award video is
			// available outside a mission.
			if(AdVideoManager.isAwardedVideoAvailable("RuletaVideo") && !God.instance.tutorial.isMission)
			{
				// Si no hay consumibles de ruleta pero disponemos de un video-ad, entonces se carga lo necesario para visualizarlo
				silverBallButton.transform.FindChild("ButtonWheel").gameObject.SetActive(false);
				silverBallButton.transform.FindChild("ButtonWheelActive").gameObject.SetActive(false);
				
				silverBallButton.transform.FindChild("ButtonWheelVideo").gameObject.SetActive(true);
			}
			else
			{
				// Si no hay consumibles de ruleta ni de video-ad, entonces se carga lo común para comprar ruleta
				silverBallButton.transform.FindChild("ButtonWheel").gameObject.SetActive(true);
				silverBallButton.transform.FindChild("ButtonWheelActive").gameObject.SetActive(false);
				
				silverBallButton.transform.FindChild("ButtonWheelVideo").gameObject.SetActive(false);
			}
		}
		else
		{
			// Si hay consumibles de ruleta, continuamos igual
			silverBallButton.transform.FindChild("ButtonWheel").gameObject.SetActive(true);
			silverBallButton.transform.FindChild("ButtonWheelActive").gameObject.SetActive(false);
			
			silverBallButton.transform.FindChild("ButtonWheelVideo").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Reset and prepareGoldBall can both lead here, so this returns the state machine and both
	/// buttons to selectable.
	/// </summary>
	public void cancelBall()
	{
		// El jugador cancela la bola que estaba seleccionada. Debemos restablecer los botones
		RuletaGameState theGameState = Game.Instance.gameStateController.currentState as RuletaGameState;
		theGameState.CancelBall();
		
		// HUD-
		setupButtons();
		goldBallButton.transform.FindChild("ButtonWheel").GetComponent<Button>().interactable = true;
		goldBallButton.transform.FindChild("ButtonWheelActive").GetComponent<Button>().interactable = true;
		silverBallButton.transform.FindChild("ButtonWheel").GetComponent<Button>().interactable = true;
		silverBallButton.transform.FindChild("ButtonWheelActive").GetComponent<Button>().interactable = true;
	}
	
	/// <summary>
	/// The video reward adds one silver ball, then goes through prepareSilverBall, which takes it
	/// straight back for the shot.
	/// </summary>
	public void viewVideo()
	{
		AdVideoManager.ShowAwardedVideo( "RuletaVideo"
		                                , delegate(string name, int val) {
			                                // Sumamos el consumible necesario con el que poder lanzar
			                                God.usuari.BadRouletteBalls += 1;
			                                prepareSilverBall();
		                                });
	}
}
