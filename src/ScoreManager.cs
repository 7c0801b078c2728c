using UnityEngine;

/// <summary>
/// Holds the match score, and stays across level loads so that it carries over between rounds.
/// </summary>
public class ScoreManager : MonoBehaviour {
	public int player1Score;
	public int player2Score;

	void Start () {
		DontDestroyOnLoad(this.gameObject);
	}

	//first to 5 wins
	public bool CheckWinConditions(){
		return player1Score >= 5 || player2Score >= 5;
	}
}
