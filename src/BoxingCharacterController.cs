/*
 * Drives a ragdoll boxer in FixedUpdate, where stamina gates moving, guarding and arm swings.
 * While grounded, a torque keeps the torso upright. A human boxer's input arrives through slider
 * and button callbacks that set flags and values; a CPU boxer instead gets a random per-step
 * routine that advances, retreats and rests based on stamina. Stamina and health use a 0 to 100
 * scale mirrored to UI sliders. Health at zero calls Kill, which loosens the legs and asks the
 * game controller for a KO label.
 */
using UnityEngine;

public class BoxingCharacterController : MonoBehaviour {
	
	public enum Corner {
		Left,
		Right
	}
	
	public Rigidbody2D Skeleton;
	public bool isGrounded;
	/// <summary>
	/// Force per physics step at full move deflection. Airborne movement uses 70% of it.
	/// </summary>
	float moveSpeedMax = 45;
	public float stablizeSpeed;
	public float stability;
	public Rigidbody2D arm01,arm02;
	public Rigidbody2D forearm01,forearm02;
	public Rigidbody2D hand01,hand02;
	public HingeJoint2D arm01Hinge, arm02Hinge;
	public HingeJoint2D forearm01Hinge,forearm02Hinge;
	public float arm1Str;
	public float arm2Str;
	public float arm1StrMaster;
	public float arm2StrMaster;
	public float armLiftStr;
	
	
	public float curretnArmRotation;
	
	public bool isArmMoving;
	/// <summary>
	/// Signed arm drive from -1 to 1. SliderChanged sets it for a human, and a CPU boxer gets a
	/// fixed -1 or 1 by corner at start.
	/// </summary>
	public float armSliderValue;
	
	public bool isMoving;
	/// <summary>
	/// Signed move direction from -1 to 1. MoveSliderChanged maps a 0 to 1 slider as 2v-1, so 0.75
	/// becomes 0.5.
	/// </summary>
	public float moveSliderValue;
	
	public bool isCPU;
	
	public bool isDead;
	
	public string lastTouched;
	
	public MusicManager thisMusicManager;
	
	public bool shouldGuard;
	public bool shouldLowGuard;
	public float staminaMax;
	public float stamina;
	public float staminaCounterMax;
	/// <summary>
	/// Seconds since stamina was last spent. ReduceStamina zeroes it, and regeneration waits until
	/// it reaches staminaCounterMax.
	/// </summary>
	public float staminaCounter;
	public UISlider staminaBar;
	
	public float health;
	public float healthMax;
	public UISlider healthBar;
	public HingeJoint2D legHinge01,legHinge02;
	
	public Corner boxerCorner;
	/// <summary>
	/// Seconds left in a CPU rest. It is set to a random whole number from 2 to 8 when stamina runs
	/// out.
	/// </summary>
	public float cpuStaminaRest;
	public AudioClip hitClip;
	
	public BoxingGameController gameController;
	
	// Use this for initialization
	void Start () {
		

		GameObject musicManagerObject = GameObject.FindGameObjectWithTag("Music Manager");
		thisMusicManager = musicManagerObject.GetComponent<MusicManager>();

		// The bars are only looked up when the P1 health bar exists. Without it, the bars assigned
		// already are used, and a missing bar is left alone.
		if(GameObject.FindGameObjectWithTag ("Boxing-Health-Bar-P1")){
			if (boxerCorner == Corner.Left){

				healthBar = GameObject.FindGameObjectWithTag ("Boxing-Health-Bar-P1").GetComponent<UISlider>();
				staminaBar = GameObject.FindGameObjectWithTag ("Boxing-Stamina-Bar-P1").GetComponent<UISlider>();
			}else{

				healthBar = GameObject.FindGameObjectWithTag ("Boxing-Health-Bar-P2").GetComponent<UISlider>();
				staminaBar = GameObject.FindGameObjectWithTag ("Boxing-Stamina-Bar-P2").GetComponent<UISlider>();
			}
		}
		
		Application.targetFrameRate = 60;
		// The bars take 0 to 1, so 100 stamina or health fills them.
		if(staminaBar) staminaBar.value = stamina/100f;
		if(healthBar) healthBar.value = health/100f;
		
		Skeleton = GetComponent<Rigidbody2D>();
		
		// Only a CPU boxer gets a fixed arm direction, toward +x play for Left and the reverse for
		// Right. A human waits for SliderChanged.
		if(!isCPU){
		}else if(isCPU){
			if(boxerCorner == Corner.Left){
				armSliderValue = -1;
			}else{
				armSliderValue = 1;	
			}
		}
	}
	
