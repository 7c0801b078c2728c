/*
 * Holds only the fight scoreboard's labels: conditions, time left, player names and their scores.
 */
using UnityEngine;

public class Scoreboard : MonoBehaviour {
	public UILabel lblWeather;
	public UILabel lblGravity;
	public UILabel lblSpeed;
	public UILabel lblLegs;
	public UILabel lblTimeLeft;
	public UILabel lblPlayer1;
	public UILabel lblPlayer2;
	public UILabel lblPlayer1Score;
	public UILabel lblPlayer2Score;
}
