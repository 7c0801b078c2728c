/*
 * Bounces the ball harder off players, counts how long it rests still on the ground, and remembers
 * the last team object to leave contact with it. It reports goals to the RuleManager. On leaving
 * the bounds it either respawns frozen and non-colliding for initialFlickerTime seconds, or is
 * destroyed and lowers the manager's ball count.
 */
using UnityEngine;

public class BallScript : MonoBehaviour {
	public float timeGrounded;
	public float timeBeforeReset;
	public float timeBeforeFlicker;
	public float timeLifespan;
	public float initialFlickerTime = 3;
	public bool shouldFlicker;
	public GameObject spawnPoint;
	public bool shouldRespawn;
	public int currentPlayer;
	public GameObject lastToucher;
	public RuleManager ruleManager;
	public float storedTimeScale;
	
	// Use this for initialization
	void Start () {
	// Keeps the starting time scale, since a goal sets Time.timeScale to 0.5.
	storedTimeScale = Time.timeScale;
	}
	
	public void Respawn(){
		timeGrounded = 0;
		timeLifespan = 0;
		// The call is scheduled here but runs only after the delay, so the kinematic, collider-off
		// state set below holds until then.
		Invoke("EnablePhysics",initialFlickerTime);
		GetComponent<Rigidbody2D>().isKinematic = true;
		GetComponent<Collider2D>().enabled = false;
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		transform.position = spawnPoint.transform.position;
	}
	
	void EnablePhysics(){
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Collider2D>().enabled = true;
		gameObject.SetActive(false);
		gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnCollisionEnter2D(Collision2D collision){
		
		Collider2D other = collision.collider;
		if(other.gameObject.name.Equals("Leg 02 - Leg Long Nude") || other.gameObject.name == "Leg 01 - Leg Long Nude"){
			// All three branches do the same thing: a push of 100 along the current travel
			// direction, plus the hit sound. At zero velocity the normalized vector is zero, so no
			// force is added.
			Vector2 forceToAdd = GetComponent<Rigidbody2D>().velocity.normalized*100;
			GetComponent<Rigidbody2D>().AddForce(forceToAdd,ForceMode2D.Force);
			GetComponent<AudioSource>().Play();
		}else if(other.gameObject.name == "Head"){
			Vector2 forceToAdd = GetComponent<Rigidbody2D>().velocity.normalized*100;
			GetComponent<Rigidbody2D>().AddForce(forceToAdd,ForceMode2D.Force);
			GetComponent<AudioSource>().Play();
		}else if(other.gameObject.tag == "Player 1" || other.gameObject.tag=="Player 2"){
			Vector2 forceToAdd = GetComponent<Rigidbody2D>().velocity.normalized*100;
			GetComponent<Rigidbody2D>().AddForce(forceToAdd,ForceMode2D.Force);
			GetComponent<AudioSource>().Play();
		}
	}
	
	void OnCollisionStay2D(Collision2D collision){
		Collider2D other = collision.collider;
		if(other.gameObject.tag =="Ground"){
			//start timer
			if(GetComponent<Rigidbody2D>().velocity.magnitude < .1f){
				timeGrounded+=Time.deltaTime;
			}
		}
	}
	
	void OnCollisionExit2D(Collision2D collision){
		Collider2D other= collision.collider;
		if(other.gameObject.tag =="Ground" ){
			timeGrounded=0;
			shouldFlicker = false;
			GetComponent<SpriteRenderer>().enabled = true;
		}else if( other.gameObject.tag =="Team 01" || other.gameObject.tag=="Team 02"){
			// Set on exit rather than enter, so it holds the last Team 01 or Team 02 object that
			// separated from the ball.
			lastToucher = other.gameObject;
		}
	}
	
	void OnTriggerEnter2D(Collider2D other){
		//decide if left, or right goal
		if(other.gameObject.tag=="Left Goal Trigger"){
			Time.timeScale = .5f;
			// The left goal credits side 2, and the right goal credits side 1.
			ruleManager.PlayerScored(gameObject,2);
			
		}else if(other.gameObject.tag=="Right Goal Trigger"){
			Time.timeScale = .5f;
			ruleManager.PlayerScored(gameObject,1);
		}else if(other.gameObject.tag=="Bounds"){
			if(shouldRespawn){
				Respawn();
			}else{
				ruleManager.currentBalls--;

				
				// Only the last ball out calls OutOfBounds. For example, with 2 balls the first
				// exit leaves 1 and only destroys itself.
				if(ruleManager.currentBalls == 0){
				ruleManager.OutOfBounds();
				}
				Destroy(gameObject);
			}
		}
	}
}
