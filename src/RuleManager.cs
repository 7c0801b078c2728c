using UnityEngine;

/// <summary>
/// The rules shared by the ball games: counts the balls in play and ends the round on its first
/// score, on the last ball leaving the pitch, or on a knockout.
/// </summary>
public class RuleManager : MonoBehaviour {
	public enum BallType {Ran, Football, Rugby, Beachball, Tennis}

	public enum Gravity {Ran, Low, Normal, High}

	public enum GameSpeed {Ran, Slow, Normal, Fast, Turbo}

	public enum Weather {Ran, Dry, Rain, Snow}

	public enum BallSpawnType {Ran, Single, Double, Multi, Constant}

	public int currentBalls;
	public bool isRoundOver;

	public ScoreManager scoreManager;
	public UserInterfaceController interfaceController;

	public void PlayerScored(GameObject ball, int scorer){
		// Only the first score of a round counts.
		if(isRoundOver){
			return;
		}
		isRoundOver = true;

		Camera.main.gameObject.SendMessage("ChangeTarget",ball);

		if(scorer == 1){
			scoreManager.player1Score ++;
		}else{
			scoreManager.player2Score ++;
		}

		if(scoreManager.CheckWinConditions()){
			interfaceController.lblGameOver.text = "Player " + scorer + " wins!!!";
			interfaceController.gameOverPanel.SetActive(true);
		}else{
			interfaceController.lblGoal.text = "Player " + scorer + " scores!";
			interfaceController.goalPanel.SetActive(true);
		}
	}

	public void OutOfBounds(){
		isRoundOver = true;
		interfaceController.lblGoal.text = "Out of bounds";
		interfaceController.goalPanel.SetActive(true);
	}

	//a knockout gives the point to the other player
	public void PlayerDeath(int playerNumber, GameObject player){
		if(playerNumber == 1){
			PlayerScored(player,2);
		}else{
			PlayerScored(player,1);
		}
	}
}
