/*
 * Scene tests for the boxing level. The constructor loads the level and takes the first and second
 * boxers as player and cpu. The tests cover stamina costs and recovery for swings, guards and
 * jabs, health loss and the single knockout with its sound, label and loosened leg, hit sounds,
 * the cpu's advance and rest, and the side sign from DetectPlayerLocation. Movement is checked
 * through velocities, since the stub bodies only store velocity and nothing integrates it.
 */
using UnityEngine;
using Xunit;

public class BoxingTests : SceneTest {
	BoxingCharacterController player, cpu;

	public BoxingTests(){
		Load(Levels.Boxing);
		player = Levels.boxers[0];
		cpu = Levels.boxers[1];
	}

	[Fact]
	public void ABoxerSwingsMovesAndRecoversStamina(){
		Assert.Equal(1, player.staminaBar.value);
		Assert.Same(GameObject.FindGameObjectWithTag("Boxing-Health-Bar-P1").GetComponent<UISlider>(), player.healthBar);
		// The arm and move sliders are both set to 1 and pressed, so the next Play both swings and
		// steps.
		player.SliderChanged(1);
		player.SliderDown();
		player.MoveSliderChanged(1);
		player.MoveSliderDown();
		Play(1, 0.1f);
		// One 0.1 Play with both sliders held costs 1 stamina, 100 down to 99.
		Assert.Equal(99, player.stamina, 3);
		// The bar shows stamina over 100, so 99 reads as 0.99.
		Assert.Equal(0.99f, player.staminaBar.value, 3);
		// Through the stub's AddTorque and AddForce, which multiply by 0.02, these values match
		// one torque of 20 on the arm and one force of 45 on the skeleton at mass 1.
		Assert.Equal(20 * 0.02f, player.arm01.angularVelocity, 3);
		Assert.Equal(45 * 0.02f, player.Skeleton.velocity.x, 3);

		player.SliderUp();
		player.MoveSliderUp();
		// Released, stamina stays at 99 through ten Play calls and is back to 100 on the eleventh.
		Play(10, 0.1f);
		Assert.Equal(99, player.stamina, 3);
		Play(1, 0.1f);
		Assert.Equal(100, player.stamina, 3);

		// Start is sent again with the health bar hidden and both bars null. The test only
		// requires that this call does not throw.
		GameObject.FindGameObjectWithTag("Boxing-Health-Bar-P1").SetActive(false);
		player.healthBar = player.staminaBar = null;
		player.SendMessage("Start");
	}

	[Fact]
	public void AGuardCostsStaminaAndRaisesTheArms(){
		player.forearm01.transform.rotation = Quaternion.Euler(0, 0, 90);
		player.GuardUp();
		Play(1, 0.5f);
		// Holding a guard through the 0.5 Play costs 1.5, and the low guard costs the same again:
		// 100, then 98.5, then 97.
		Assert.Equal(98.5f, player.stamina, 3);
		// Turned a quarter off the guard pose, the forearm is pushed back counter-clockwise.
		Assert.Equal(100 * 0.02f, player.forearm01.angularVelocity, 3);
		player.GuardDown();
		player.LowGuardUp();
		Play(1, 0.5f);
		Assert.Equal(97, player.stamina, 3);
		player.LowGuardDown();
		Assert.False(player.shouldGuard || player.shouldLowGuard);
	}

	[Fact]
	public void AJabCostsFiveStaminaAndIsRefusedBelowThatOrWhenKnockedOut(){
		// Each jab pushes a hand with 500, turned into velocity by the stub's 0.02 step. The
		// player's hand moves toward +x and the cpu's toward -x. Only the player's cost of 5 is
		// checked.
		player.JabArm01();
		cpu.JabArm02();
		Assert.Equal(95, player.stamina);
		Assert.Equal(500 * 0.02f, player.hand01.velocity.x, 3);
		Assert.Equal(-500 * 0.02f, cpu.hand02.velocity.x, 3);

		// 4.9 is just under the jab cost of 5, so Jab must leave stamina unchanged. A knocked-out
		// boxer is refused in the same way.
		player.stamina = 4.9f;
		player.Jab();
		Assert.Equal(4.9f, player.stamina);
		float stamina = cpu.stamina;
		cpu.Kill();
		cpu.Jab();
		Assert.Equal(stamina, cpu.stamina);
	}

