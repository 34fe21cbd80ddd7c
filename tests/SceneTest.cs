using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep their state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's game scene, with saved settings cleared and what the stand-ins print kept
/// in output.
/// </summary>
public abstract class SceneTest : IDisposable {

	protected readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected SceneTest() {
		Console.SetOut(output);
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(1);
		// These statics outlive a scene and nothing in a new scene resets them.
		BallController.isPaused = false;
		BallController.bgMoving = false;
		BallController.bgSpeedDuration = 0;
		BallController.isChangeColor = false;
		Scenes.register();
		Host.loadLevel("GameScene");
	}

	public void Dispose() {
		Console.SetOut(console);
	}

	protected static BallController ball {
		get { return Host.find<BallController>(); }
	}

	protected static Vector3 orb {
		get { return ball.ballObject.transform.position; }
	}

	protected static void tap() {
		Input.press();
		Host.frame();
		Input.release();
		Host.frame();
	}

	/// <summary>
	/// Keeps the orb inside the cave: a tap whenever it sinks below the middle.
	/// </summary>
	protected static void fly(float seconds) {
		for(float t = 0; t < seconds; t += 2 * Time.deltaTime) {
			if(orb.y < 0) {
				tap();
			} else {
				Host.frame();
				Host.frame();
			}
		}
	}
}
