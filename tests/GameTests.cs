using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The game itself, played through scene 0 as example/ builds it. A platform comes in
// six units out at 0.1 a frame.
public class LaunchTests {
	[Fact]
	public void FirstLoadReadsBestsSpawnsThePoolAndShowsTheHouseAdAfterLoading() {
		string output = TestScene.Output(() => TestScene.Launch(() => {
			PlayerPrefs.SetInt("highestScore", 7);
			PlayerPrefs.SetInt("highestStackCombo", 3);
			PlayerPrefs.SetInt("savedMaterialID", 1);
		}));
		PoolObjects pool = Scene0.pool;
		Assert.Equal(7, Scene0.game.highestScore);
		Assert.Equal(3, Scene0.game.highestStackCombo);
		Assert.True(pool.allPlatformObjects[0].activeSelf);
		Assert.Equal(Vector3.zero, pool.allPlatformObjects[0].transform.position);
		Assert.All(pool.allPlatformObjects.Skip(1).Concat(pool.allOffCuts), p => Assert.False(p.activeSelf));
		Assert.All(pool.allStackEffects, e => Assert.False(e.gameObject.activeSelf));
		Assert.All(pool.allShowRenderers, r => Assert.True(r.bounds.max.y <= -0.5f + 1e-5f));
		Assert.Equal("Thin Crust", pool.allRenderers[0].material.name);
		Assert.All(pool.allShowRenderers, r => Assert.Equal(pool.allRenderers[0].material.color, r.material.color));
		Assert.Contains("Notifications: all cancelled", output);

		Assert.False(Scene0.startButton.activeSelf);
		EngineHost.RunFrames(3);
		Assert.False(Scene0.startButton.activeSelf);
		EngineHost.RunFrames(3);
		Assert.True(Scene0.startButton.activeSelf);

		EngineHost.RunFrames(170);
		Assert.True(Scene0.loadingScreen.activeSelf);
		Assert.False(Scene0.houseAdQuad.activeSelf);
		EngineHost.RunFrames(10);
		Assert.False(Scene0.loadingScreen.activeSelf);
		Assert.True(Scene0.houseAdQuad.activeSelf);
	}
}

public class AdScheduleTests {
	[Fact]
	public void AdsFollowTheLoadCounterThatSurvivesRestarts() {
		TestScene.Launch();
		var seen = new List<string>();
		for (int earlierLoads = 1; earlierLoads <= 16; earlierLoads++) {
			string output = TestScene.Output(() => {
				Scene0.game.RestartGame();
				EngineHost.RunFrames(2);
			});
			if (output.Contains("banner shown")) seen.Add("banner " + earlierLoads);
			if (Scene0.rateMePopUp.activeSelf) seen.Add("rate me " + earlierLoads);
			if (output.Contains("interstitial shown")) seen.Add("interstitial " + earlierLoads);
			if (Scene0.houseAdQuad.activeSelf) seen.Add("house ad " + earlierLoads);
		}
		Assert.Equal(new[] { "banner 1", "rate me 3", "interstitial 4", "interstitial 8", "interstitial 12", "house ad 16" }, seen);
		Assert.Equal(17, GamePlayManager.gameCounter);
		Assert.Equal("Yes", PlayerPrefs.GetString("RateMePopUpShown"));
	}

	[Fact]
	public void RateMeIsSkippedOnceShownOrRated() {
		foreach (bool rated in new[] { false, true }) {
			TestScene.Launch(() => {
				if (!rated) PlayerPrefs.SetString("RateMePopUpShown", "Yes");
			});
			AVRatingsManager.Instance.hasRated = rated;
			GamePlayManager.gameCounter = 3;
			Scene0.game.RestartGame();
			EngineHost.RunFrames(2);
			Assert.False(Scene0.rateMePopUp.activeSelf);
		}
		AVRatingsManager.Instance.hasRated = false;
	}
}

public class StartGameTests {
	[Fact]
	public void FirstPlatformComesInOnTheBaseAlongZOnlyOnce() {
		TestScene.Launch();
		EngineHost.RunFrames(10);
		Scene0.game.PauseGame(true);
		Scene0.game.StartGame();
		Assert.False(Scene0.game.hasGameBegan);
		Scene0.game.PauseGame(false);

		Scene0.game.StartGame();
		Platform first = Scene0.pool.allPlatforms[1];
		Assert.True(first.isActive);
		Assert.Equal(1, first.transform.position.y, 4);
		Assert.Equal(-5.9f, first.transform.position.z, 4);
		Assert.Equal(new Vector3(4, 1, 4), TestScene.BoundsOf(first).size);
		EngineHost.RunFrames(10);
		Assert.Equal(-4.9f, first.transform.position.z, 4);

		Scene0.game.StartGame();
		EngineHost.RunFrames(1);
		Assert.Single(Scene0.pool.allPlatforms, p => p.isActive);
	}
}