	/// <summary>
	/// Returns the 2D cross product B×A. Its sign tells which side of B the vector A lies on; for
	/// example, A=(1,0) and B=(0,1) gives -1.
	/// </summary>
	public float DetectPlayerLocation(Vector2 A, Vector2 B){
		return -A.x*B.y + A.y*B.x;
	}
	
	public void GuardUp(){
		shouldGuard = true;
	}
	
	public void GuardDown(){
		shouldGuard = false;
	}
	
	public void LowGuardUp(){
		shouldLowGuard = true;
	}
	
	public void LowGuardDown(){
		shouldLowGuard = false;
	}
	
	
	/// <summary>
	/// Same torque rule as the torso: error is the limb's angle from a reference axis minus
	/// angularVelocity*pStability/pStabilitySpeed, and sin(error)*pStabilitySpeed is applied as
	/// torque. For example, a limb at rest tilted 0.52 rad gets about 50 torque at speed 100. The
	/// low guard measures the upper arm by its up axis and the forearm by its right axis, negated
	/// for the Right corner.
	/// </summary>
	void LowGuardArm01(float pStabilitySpeed, float pStability){
			if(boxerCorner == Corner.Left){
				
				float angle01 = Mathf.Atan2(arm01.gameObject.transform.up.x,arm01.gameObject.transform.up.y);
				float error01 = angle01 - arm01.angularVelocity*pStability/pStabilitySpeed;
		
				float output01 = Mathf.Sin(error01);
				arm01.AddTorque(output01*pStabilitySpeed);
				
				float angle02 = Mathf.Atan2(forearm01.gameObject.transform.right.x,forearm01.gameObject.transform.right.y);
				float error02 = angle02 - forearm01.angularVelocity*pStability/pStabilitySpeed;
		
				float output02 = Mathf.Sin(error02);
				forearm01.AddTorque(output02*pStabilitySpeed);
			}else{
				float angle01 = Mathf.Atan2(arm01.gameObject.transform.up.x,arm01.gameObject.transform.up.y);
				float error01 = angle01 - arm01.angularVelocity*pStability/pStabilitySpeed;
		
				float output01 = Mathf.Sin(error01);
				arm01.AddTorque(output01*pStabilitySpeed);
				
				float angle02 = Mathf.Atan2(-forearm01.gameObject.transform.right.x,-forearm01.gameObject.transform.right.y);
				float error02 = angle02 - forearm01.angularVelocity*pStability/pStabilitySpeed;
		
				float output02 = Mathf.Sin(error02);
				forearm01.AddTorque(output02*pStabilitySpeed);
			}
		
	}
	
	void LowGuardArm02(float pStabilitySpeed, float pStability){
			if(boxerCorner == Corner.Left){
				
				float angle01 = Mathf.Atan2(arm02.gameObject.transform.up.x,arm02.gameObject.transform.up.y);
				float error01 = angle01 - arm02.angularVelocity*pStability/pStabilitySpeed;
		
				float output01 = Mathf.Sin(error01);
				arm02.AddTorque(output01*pStabilitySpeed);
				
				float angle02 = Mathf.Atan2(forearm02.gameObject.transform.right.x,forearm02.gameObject.transform.right.y);
				float error02 = angle02 - forearm02.angularVelocity*pStability/pStabilitySpeed;
		
				float output02 = Mathf.Sin(error02);
				forearm02.AddTorque(output02*pStabilitySpeed);
			}else{
				float angle01 = Mathf.Atan2(arm02.gameObject.transform.up.x,arm02.gameObject.transform.up.y);
				float error01 = angle01 - arm02.angularVelocity*pStability/pStabilitySpeed;
		
				float output01 = Mathf.Sin(error01);
				arm02.AddTorque(output01*pStabilitySpeed);
				
				float angle02 = Mathf.Atan2(-forearm02.gameObject.transform.right.x,-forearm02.gameObject.transform.right.y);
				float error02 = angle02 - forearm02.angularVelocity*pStability/pStabilitySpeed;
		
				float output02 = Mathf.Sin(error02);
				forearm02.AddTorque(output02*pStabilitySpeed);
			}
		
	}
	
