using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in, the game's statics and PlayerPrefs are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a new app session with scene 0 as example/ builds it, and plays it.</summary>
static class TestScene {
	/// <summary>A fresh install: no PlayerPrefs, no earlier loads. Runs the first frame.</summary>
	public static void Launch(Action setPrefs = null) {
		// Nothing listens on port 9 of this machine: no test posts to the game's own server.
		Environment.SetEnvironmentVariable("HOUSE_AD_LOG_URL", "http://127.0.0.1:9/");
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		setPrefs?.Invoke();
		GamePlayManager.gameCounter = 0;
		if (AVAdMobManager.Instance.IsAdvertShowing()) {
			AVAdMobManager.Instance.HideBanner();
		}
		EngineHost.RegisterScene(0, Scene0.Build);
		EngineHost.LoadScene(0);
		EngineHost.RunFrames(1);
	}

	/// <summary>Launches and starts a game once the base is shaped; the first platform is then 5.8 units out.</summary>
	public static void StartGame() {
		Launch();
		EngineHost.RunFrames(10);
		Scene0.game.StartGame();
		EngineHost.RunFrames(1);
	}

	public static void Click() {
		EngineHost.PressMouseButton();
		EngineHost.RunFrames(1);
	}

	/// <summary>Clicks, then runs the frame in which the drop is sliced.</summary>
	public static void Drop() {
		Click();
		EngineHost.RunFrames(1);
	}

	public static Platform MovingPlatform => Scene0.pool.allPlatforms.Skip(1).First(p => p.isActive);
	public static Bounds BoundsOf(Component c) => c.GetComponent<MeshRenderer>().bounds;

	/// <summary>What the code prints to stdout while the action runs.</summary>
	public static string Output(Action action) {
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