	[Fact]
	public void EnoughDamageKnocksTheBoxerOutOnce(){
		MusicManager music = cpu.thisMusicManager;
		// Health is out of 100 and the bar shows health over 100, so 60 damage leaves 0.4.
		cpu.ReduceHealth(60);
		Assert.False(cpu.isDead);
		Assert.Equal(0.4f, cpu.healthBar.value, 3);
		// The next 40 takes health to 0 and knocks the cpu out. The death sound, the KO label and
		// the leg hinge limits of -90 to 35 all follow.
		cpu.ReduceHealth(40);
		Assert.True(cpu.isDead);
		Assert.True(music.deathSFX.isPlaying);
		Assert.True(Levels.boxing.lblKO.gameObject.activeSelf);
		Assert.Equal("Player 2 is knocked out!", Levels.boxing.lblKO.text);
		Assert.Equal(-90, cpu.legHinge02.limits.min);
		Assert.Equal(35, cpu.legHinge02.limits.max);

		// Later damage still lowers the bar, to -0.1, but it does not replay the stopped death
		// sound. A knockout of the player then rewrites the label.
		music.deathSFX.Stop();
		cpu.ReduceHealth(10);
		Assert.False(music.deathSFX.isPlaying);
		Assert.Equal(-0.1f, cpu.healthBar.value, 3);
		player.Kill();
		Assert.Equal("Player 1 is knocked out!", Levels.boxing.lblKO.text);

		// The fresh controller found in boxers[0] after Play shows that RestartTest reloaded the
		// boxing level.
		player.RestartTest();
		Play();
		Assert.NotSame(player, Levels.boxers[0]);
		Assert.Equal(Levels.Boxing, Application.loadedLevelName);
	}

	[Fact]
	public void HitsMakeASoundButTheGroundDoesNot(){
		AudioSource hit = player.thisMusicManager.hitSFX;
		// A collider tagged Ground makes no hit sound. The cpu's hand does, and at a relative
		// speed of 5, from (3, 4), the volume reads 1, the stub's upper clamp.
		player.SendMessage("OnCollisionEnter2D", new Collision2D { collider = Levels.Add<Collider2D>("Floor", "Ground"), relativeVelocity = new Vector2(3, 4) });
		Assert.False(hit.isPlaying);
		player.SendMessage("OnCollisionEnter2D", new Collision2D { collider = cpu.hand01.GetComponent<Collider2D>(), relativeVelocity = new Vector2(3, 4) });
		Assert.True(hit.isPlaying);
		Assert.Equal(1, hit.volume);
	}

	[Fact]
	public void TheCpuAdvancesSwingingThenRestsInItsCornerWhenSpent(){
		// The cpu's arm slider starts at 1 and stays at 1 after SliderChanged(0).
		Assert.Equal(1, cpu.armSliderValue);
		cpu.SliderChanged(0);
		Assert.Equal(1, cpu.armSliderValue);
		Play();
		// With full stamina the cpu moves at -1 on its move slider, swinging and not guarding.
		Assert.True(cpu.isMoving);
		Assert.Equal(-1, cpu.moveSliderValue);
		Assert.True(cpu.isArmMoving);
		Assert.False(cpu.shouldGuard);

		// At 0 stamina the cpu picks a rest between 2 and 8. On the next Play it moves at +1 and
		// stops swinging. With stamina back at 100, the rest is cleared to 0.
		cpu.stamina = 0;
		Play();
		Assert.InRange(cpu.cpuStaminaRest, 2, 8);
		Play();
		Assert.Equal(1, cpu.moveSliderValue);
		Assert.False(cpu.isArmMoving);

		cpu.stamina = 100;
		Play();
		Assert.Equal(0, cpu.cpuStaminaRest);
	}

	[Fact]
	public void DetectPlayerLocationTellsTheSide(){
		// A first vector of (1, 0) against a second of (0, 1) gives -1.
		Assert.Equal(-1, player.DetectPlayerLocation(new Vector2(1, 0), new Vector2(0, 1)));
	}
}