	/// <summary>
	/// Guard pose with the same torque rule. Here the upper arm is measured by its right axis
	/// (negated for the Right corner) and the forearm by its negated up axis.
	/// </summary>
	void StabalizeArm01(float pStabilitySpeed, float pStability){
		
			if(boxerCorner == Corner.Left){
				
				float angle01 = Mathf.Atan2(arm01.gameObject.transform.right.x,arm01.gameObject.transform.right.y);
				float error01 = angle01 - arm01.angularVelocity*pStability/pStabilitySpeed;
		
				float output01 = Mathf.Sin(error01);
				arm01.AddTorque(output01*pStabilitySpeed);
				
				float angle02 = Mathf.Atan2(-forearm01.gameObject.transform.up.x,-forearm01.gameObject.transform.up.y);
				float error02 = angle02 - forearm01.angularVelocity*pStability/pStabilitySpeed;
		
				float output02 = Mathf.Sin(error02);
				forearm01.AddTorque(output02*pStabilitySpeed);
			}else{
				float angle01 = Mathf.Atan2(-arm01.gameObject.transform.right.x,-arm01.gameObject.transform.right.y);
				float error01 = angle01 - arm01.angularVelocity*pStability/pStabilitySpeed;
		
				float output01 = Mathf.Sin(error01);
				arm01.AddTorque(output01*pStabilitySpeed);
				
				float angle02 = Mathf.Atan2(-forearm01.gameObject.transform.up.x,-forearm01.gameObject.transform.up.y);
				float error02 = angle02 - forearm01.angularVelocity*pStability/pStabilitySpeed;
		
				float output02 = Mathf.Sin(error02);
				forearm01.AddTorque(output02*pStabilitySpeed);
			}
		
	}
	
	void StabalizeArm02(float pStabilitySpeed, float pStability){
		
			if(boxerCorner == Corner.Left){
				
				float angle01 = Mathf.Atan2(arm02.gameObject.transform.right.x,arm02.gameObject.transform.right.y);
				float error01 = angle01 - arm02.angularVelocity*pStability/pStabilitySpeed;
		
				float output01 = Mathf.Sin(error01);
				arm02.AddTorque(output01*pStabilitySpeed);
				
				float angle02 = Mathf.Atan2(-forearm02.gameObject.transform.up.x,-forearm02.gameObject.transform.up.y);
				float error02 = angle02 - forearm02.angularVelocity*pStability/pStabilitySpeed;
		
				float output02 = Mathf.Sin(error02);
				forearm02.AddTorque(output02*pStabilitySpeed);
			}else{
				float angle01 = Mathf.Atan2(-arm02.gameObject.transform.right.x,-arm02.gameObject.transform.right.y);
				float error01 = angle01 - arm02.angularVelocity*pStability/pStabilitySpeed;
		
				float output01 = Mathf.Sin(error01);
				arm02.AddTorque(output01*pStabilitySpeed);
				
				float angle02 = Mathf.Atan2(-forearm02.gameObject.transform.up.x,-forearm02.gameObject.transform.up.y);
				float error02 = angle02 - forearm02.angularVelocity*pStability/pStabilitySpeed;
		
				float output02 = Mathf.Sin(error02);
				forearm02.AddTorque(output02*pStabilitySpeed);
			}
		
	}
	
