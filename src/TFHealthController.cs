/*
 * Tracks a character's health and an optional shield, and turns a knockout into a death. Damage
 * drains shieldHealth first while it is above zero, and only reaches currentHealth once the shield
 * is spent. Each health change is pushed to healthBar. At zero health, KillCharacter reports the
 * death to the scene's rule manager, choosing which one by game type. It then marks the character
 * dead, swaps the eyes, and moves the object, its children and its grandchildren to layer 26.
 */
using UnityEngine;

public class TFHealthController : MonoBehaviour {
	
	public EnergyBar healthBar;
	public int currentHealth = 100;

	public Ground3D.Gametype currentGameType;

	public GameObject eyes;
	public GameObject eyesDead;
	public AudioSource deathSound;
	public GameObject deathParticleEffect;
	
	public bool isShielded = false;
	public int shieldHealth;
	public GameObject shieldPrefab;
	public GameObject shield;
	
	// Use this for initialization
	void Start () {
	}
	/// <summary>
	/// Each call refills shieldHealth to 20. A new shield object is built only when none is active,
	/// and any leftover shield is destroyed first so it is not left parented alongside the new one.
	/// </summary>
	public void ActivateShield()
	{
		shieldHealth = 20;
		if(!isShielded)
		{
			if(shield) Destroy(shield);
			shield = (GameObject)Instantiate(shieldPrefab);
			shield.transform.parent = this.transform;
			shield.transform.localPosition = new Vector3(-0.06f, 0.53f, 0);
			isShielded = true;
		}
	}
	/// <summary>
	/// Only stops the particle effect; the shield object stays parented until the next shield replaces it.
	/// </summary>
	public void DeactivateShield()
	{
		isShielded = false;
		shield.GetComponent<ParticleSystem>().Stop();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	public void AddHealth(int amount)
	{
		// Caps health at 100. For example, 90 plus 20 would be 110, so health becomes 100 instead.
		// Negative amounts pass straight through the first branch.
		if((currentHealth + amount) <= 100)
		{
			currentHealth += amount;
		}
		else
		{
			currentHealth = 100;
		}
		healthBar.valueCurrent = currentHealth;
	}
	
	public void Damage(float amount)
	{
		
		
		if(shieldHealth <= 0)
		{
			// A shield can reach exactly 0 without being switched off, as when a 20-point hit
			// lands on a fresh shield. The next hit then turns the effect off before the damage
			// lands.
			if(isShielded)
			{
				DeactivateShield();
			}
			
			// The float amount is truncated toward zero, so a 5.9 hit removes 5 points.
			currentHealth -= (int)amount;
			
			healthBar.valueCurrent = currentHealth;
			if(currentHealth <= 0)
			{
				KillCharacter();
			}
		}
		else
		{
			// Damage beyond the remaining shield is dropped rather than passed on. With 5 shield
			// points, a 12-point hit gives -7, which is clamped to 0, and currentHealth stays
			// unchanged.
			shieldHealth -= (int)amount;
			if(shieldHealth < 0)
			{
				shieldHealth = 0;
				DeactivateShield();
			}
		}
		
	}

	public void OnCollisionEnter (Collision collision){
		

	}
	
	public void KillCharacter()
	{

		if (currentGameType == Ground3D.Gametype.Jetpack) {

			// Disabling every 2D hinge joint in the children releases the linked body parts from
			// one another.
			Component[] joints = GetComponentsInChildren<HingeJoint2D> ();

			foreach( HingeJoint2D joint in joints)
			{
				joint.enabled = false;
			}

			this.gameObject.GetComponent<JetpackMainCharacter2D>().isDead = true;
			healthBar.gameObject.SetActive(false);
			
			// Only objects tagged Player 1 or Player 2 are reported, and the report is skipped
			// when no object is tagged Rules Manager.
			if(gameObject.tag == "Player 1")
			{
				GameObject rulesManager = GameObject.FindGameObjectWithTag("Rules Manager");
				if(rulesManager != null)
				{
					rulesManager.GetComponent<JetmaniaRuleManager>().PlayerDeath(1, this.gameObject);
				}
			}
			else if(gameObject.tag == "Player 2")
			{
				GameObject rulesManager = GameObject.FindGameObjectWithTag("Rules Manager");
				if(rulesManager != null)
				{
					rulesManager.GetComponent<JetmaniaRuleManager>().PlayerDeath(2, this.gameObject);
				}
			}
			if(deathSound)
			{
				deathSound.Play();
			}
			Instantiate(deathParticleEffect, transform.position, transform.rotation);

		} else {


			// Requires an object tagged Rules Manager; Fighting and Wrestling report to different
			// rule manager types, and without a Game Options Manager the knockout counts as Fighting.
			if(gameObject.tag == "Player 1")
			{
				if (!GameObject.FindGameObjectWithTag ("Game Options Manager") || GameObject.FindGameObjectWithTag ("Game Options Manager").GetComponent<GameOptionsManager> ().currentGameType == GameOptionsManager.GameType.Fighting) {
					// The rule manager receives the Skeleton object of MainCharacter3D, not this
					// object.
					GameObject.FindGameObjectWithTag ("Rules Manager").GetComponent<FightingRuleManager> ().PlayerDeath (1, GetComponent<MainCharacter3D> ().Skeleton.gameObject);
				} else if (GameObject.FindGameObjectWithTag ("Game Options Manager").GetComponent<GameOptionsManager> ().currentGameType == GameOptionsManager.GameType.Wrestling) {
					GameObject.FindGameObjectWithTag ("Rules Manager").GetComponent<RuleManager> ().PlayerDeath (1, GetComponent<MainCharacter3D> ().Skeleton.gameObject);
				}
			}
			else if(gameObject.tag == "Player 2")
			{
				if (!GameObject.FindGameObjectWithTag ("Game Options Manager") || GameObject.FindGameObjectWithTag ("Game Options Manager").GetComponent<GameOptionsManager> ().currentGameType == GameOptionsManager.GameType.Fighting) {
					GameObject.FindGameObjectWithTag ("Rules Manager").GetComponent<FightingRuleManager> ().PlayerDeath (2, GetComponent<MainCharacter3D> ().Skeleton.gameObject);
				} else if (GameObject.FindGameObjectWithTag ("Game Options Manager").GetComponent<GameOptionsManager> ().currentGameType == GameOptionsManager.GameType.Wrestling) {
					GameObject.FindGameObjectWithTag ("Rules Manager").GetComponent<RuleManager> ().PlayerDeath (2, GetComponent<MainCharacter3D> ().Skeleton.gameObject);
				}
			}

			this.gameObject.GetComponent<MainCharacter3D>().isKicking = false;
			this.gameObject.GetComponent<MainCharacter3D>().isDead = true;


		}


		
		// These steps run for every game type, after either branch above.
		eyes.SetActive(false);
		eyesDead.SetActive(true);
		// The layer reaches only two levels below this object, so deeper descendants keep their
		// own layer.
		gameObject.layer = 26;
		foreach (Transform child in transform)
		{
			child.gameObject.layer = 26;
			foreach(Transform grandchild in child){
				grandchild.gameObject.layer = 26;
			}
		}
	}
}
