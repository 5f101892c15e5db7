using UnityEngine;

/// <summary>
/// The one on one scene: the match scene with the rival of the match in Team2 (run by the
/// computer), the single ball, the court spots of the drive graph and the dunk camera spots. The
/// players have bodies: the driver runs into a defender who holds his position (a charge), and
/// the ball hits the hands a block raises.
/// </summary>
public static partial class Scenes {

	static void BuildOneOnOne() {
		Game game = MatchScene(Game.GAME_TYPE.TEAM_ONE_VS_ONE);
		PlayerStateController rival = Shooter("Player2", new Vector3(-2f, 0f, 8f), 0);
		game.Team2 = new PlayerStateController[] { rival };
		Body(game.Team1[0]);
		Body(rival);

		game.ball = MatchBall("Ball");
		game.ball.tag = "BALL";

		game.positionsData = Node<PositionsData>("Positions");
		game.positionsData.introAttack = Spot("IntroAttack", new Vector3(0f, 0f, 9f));
		// Seen from the attacker facing the basket: 0 the top, 1 the left block, 2 the right wing,
		// 3 the right block, 4 the left wing.
		PositionData[] p = new PositionData[5];
		p[0] = CourtSpot(game.positionsData.gameObject, "0", new Vector3(0f, 0f, 6.5f), 7, true);
		p[1] = CourtSpot(game.positionsData.gameObject, "1", new Vector3(1.6f, 0f, 1f), 1, false);
		p[2] = CourtSpot(game.positionsData.gameObject, "2", new Vector3(-4.2f, 0f, 3.5f), 4, false);
		p[3] = CourtSpot(game.positionsData.gameObject, "3", new Vector3(-1.6f, 0f, 1f), 1, false);
		p[4] = CourtSpot(game.positionsData.gameObject, "4", new Vector3(4.2f, 0f, 3.5f), 4, false);
		Link(p[0], p[4], p[2]);
		Link(p[1], p[4], p[3]);
		Link(p[2], p[0], p[3]);
		Link(p[3], p[1], p[2]);
		Link(p[4], p[1], p[0]);
		game.positionsData.positions = p;

		game.cameraController.dunkPosFromLeft = Spot("DunkCameraLeft", new Vector3(3f, 2.5f, 2f));
		game.cameraController.dunkPosFromRight = Spot("DunkCameraRight", new Vector3(-3f, 2.5f, 2f));
	}

	static PositionData CourtSpot(GameObject parent, string name, Vector3 position, int distanceToBasket, bool initialAttacker) {
		PositionData d = Node<PositionData>(name, parent);
		d.transform.position = position;
		d.distanceToBasket = distanceToBasket;
		d.initialAttacker = initialAttacker;
		return d;
	}

	static void Link(PositionData d, PositionData left, PositionData right) {
		d.nextLeft = left;
		d.nextRight = right;
	}

	/// <summary>
	/// A body the ball bounces off and the other player runs into; the moves come from the states,
	/// so it neither falls nor is pushed about.
	/// </summary>
	static void Body(PlayerStateController p) {
		p.gameObject.tag = "Player";
		CapsuleCollider c = p.gameObject.AddComponent<CapsuleCollider>();
		c.center = new Vector3(0f, 1.05f, 0f);
		c.radius = 0.4f;
		c.height = 1.9f;
		Rigidbody rb = p.gameObject.AddComponent<Rigidbody>();
		rb.mass = 80f;
		rb.useGravity = false;
		rb.constraints = RigidbodyConstraints.FreezeAll;
	}
}