	/// <summary>
	/// Skipped below 5 stamina or once dead; otherwise costs 5. The 500 push goes toward +x from
	/// the Left corner and -x from the Right.
	/// </summary>
	public void JabArm01(){
		if(stamina>=5 && !isDead){
		ReduceStamina(5);
		if(boxerCorner == Corner.Left){
				hand01.AddForce(new Vector2(500,0));
				
					}else{
				hand01.AddForce(new Vector2(-500,0));
			}
		}
	}
	
	public void JabArm02(){
		if(stamina>=5 && !isDead){
		ReduceStamina(5);
		if(boxerCorner == Corner.Left){
				hand02.AddForce(new Vector2(500,0));
				
					}else{
				hand02.AddForce(new Vector2(-500,0));
			}
		}
	}
	
	public void Jab(){
		// Random.Range(0,100) yields 0 to 99, so arm 01 is picked on 51 of 100 values.
		if(Random.Range(0,100)<51){
			JabArm01();
		}else{
			JabArm02();
		}
	}
	
	
	void FixedUpdate () {
		if(!isDead){
		// Uprighting runs only while grounded with more than 5 stamina. It uses stability and
		// stablizeSpeed in the same rule as the arm controllers.
		if(isGrounded && stamina>5){
			float angle = Mathf.Atan2(Skeleton.gameObject.transform.up.x,Skeleton.gameObject.transform.up.y);
			float error = angle - Skeleton.angularVelocity*stability/stablizeSpeed;
		
			float output = Mathf.Sin(error);
			Skeleton.AddTorque(output*stablizeSpeed);
		}
		
		if(isCPU){
				isMoving = true;
				// Roughly 1 step in 100 changes direction. From a standstill it picks 1 on 21 of
				// 100 values and -1 otherwise; from a direction it flips to the other.
				if(Random.Range(0,100)<1){
					if(moveSliderValue == 0){
						if(Random.Range(0,100)<21){
							moveSliderValue = 1;
						}else{
							moveSliderValue = -1;
						}
					}else if(moveSliderValue == 1){
						moveSliderValue =-1;
					}else{
						moveSliderValue=1;
					}
				}
				
				// Full stamina ends any rest early.
				if(stamina ==100){
					cpuStaminaRest=0;
				}
				
				
				// While resting it counts down, drops arms and guard, and backs toward its own
				// side: -1 for Left, 1 for Right.
				if(cpuStaminaRest>0){
					cpuStaminaRest-=Time.deltaTime;
					isArmMoving = false;
					shouldGuard=false;
					if(boxerCorner == Corner.Left){
						moveSliderValue=-1;
					}else{
						moveSliderValue=1;
					}
				}else{
					// Above 50 stamina it advances; otherwise it keeps the random direction.
					if(stamina>50){
						if(boxerCorner == Corner.Left){
							moveSliderValue=1;
						}else{
							moveSliderValue=-1;
						}
					}
					
					// Moving away from the opponent means guarding, and moving toward them means
					// swinging.
					if(boxerCorner == Corner.Left){
						if(moveSliderValue==-1){
						isArmMoving = false;
						shouldGuard=true;
					}else{
						isArmMoving = true;
						shouldGuard = false;
					}
				
					}else{
					if(moveSliderValue==1){
						isArmMoving = false;
						shouldGuard=true;
					}else{
						isArmMoving = true;
						shouldGuard = false;
					}
				
					}
				}
				
				// A rest starts only when stamina is empty and no rest is already running.
				if(stamina<=0 && cpuStaminaRest<=0){
					cpuStaminaRest=Random.Range(2,9);
				}
				
			}
		
		
		if(isMoving){
			if(isGrounded){
				Skeleton.AddForce(new Vector2(moveSliderValue*moveSpeedMax,0));
			}else{
				Skeleton.AddForce(new Vector2(moveSliderValue*moveSpeedMax*.7f,0));
			}
		}
		
		// Only one arm mode runs per step, in this order: guard, low guard, swing. Guards drain 3
		// per second. If none is active, or stamina is 0, the idle counter runs; once it reaches
		// staminaCounterMax, stamina regenerates at 25 per second.
		if(shouldGuard && stamina>0){
			ReduceStamina(Time.deltaTime*3);
			float armStabilitySpeed = 100;
			float armStability = .1f;
			StabalizeArm01(armStabilitySpeed,armStability);
			StabalizeArm02(armStabilitySpeed,armStability);
		}else if(shouldLowGuard && stamina>0){
			
			ReduceStamina(Time.deltaTime*3);
			float armStabilitySpeed = 100;
			float armStability = .1f;
			LowGuardArm01(armStabilitySpeed,armStability);
			LowGuardArm02(armStabilitySpeed,armStability);
		}else if(isArmMoving && stamina>0){
			// Drain and torque scale with the slider. For example, 0.5 drains 5 per second and
			// applies half of arm1Str and arm2Str.
			ReduceStamina(Time.deltaTime*10*Mathf.Abs(armSliderValue));
			arm01.AddTorque(arm1Str*armSliderValue);
			arm02.AddTorque(arm2Str*armSliderValue);
		}else if(staminaCounter<staminaCounterMax){
			 staminaCounter+=Time.deltaTime;
		}else if(staminaCounter>=staminaCounterMax){
			AddStamina(Time.deltaTime*25);
		}
		}
	}
	