public class DropTests {
	[Fact]
	public void OverhangIsCutOnEachAxisAndFallsAsAnOffCut() {
		TestScene.StartGame();
		Platform first = Scene0.pool.allPlatforms[1];
		EngineHost.RunFrames(53);
		TestScene.Drop();
		Bounds placed = TestScene.BoundsOf(first);
		Assert.Equal(3.5f, placed.size.z, 4);
		Assert.Equal(-0.25f, placed.center.z, 4);
		Assert.Equal(placed.size, first.GetComponent<BoxCollider>().size);
		DummyPlatform offCut = Scene0.pool.allOffCuts.Select(o => o.GetComponent<DummyPlatform>()).Single(d => d.isAlive);
		Assert.Equal(0.5f, TestScene.BoundsOf(offCut).size.z, 4);
		Assert.Equal(-2.25f, TestScene.BoundsOf(offCut).center.z, 4);
		Assert.Equal(1, Scene0.game.score);
		Assert.Equal(1f, Scene0.game.totalTowerHeight);

		Platform second = TestScene.MovingPlatform;
		Assert.Equal(Vector3.right, second.movementDirection);
		Assert.Equal(3.5f, TestScene.BoundsOf(second).size.z, 4);
		EngineHost.RunFrames(66);
		TestScene.Drop();
		Assert.Equal(3.3f, TestScene.BoundsOf(second).size.x, 4);
		Assert.Equal(0.35f, TestScene.BoundsOf(second).center.x, 4);
		Assert.Equal(2, Scene0.game.score);
		Assert.Contains(Scene0.pool.allOffCuts, o => o.GetComponent<DummyPlatform>().isAlive && Mathf.Abs(TestScene.BoundsOf(o.transform).size.x - 0.7f) < 1e-4f);
		Bounds third = TestScene.BoundsOf(TestScene.MovingPlatform);
		Assert.Equal(new[] { 3.3f, 3.5f }, new[] { third.size.x, third.size.z }.Select(v => (float)System.Math.Round(v, 4)));
		Assert.Equal(Vector3.forward, TestScene.MovingPlatform.movementDirection);

		EngineHost.RunFrames(300);
		Assert.True(Scene0.camera.transform.position.y > 9.9f);
		Assert.DoesNotContain(Scene0.pool.allOffCuts, o => o.GetComponent<DummyPlatform>().isAlive || o.activeSelf);
	}

	[Fact]
	public void PerfectDropSnapsWithoutACutAndAddsToTheCombo() {
		TestScene.StartGame();
		Scene0.game.stackCombo = 9;
		EngineHost.RunFrames(58);
		TestScene.Drop();
		Platform first = Scene0.pool.allPlatforms[1];
		Assert.Equal(new Vector3(4, 1, 4), TestScene.BoundsOf(first).size);
		Assert.Equal(0, TestScene.BoundsOf(first).center.z, 5);
		Assert.Equal(10, Scene0.game.stackCombo);
		Assert.Equal(10, PlayerPrefs.GetInt("highestStackCombo"));
		Assert.Equal(1, Scene0.game.score);
		Assert.DoesNotContain(Scene0.pool.allOffCuts, o => o.GetComponent<DummyPlatform>().isAlive);
		// One effect, and one more at every tenth in the combo.
		Assert.Equal(2, Scene0.pool.allStackEffects.Count(e => e.gameObject.activeSelf));
	}
}

public class GameOverTests {
	[Fact]
	public void MissEndsTheGameSavesTheBestAndIgnoresFurtherClicks() {
		TestScene.StartGame();
		EngineHost.RunFrames(58);
		TestScene.Drop();
		Platform second = TestScene.MovingPlatform;
		TestScene.Drop();
		Assert.True(Scene0.game.isGameLost);
		Assert.NotNull(second.GetComponent<Rigidbody>());
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>(), t => t.text == "NEW BEST");
		Assert.Equal(1, PlayerPrefs.GetInt("highestScore"));
		Assert.False(Scene0.resetButton.activeSelf);
		EngineHost.RunFrames(10);
		Assert.Equal(8 + 2 * 0.82f, Scene0.camera.orthographicSize, 4);
		Assert.True(Scene0.resetButton.activeSelf);

		TestScene.Drop();
		Assert.Equal(1, Scene0.game.score);
		Assert.DoesNotContain(Scene0.pool.allPlatforms, p => p.isActive);
	}

	[Fact]
	public void MissWithoutARecordShowsTheStoredBest() {
		TestScene.Launch(() => PlayerPrefs.SetInt("highestScore", 5));
		EngineHost.RunFrames(10);
		Scene0.game.StartGame();
		TestScene.Drop();
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>(), t => t.text == "BEST 5");
	}
}

public class PauseTests {
	[Fact]
	public void PauseStopsTimeAndIgnoresClicks() {
		TestScene.StartGame();
		Platform first = Scene0.pool.allPlatforms[1];
		Scene0.game.PauseGame(true);
		float z = first.transform.position.z;
		EngineHost.RunFrames(30);
		TestScene.Drop();
		Assert.Equal(z, first.transform.position.z);
		Assert.True(first.isActive);
		Scene0.game.PauseGame(false);
		EngineHost.RunFrames(1);
		Assert.Equal(z + 0.1f, first.transform.position.z, 4);
	}
}

public class MaterialTests {
	[Fact]
	public void ChosenThemeDressesThePiecesAndIsAppliedAtTheNextLoad() {
		TestScene.Launch();
		EngineHost.RunFrames(3);
		Scene0.game.SetNewMaterial(1);
		PoolObjects pool = Scene0.pool;
		Assert.Equal("Thin Crust", pool.allRenderers[0].material.name);
		Assert.All(pool.allShowRenderers.Concat(pool.allRenderers.Skip(1)), r => {
			Assert.Equal("Thin Crust", r.material.name);
			Assert.Contains(r.transform.localScale.y, new[] { 0.6f, 0.8f });
		});
		Assert.Equal(1, PlayerPrefs.GetInt("savedMaterialID"));

		Scene0.game.RestartGame();
		EngineHost.RunFrames(2);
		Assert.Equal("Thin Crust", Scene0.pool.allRenderers[0].material.name);
	}
}
