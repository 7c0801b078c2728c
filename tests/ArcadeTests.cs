/*
 * Scene tests for the arcade scripts: an asteroid storm whose falling rock spawns a blast that
 * pushes nearby players, stars and bounds placed from the camera's view, sliders that go back to
 * the middle unless pressed, and Timer coroutines. The constructor adds a camera tagged MainCamera
 * to the level before each test, because scripts and asserts that work from the view reach it
 * through Camera.main. Each test builds its objects through Levels and Engine, advances the scene
 * with Play, and then checks positions, velocities and values.
 */
using UnityEngine;
using Xunit;

public class ArcadeTests : SceneTest {
	public ArcadeTests(){
		// The stub's Camera.main finds cameras only by the MainCamera tag, so without this tag the
		// view checks in the star test would have no camera to use.
		Levels.Add<Camera>("Camera", "MainCamera");
	}

	[Fact]
	public void AnAsteroidFallsAndItsBlastPushesNearbyPlayers(){
		// Both the blast and the asteroid are made as prefabs. The rock under test is found later
		// by its Asteroid tag, not through this template.
		var blast = Engine.Prefab(Levels.Make("Blast"));
		var explosion = blast.AddComponent<AsteroidExplosionScript>();
		explosion.force = 100;
		explosion.range = 10;
		var asteroid = Engine.Prefab(Levels.Make("Asteroid", "Asteroid"));
		asteroid.AddComponent<AsteroidScript>().speed = 4;
		asteroid.GetComponent<AsteroidScript>().blastPrefab = blast;
		asteroid.AddComponent<Rigidbody2D>();
		asteroid.AddComponent<Collider2D>();
		asteroid.AddComponent<ParticleSystem>();
		var storm = Levels.Add<AsteroidManager>("Storm");
		storm.asteroidPrefab = asteroid;
		storm.spawnIterations = 1;
		storm.isStormActive = true;

		Play(1, 0.6f);
		Play(1, 0.6f);
		GameObject rock = GameObject.FindGameObjectWithTag("Asteroid");
		// With the stub camera's orthographic size of 5, the view reaches y 5 above a camera at
		// the origin, so 8 to 12 puts the new rock above the top edge.
		Assert.InRange(rock.transform.position.y, 8, 12);
		Play();
		// The AsteroidScript speed of 4, set above, shows here pointing down as -4.
		Assert.Equal(-4, rock.GetComponent<Rigidbody2D>().velocity.y);

		Rigidbody2D near = Levels.Add<Rigidbody2D>("Near", "Player 1"), far = Levels.Add<Rigidbody2D>("Far", "Player 2");
		// Near sits 2 below the rock, inside the blast range of 10, and far sits 20 to the side,
		// outside it.
		near.transform.position = rock.transform.position - new Vector3(0, 2, 0);
		far.transform.position = rock.transform.position + new Vector3(20, 0, 0);
		// The ground hit is sent with SendMessage, as the stub host sends collisions. After it the
		// rock has lost its Rigidbody2D and its particles no longer report alive.
		rock.SendMessage("OnCollisionEnter2D", new Collision2D { collider = Levels.Add<Collider2D>("Ground") });
		Assert.Null(rock.GetComponent<Rigidbody2D>());
		Assert.False(rock.GetComponent<ParticleSystem>().IsAlive());
		Play();
		// The stub's AddForce adds force times 0.02 over mass 1, so the expected 1.2 upward
		// matches a push of 60, which is 0.6 of the blast's 100, pointing away from the rock
		// above.
		Assert.Equal(100 * 0.6f * 0.02f, near.velocity.y, 3);
		// Far is outside the range of 10, so it gets no push at all.
		Assert.Equal(0, far.velocity.magnitude);
	}

