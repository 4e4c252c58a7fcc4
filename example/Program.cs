// The start: registers scene 0 with the engine stand-in, loads it and runs frames with the
// commands read from stdin, one a line. After each command it prints one status line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main() {
		EngineHost.RegisterScene(0, Scene0.Build);
		EngineHost.LoadScene(0);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			if (!Run(words)) {
				Console.WriteLine("Unknown command, skipped: " + line.Trim());
				continue;
			}
			Console.WriteLine(Status());
		}
		EngineHost.Quit();
	}

	static bool Run(string[] words) {
		int frames = 1, number = 0;
		bool numbered = words.Length == 2 && int.TryParse(words[1], out number);
		switch (numbered ? words[0] : string.Join(" ", words)) {
			case "wait" when numbered: frames = number; break;
			case "click": EngineHost.PressMouseButton(); break;
			case "key A": EngineHost.PressKey(KeyCode.A); break;
			case "key Q": EngineHost.PressKey(KeyCode.Q); break;
			// A button that is not showing can't be pressed.
			case "start": Press(Scene0.startButton, () => Scene0.game.StartGame()); break;
			case "pause": Press(null, () => Scene0.game.PauseGame(true)); break;
			case "resume": Press(null, () => Scene0.game.PauseGame(false)); break;
			case "restart": Press(Scene0.resetButton, () => Scene0.game.RestartGame()); break;
			case "material" when numbered: Press(null, () => Scene0.game.SetNewMaterial(number)); break;
			case "quality up": Press(Scene0.menu, () => Scene0.quality.IncreaseQuality()); break;
			case "quality down": Press(Scene0.menu, () => Scene0.quality.DecreaseQuality()); break;
			case "more games": Press(Scene0.menu, () => Scene0.links.GoToMoreGames()); break;
			case "ad click": Press(Scene0.houseAdQuad, () => Scene0.houseAd.ClickAd()); break;
			case "ad close": Press(Scene0.houseAdQuad, () => Scene0.houseAd.CloseAd()); break;
			case "background": EngineHost.SendApplicationPause(true); break;
			case "foreground": EngineHost.SendApplicationPause(false); break;
			default: return false;
		}
		EngineHost.RunFrames(frames);
		return true;
	}

	/// <summary>The press reaches the game in the next frame, through the scene's EventSystem.</summary>
	static void Press(GameObject button, Action click) {
		EventSystem.pendingPress = () => {
			if (button == null || button.activeInHierarchy) {
				click();
			} else {
				Console.WriteLine(button.name + " is not showing.");
			}
		};
	}

	public static string Status() {
		GamePlayManager game = Scene0.game;
		// Before the scene's first frame the pool is still empty.
		GameObject topPlatform = Scene0.pool.allPlatformObjects.Where(p => p.activeInHierarchy).OrderBy(p => p.transform.position.y).LastOrDefault();
		Vector3 top = topPlatform == null ? Vector3.zero : topPlatform.GetComponent<MeshRenderer>().bounds.size;
		string texts = string.Join(", ", UnityEngine.Object.FindObjectsOfType<Text>().Select(t => "\"" + t.text + "\""));
		return $"score {game.score} | best {game.highestScore} | combo {game.stackCombo} | tower {game.totalTowerHeight:0.00}"
			+ $" | top {top.x:0.00} x {top.z:0.00} | camera y {Scene0.camera.transform.position.y:0.00} size {Scene0.camera.orthographicSize:0.00}"
			+ $" | texts {texts}";
	}
}

/// <summary>
/// Stands where the scene's EventSystem would: hands a button press to the game in its Update, so
/// that presses come after every Start, as in the engine.
/// </summary>
public class EventSystem : MonoBehaviour {
	public static Action pendingPress;

	void Update() {
		Action press = pendingPress;
		pendingPress = null;
		press?.Invoke();
	}
}
