using UnityEngine;
using Xunit;

public class SoccerTests : SceneTest {
	BallScript ball;
	Rigidbody2D body;

	public SoccerTests(){
		Load(Levels.Soccer);
		ball = Levels.ball;
		body = ball.GetComponent<Rigidbody2D>();
	}

	/// <summary>
	/// Makes a fresh object with the given name and tag plus a collider, so a test can present any
	/// kind of contact to the ball.
	/// </summary>
	static Collider2D Touching(string name, string tag = "Untagged") => Levels.Make(name, tag).AddComponent<Collider2D>();

	[Fact]
	public void AHeadedBallSpeedsUpAndAGoalScoresForThatSide(){
		body.velocity = new Vector2(3, 4);
		ball.SendMessage("OnCollisionEnter2D", new Collision2D { collider = Levels.head.GetComponent<Collider2D>() });
		// From a starting x of 3 the expected value is 3 + 0.6 * 2 = 4.2; the header also starts
		// the ball's sound.
		Assert.Equal(3 + 0.6f * 2, body.velocity.x, 4);
		Assert.True(ball.GetComponent<AudioSource>().isPlaying);

		ball.SendMessage("OnTriggerEnter2D", Levels.rightGoal.GetComponent<Collider2D>());
		Assert.Equal(1, Levels.soccer.scoreManager.player1Score);
		Assert.Equal("Player 1 scores!", Levels.soccer.interfaceController.lblGoal.text);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Same(ball.transform, Camera.main.GetComponent<SmoothFollow2DC>().target);

		// The left goal counts for player 2, but only the round's first score counts.
		ball.SendMessage("OnTriggerEnter2D", Touching("Left Goal", "Left Goal Trigger"));
		Assert.Equal(0, Levels.soccer.scoreManager.player2Score);
	}

	[Fact]
	public void LegsAndPlayersPushTheBallButOtherThingsDoNot(){
		body.velocity = new Vector2(0, 1);
		// The leg and the object tagged Player 2 each push the ball; the post matches neither by
		// name nor by tag.
		foreach(Collider2D other in new[] { Touching("Leg 01 - Leg Long Nude"), Touching("Arm", "Player 2"), Touching("Post") }){
			ball.SendMessage("OnCollisionEnter2D", new Collision2D { collider = other });
		}
		// The starting y of 1 plus 2 for each of the two pushes gives 5.
		Assert.Equal(1 + 2 * 2, body.velocity.y, 4);
	}

	[Fact]
	public void TheWinningGoalEndsTheGame(){
		Levels.soccer.scoreManager.player2Score = 4;
		ball.SendMessage("OnTriggerEnter2D", Touching("Left Goal", "Left Goal Trigger"));
		Assert.True(Levels.soccer.interfaceController.gameOverPanel.activeSelf);
		Assert.Equal("Player 2 wins!!!", Levels.soccer.interfaceController.lblGameOver.text);
		Assert.False(Levels.soccer.interfaceController.goalPanel.activeSelf);
	}

	[Fact]
	public void OutOfBoundsRespawnsTheBallOrEndsTheRoundWithTheLastOne(){
		Collider2D bounds = GameObject.FindGameObjectWithTag("Bounds").GetComponent<Collider2D>();
		ball.spawnPoint.transform.position = new Vector3(0, 6, 0);
		ball.shouldRespawn = true;
		body.velocity = new Vector2(20, 0);
		ball.SendMessage("OnTriggerEnter2D", bounds);
		// The ball jumps to the spawn point's height of 6 and stops dead, kinematic with its
		// collider off until the respawn delay passes.
		Assert.Equal(6, ball.transform.position.y);
		Assert.Equal(0, body.velocity.magnitude);
		Assert.True(body.isKinematic);
		Assert.False(ball.GetComponent<Collider2D>().enabled);
		// One 3-second frame is long enough to end the freeze.
		Play(1, 3);
		Assert.False(body.isKinematic);
		Assert.True(ball.GetComponent<Collider2D>().enabled);

		ball.shouldRespawn = false;
		var second = (GameObject)Object.Instantiate(ball.gameObject);
		// With two balls counted, losing one only lowers the count and destroys that ball, without
		// showing the goal panel; a destroyed Unity object tests as false.
		Levels.soccer.currentBalls = 2;
		second.SendMessage("OnTriggerEnter2D", bounds);
		Assert.Equal(1, Levels.soccer.currentBalls);
		Assert.False(second);
		Assert.False(Levels.soccer.interfaceController.goalPanel.activeSelf);

		// The last ball leaving with no respawn ends the round with an out-of-bounds message.
		ball.SendMessage("OnTriggerEnter2D", bounds);
		Assert.Equal("Out of bounds", Levels.soccer.interfaceController.lblGoal.text);
		Assert.False(ball);
	}

	[Fact]
	public void TheBallCountsTimeAtRestOnTheGroundAndRemembersItsLastToucher(){
		var ground = new Collision2D { collider = Touching("Ground", "Ground") };
		Play(1, 0.5f);
		ball.SendMessage("OnCollisionStay2D", ground);
		// After a half-second frame, one stay message adds exactly that frame's delta time, and
		// leaving the ground resets it to zero.
		Assert.Equal(Time.deltaTime, ball.timeGrounded);
		ball.SendMessage("OnCollisionExit2D", ground);
		Assert.Equal(0, ball.timeGrounded);

		Collider2D player = Touching("Player", "Team 02");
		ball.SendMessage("OnCollisionExit2D", new Collision2D { collider = player });
		Assert.Same(player.gameObject, ball.lastToucher);
	}

	[Fact]
	public void TheCameraZoomsToTheBallAndBackOut(){
		Camera camera = Camera.main;
		ball.transform.position = new Vector3(4, 2, 0);
		Play(120);
		// With no target the camera settles near size 8.76 at height 0; after ChangeTarget it
		// zooms to size 4, centred on the ball's x of 4.
		Assert.Equal(8.76f, camera.orthographicSize, 1);
		Assert.Equal(0, camera.transform.position.y, 2);

		camera.SendMessage("ChangeTarget", ball.gameObject);
		Play(120);
		Assert.Equal(4, camera.orthographicSize, 1);
		Assert.Equal(4, camera.transform.position.x, 1);
	}

	[Fact]
	public void TheTrackerShowsAnOffScreenBallAtTheScreenEdge(){
		var tracker = Levels.Add<Tracker>("Tracker");
		tracker.goToTrack = ball.gameObject;
		SpriteRenderer arrow = tracker.gameObject.AddComponent<SpriteRenderer>();
		ball.transform.position = new Vector3(30, 2, 0);
		Play();
		Assert.True(arrow.enabled);
		// The arrow's right axis points along (30, 2) normalised, 30 / √904 ≈ 0.998, and the arrow
		// sits at 0.99 of the viewport width, just inside the right edge.
		Assert.Equal(30 / System.MathF.Sqrt(904), tracker.transform.right.x, 4);
		Assert.Equal(0.99f, Camera.main.WorldToViewportPoint(tracker.transform.position).x, 4);

		ball.transform.position = new Vector3(1, 1, 0);
		Play();
		// Once the ball is on screen the arrow is hidden.
		Assert.False(arrow.enabled);
	}
}
