using UnityEngine;

/// <summary>
/// The three-point contest: the match scene with five ball racks around the three-point line, each
/// with four balls and the striped one in its last slot, the shooter's spot in front of each rack
/// and the camera that watches it.
/// </summary>
public static partial class Scenes {

	static void BuildThreePoint() {
		Game game = MatchScene(Game.GAME_TYPE.THREE_POINT);
		CameraStateController cc = game.cameraController;
		Camera[] cams = new Camera[5];
		game.carts = new BallCart[5];
		for (int i = 0; i < game.carts.Length; i++) {
			// From one corner (-70 degrees) to the other, 7 m from the basket.
			Quaternion turn = Quaternion.Euler(0f, -70f + 35f * i, 0f);
			BallCart cart = Node<BallCart>("Cart" + (i + 1));
			cart.transform.position = turn * new Vector3(0f, 0f, 7f);
			cart.balls = new System.Collections.Generic.List<Ball>();
			for (int j = 0; j < 5; j++) {
				Ball b = MatchBall("Cart" + (i + 1) + (j == 4 ? "BallStripped" : "Ball" + (j + 1)));
				b.transform.SetParent(cart.transform, false);
				b.transform.localPosition = new Vector3(-0.5f + 0.25f * j, 0.9f, 0f);
				cart.balls.Add(b);
			}
			game.carts[i] = cart;

			cams[i] = Node<Camera>("Camera3P" + (i + 1));
			cams[i].enabled = false;
			cams[i].transform.position = turn * new Vector3(0f, 2.5f, 9f);
			cams[i].transform.LookAt(BasketSpot);
		}
		game.startingShoot1.position = Quaternion.Euler(0f, -70f, 0f) * new Vector3(0f, 0f, 6.2f);
		cc.cFirst = cams[0];
		cc.cSecond = cams[1];
		cc.cMiddle = cams[2];
		cc.cFourth = cams[3];
		cc.cLast = cams[4];
	}
}
