using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The roulette (scene_loteria): the court, the hoop and the user's player of a match scene, at the
/// start spot and without the match HUD. The wheel (Ruleta) hands him a silver or gold ball from the
/// footer's buttons; when he scores, it shows a prize on each of its four balls and grants the one
/// of the third. The footer (UIFooRuleta) counts the balls and goes back to the menu.
/// </summary>
public static partial class Scenes {

	static void BuildRuleta() {
		Game game = MatchScene(Game.GAME_TYPE.RULETA, false);
		game.Team1[0].transform.position = game.startingShoot1.position;

		Ruleta ruleta = Node<Ruleta>("Ruleta");
		GameObject wheel = ruleta.gameObject;
		wheel.transform.position = new Vector3(4f, 2f, 0f);
		ruleta.animator = Anim(wheel, new RuntimeAnimatorController("Ruleta")
			.State("loteria", 1f, true).Trigger("loteria", "loteria")
			.State("loteria stop", 1.5f).Event("loteria stop", 1.5f, "LoteriaAnimationEnd"));
		ruleta.theRenderer = wheel.AddComponent<MeshRenderer>();
		ruleta.spinningMaterial = Resources.Load<Material>("Materials/RuletaSpinning");
		ruleta.prizeMaterial = Resources.Load<Material>("Materials/RuletaPrize");
		ruleta.fxStarExplosion = Node<ParticleSystem>("FxStarExplosion", wheel);
		ruleta.ballMaterials = new Material[] { Resources.Load<Material>("Materials/Ball"),
			Resources.Load<Material>("Materials/BallSilver"), Resources.Load<Material>("Materials/BallGold") };
		// PrizesRuleta numbers its pictures 1 to 30 (30, the life refill, has no name in TextureNums).
		ruleta.prizeTextures = new Texture2D[30];
		for (int i = 0; i < ruleta.prizeTextures.Length; i++) {
			ruleta.prizeTextures[i] = Resources.Load<Texture2D>("Textures/Ruleta/" + (Ruleta.TextureNums)(i + 1));
		}

		GameObject ui = Node("UIRuleta");
		ui.AddComponent<Canvas>();
		ruleta.header = Header(Node("Header", ui));
		ruleta.prizes = new GameObject[4];
		ruleta.textPrizes = new Text[4];
		for (int i = 0; i < 4; i++) {
			ruleta.prizes[i] = Node<MeshRenderer>("Prize" + (i + 1), wheel).gameObject;
			ruleta.textPrizes[i] = Label("TextPrize" + (i + 1), ui);
		}

		UIFooRuleta footer = Node<UIFooRuleta>("Footer", ui);
		ruleta.uiRuleta = footer;
		Btn("ButtonBack", footer.gameObject, footer.onButtonBack);
		ruleta.silverBallButton = Node("SilverBall", footer.gameObject);
		Button b = Btn("ButtonWheel", ruleta.silverBallButton, ruleta.prepareSilverBall);
		footer.numSilverBalls = Label("TextCount", b.gameObject);
		footer.iconNormalSilverBall = Node("IconBall", b.gameObject);
		footer.iconBuySilverBall = Node("IconBuy", b.gameObject);
		b = Btn("ButtonWheelActive", ruleta.silverBallButton, ruleta.cancelBall);
		footer.numActiveSilverBalls = Label("TextCount", b.gameObject);
		Inactive(Btn("ButtonWheelVideo", ruleta.silverBallButton, ruleta.viewVideo).gameObject);

		ruleta.goldBallButton = Node("GoldBall", footer.gameObject);
		b = Btn("ButtonWheel", ruleta.goldBallButton, ruleta.prepareGoldBall);
		footer.numGoldBalls = Label("TextCount", b.gameObject);
		footer.iconNormalGoldBall = Node("IconBall", b.gameObject);
		footer.iconBuyGoldBall = Node("IconBuy", b.gameObject);
		b = Btn("ButtonWheelActive", ruleta.goldBallButton, ruleta.cancelBall);
		footer.numActiveGoldBalls = Label("TextCount", b.gameObject);
	}
}