	[Fact]
	public void StarsAndBoundsArePlacedFromTheView(){
		var star = Levels.Add<StarScript>("Star");
		var top = Levels.Add<BoundsSetupScript>("Top");
		Play();
		Vector3 view = Camera.main.WorldToViewportPoint(star.transform.position);
		Assert.InRange(view.x, 0, 1);
		Assert.InRange(view.y, 0, 1);
		// The star's scale is random, so only its range of 0.1 to 0.6 is checked, and that it is
		// the same in x and y.
		Assert.InRange(star.transform.localScale.x, 0.1f, 0.6f);
		Assert.Equal(star.transform.localScale.x, star.transform.localScale.y);
		// 5 is the stub camera's orthographic size, the half-height of the view, so the top bound
		// sits on the upper edge.
		Assert.Equal(5, top.transform.position.y);

		var west = Levels.Add<WestBoundScript>("West");
		west.eastBound = Levels.Make("East");
		west.eastBound.transform.position = new Vector3(12, 3, 0);
		// The trigger collider is two levels below the player object. The test expects the middle
		// object, body, to be moved.
		GameObject player = Levels.Make("Player", "Player 1"), body = Levels.Make("Body", parent: player);
		body.transform.position = new Vector3(-12, 4, 0);
		west.OnTriggerEnter(Levels.Add<BoxCollider>("Foot", parent: body));
		// Body takes the east bound's x of 12, but its y becomes 0, not the bound's 3 or its own
		// 4.
		Assert.Equal(new Vector3(12, 0, 0), body.transform.position);
	}

	[Fact]
	public void SlidersSnapBackUnlessHeld(){
		// Three slider kinds are tried: ScrollReset with a UIScrollBar, ScrollResetUGUI with a
		// uGUI Slider, and a UISlider driven by SliderControl. Each starts at 0.9 and must read
		// 0.5 after one Play.
		var scroll = Levels.Add<ScrollReset>("Scroll");
		scroll.bar = Levels.Add<UIScrollBar>("Bar");
		var ugui = Levels.Add<ScrollResetUGUI>("UGUI");
		ugui.bar = Levels.Add<UnityEngine.UI.Slider>("Slider");
		var control = Levels.Add<UISlider>("Capped");
		control.gameObject.AddComponent<SliderControl>();
		scroll.bar.value = ugui.bar.value = control.value = 0.9f;
		Play();
		Assert.Equal(0.5f, scroll.bar.value);
		Assert.Equal(0.5f, ugui.bar.value);
		Assert.Equal(0.5f, control.value);

		// The press reaches one slider through SendMessage and the other through a direct OnPress
		// call. Held, both keep 0.2. The unpressed control slider keeps 0.3, although it was
		// pulled back from 0.9 before.
		scroll.SendMessage("OnPress", true);
		ugui.OnPress(true);
		scroll.bar.value = ugui.bar.value = 0.2f;
		control.value = 0.3f;
		Play();
		Assert.Equal(0.2f, scroll.bar.value);
		Assert.Equal(0.2f, ugui.bar.value);
		Assert.Equal(0.3f, control.value);
	}

	[Fact]
	public void TimerCoroutinesCallBackAfterTheirWait(){
		var host = Levels.Add<MonoBehaviour>("Host");
		int once = 0, repeat = 0, next = 0, real = 0;
		// Three timers share one host: once waits 1 second, repeat fires every second, and next
		// waits one frame.
		host.StartCoroutine(Timer.Start(1, () => once++));
		host.StartCoroutine(Timer.Start(1, true, () => repeat++));
		host.StartCoroutine(Timer.NextFrame(() => next++));
		Play(1, 0.5f);
		// After the first half-second call, only the next-frame callback has run.
		Assert.Equal(0, once);
		Assert.Equal(1, next);
		Play(1, 0.5f);
		Assert.Equal(1, once);
		Play(3, 1);
		Assert.Equal(1, once);
		// repeat reaches 4, once at the first second and once for each of the three later
		// one-second calls, while once stays at 1.
		Assert.Equal(4, repeat);

		// With timeScale at 0, only the realtime timer advances. It fires after two half-second
		// calls, while repeat stays at 4.
		Time.timeScale = 0;
		host.StartCoroutine(Timer.StartRealtime(1, () => real++));
		Play(1, 0.5f);
		Assert.Equal(0, real);
		Play(1, 0.5f);
		Assert.Equal(1, real);
		Assert.Equal(4, repeat);
	}
}
