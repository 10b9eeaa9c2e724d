/*
 * Tests single game scripts one at a time. Each test adds a bare object carrying the script to the
 * main menu scene, sets its fields with set commands, drives input or collisions, and reads the
 * object's transform or Rigidbody2D velocity.
 */
using UnityEngine;
using Xunit;

public class ComponentTests : Play {
	[Fact]
	public void PlayerDirPushesFlipsAndHoldsMaxSpeed () {
		Start ("MainMenu", "add P Rigidbody2D PlayerDir", "axis Horizontal -1", "frames 60");
		// Holding the axis at -1 for 60 frames brings velocity up to -MaxSpeed and flips scale x
		// to -1; the axis at 1 flips it back.
		Assert.Equal (-PlayerDir.MaxSpeed, Velocity ("P").x);
		Assert.Equal (-1, ScaleX ("P"));
		Run ("axis Horizontal 1", "frames 3");
		Assert.Equal (1, ScaleX ("P"));
		// The facing flag is static, so it is set back for later tests.
		PlayerDir.FaceDir = true;
	}

	[Fact]
	public void PlayCouReadsTheHorizontalAxis () {
		Start ("MainMenu", "add Q Rigidbody2D PlayCou", "axis Horizontal -1", "frames 60");
		Assert.Equal (-PlayCou.MaxSpeed, Velocity ("Q").x);
		Assert.Equal (-1, ScaleX ("Q"));
		Assert.DoesNotContain ("exception", Log.ToString ());
		PlayCou.FaceDir = true;
	}

	[Fact]
	public void AddForcePushesByButtonAndPushesWhatItHits () {
		Start ("MainMenu", "add A Rigidbody2D AddForce", "set A AddForce x_power 100", "set A AddForce y_power2 50");
		Run ("mouse 0 down 0 0", "frames 2");
		// A press lasts one frame, so the force of 100 is applied once; the velocity of 2 matches
		// that force over a 0.02 physics step, and y_power2 50 gives 1 the same way.
		Assert.Equal (2, Velocity ("A").x);
		Run ("mouse 1 down 0 0", "frames 2");
		Assert.Equal (1, Velocity ("A").y);
		Run ("add B Rigidbody2D", "collide A B", "frames 2");
		Assert.Contains ("B (UnityEngine.GameObject)", Log.ToString ());
		// The collision logs the other object and sets B's velocity.
		Assert.Equal ((4f, 10f), (Velocity ("B").x, Velocity ("B").y));
	}

	[Fact]
	public void RotatorTurnsTowardANewTargetEachSecond () {
		Start ("MainMenu", "add R Rotator", "frames 30");
		Quaternion first = Obj ("R").transform.rotation;
		Assert.NotEqual (Quaternion.identity, first);
		Run ("frames 60");
		// The rotation has left identity after 30 frames and has changed again 60 frames later.
		Assert.NotEqual (first, Obj ("R").transform.rotation);
	}

	[Fact]
	public void SliderClampsAndScalesTheBar () {
		Start ("MainMenu", "add Bar", "add S Slider", "set S Slider bar Bar", "frames 1", "set S Slider sliderValue 1.5");
		// The slider value is clamped to 0..1 before it becomes the bar's scale: 1.5 gives 1 and
		// -1 gives 0.
		Assert.Equal (1, ScaleX ("Bar"));
		Run ("set S Slider sliderValue -1");
		Assert.Equal (0, ScaleX ("Bar"));
		Run ("set S Slider sliderValue 0.25");
		Assert.Equal (0.25f, ScaleX ("Bar"));
	}

	[Fact]
	public void DelayDestroyRemovesItsObjectAfterDelayTime () {
		Start ("MainMenu", "add D DelayDestroy", "set D DelayDestroy delayTime 0.5", "frames 30");
		// The object is still there after 30 frames and gone two frames later, so the 0.5 s delay
		// runs out between them.
		Assert.NotNull (GameObject.Find ("D"));
		Run ("frames 2");
		Assert.Null (GameObject.Find ("D"));
	}

	[Fact]
	public void ApplicationQuitQuitsOnEscape () {
		Start ("StageSel", "load Game0", "add Q ApplicationQuit", "frames 1");
		Assert.False (Engine.quit);
		Run ("key Escape");
		Assert.True (Engine.quit);
	}
}