	/// <summary>
	/// Both stamina methods do nothing without a stamina bar. Stamina is clamped to 0 to 100.
	/// </summary>
	public void AddStamina(float staminaToAdd){
		if(staminaBar){
		stamina += staminaToAdd;
		
		if(stamina >100){
			stamina =100;
		}
		
		staminaBar.value = stamina/100f;
		}
	}
	
	public void ReduceStamina(float staminaToRemove){
		if(staminaBar){
			// Any spending restarts the regeneration delay.
			staminaCounter = 0;
			stamina -= staminaToRemove;
		
			if(stamina<0){
				stamina =0;
			}
		
			staminaBar.value = stamina/100f;
		}
	}
	
	public void ReduceHealth(float amountToReduce){
		// Health is not clamped. Kill is called on every hit at or below zero, but its isDead
		// check makes it act only once.
		if(healthBar){
			health -= amountToReduce;
			healthBar.value = health/100f;
			
			if(health <=0){
				Kill ();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void SliderDown(){
		isArmMoving = true;
		
		
	}
	
	public void SliderUp(){
		isArmMoving = false;
	}

	/// <summary>
	/// CPU boxers keep their fixed arm drive. For a human, slider 0 gives -1, 0.5 gives 0 and 1
	/// gives 1.
	/// </summary>
	public void SliderChanged(float sliderValue){
		if(!isCPU){
			armSliderValue = (sliderValue*2)-1;
		}
	}
	
	public void MoveSliderUp(){
		isMoving = false;
	}
	
	public void MoveSliderDown(){
		isMoving = true;
	}
	
	public void MoveSliderChanged(float sliderValue){
		moveSliderValue = (sliderValue*2)-1;
		
	}
	
	/// <summary>
	/// Plays the death sound and sets isDead, which stops FixedUpdate work and jabs. It then sets
	/// both leg hinges to -90 to 35, starting from the first hinge's limits, and shows the KO label
	/// for its own player: Player 1 for the Left corner.
	/// </summary>
	public void Kill(){
		if(!isDead){
			thisMusicManager.PlayDeathSFX();
		
		isDead = true;
			JointAngleLimits2D legLimits = legHinge01.limits;
			legLimits.min = -90;
			legLimits.max = 35;
		
			legHinge01.limits = legLimits;
			legHinge02.limits = legLimits;

			if(boxerCorner == Corner.Left){
			gameController.ShowKOLabel("Player 1");
			}else{
				gameController.ShowKOLabel("Player 2");
			}
		}
	}
	
	public void RestartTest(){
			Application.LoadLevel("Pocket Boxing Main");
	}
	
	void OnCollisionEnter2D(Collision2D collision){
		// Passes twice the relative impact speed, so 3 becomes 6. Scene and ground contacts play
		// nothing.
		if(collision.gameObject.tag != "Scene" && collision.gameObject.tag != "Ground"){
			thisMusicManager.PlayHitSFX(collision.relativeVelocity.magnitude*2);
		}
	}
}
