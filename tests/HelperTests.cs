/*
 * Drives scene 0 through TestScene.Launch and EngineHost frames, then checks the scene's helpers
 * by reading Scene0 statics, components found in the scene, and the files or PlayerPrefs those
 * helpers write. Each test but the last relaunches, so state from one test does not carry into the
 * next. Frame counts are chosen as if a frame lasts a sixtieth of a second, the rate the FPS label
 * is expected to show.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene's helper components and the calls made for other code.
public class NotificationTests {
	[Fact]
	public void ActivePeriodicNotificationsAreSetAtStartAndOneADayAheadOnQuit() {
		TestScene.Launch();
		var scheduled = AVNotificationsManager.Instance.scheduled;
		var evening = Assert.Single(scheduled);
		Assert.Equal("Tower time", evening.title);
		// Launch schedules exactly one notification, set for 18:00 today whatever the current
		// hour.
		Assert.Equal(DateTime.Today.AddHours(18), evening.time);

		EngineHost.Quit();
		Assert.Equal(2, scheduled.Count);
		// Quitting adds a second entry rather than replacing the first; its time must lie 23.9 to
		// 24 hours from now, which leaves room for the time spent since the quit.
		Assert.InRange(scheduled[1].time - DateTime.Now, TimeSpan.FromHours(23.9), TimeSpan.FromHours(24));
	}
}

public class CubeShapeTests {
	[Fact]
	public void BaseBecomesABoxOfHalfSizeWithInsetUVs() {
		TestScene.Launch();
		EngineHost.RunFrames(1);
		// One frame after launch, the pool's first mesh already holds the shaped base.
		Mesh mesh = Scene0.pool.allMeshes[0];
		// Every vertex sits at ±2, ±0.5, ±2, the corners of a 4 by 1 by 4 box centred on the
		// origin, which the bounds check then confirms.
		Assert.All(mesh.vertices, v => Assert.Equal(new Vector3(2, 0.5f, 2), new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z))));
		Assert.Equal(new Vector3(4, 1, 4), mesh.bounds.size);
		// The UVs are pulled in by 5/512, about 0.0098, on each side, so uv[2] lands at about
		// 0.1098, 0.1902 instead of 0.1, 0.2.
		float inset = 5 / 512f;
		Assert.Equal(new Vector2(0.1f + inset, 0.2f - inset), mesh.uv[2]);
		Assert.Equal(new Vector2(0.9f - inset, 0.9f - inset), mesh.uv[22]);
	}

	[Fact]
	public void WithoutATextureOnlyTheVerticesChangeAfterTenFrames() {
		TestScene.Launch();
		GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
		Vector2[] uvs = cube.GetComponent<MeshFilter>().mesh.uv;
		// Gives the new component the scene pool under the field name poolObjects before its first
		// frame runs.
		Scene0.Set(cube.AddComponent<SetupCubeShape>(), "poolObjects", Scene0.pool);
		EngineHost.RunFrames(10);
		// After ten frames the primitive is still the unit cube, so the reshape has not happened
		// yet.
		Assert.Equal(1, cube.GetComponent<MeshFilter>().mesh.bounds.size.x);
		EngineHost.RunFrames(1);
		// One more frame gives the 4 by 1 by 4 box, while the UVs keep the primitive's values
		// because no texture was set.
		Assert.Equal(new Vector3(4, 1, 4), cube.GetComponent<MeshFilter>().mesh.bounds.size);
		Assert.Equal(uvs, cube.GetComponent<MeshFilter>().mesh.uv);
	}
}

public class VertexManipulatorTests {
	[Fact]
	public void EachFaceCutMovesExactlyTheTwelveEntriesOfThatFace() {
		TestScene.Launch();
		EngineHost.RunFrames(1);
		var manipulator = UnityEngine.Object.FindObjectOfType<VertexManipulator>();
		Vector3[] box = Scene0.pool.allMeshes[0].vertices;
		// Each entry pairs a cut with the outward direction of the face it should move.
		var cuts = new (Func<Vector3[], float, Vector3[]> cut, Vector3 face)[] {
			(manipulator.MoveRightFace, Vector3.right), (manipulator.MoveLeftFace, Vector3.left),
			(manipulator.MoveFrontFace, Vector3.forward), (manipulator.MoveBackFace, Vector3.back),
		};
		foreach (var (cut, face) in cuts) {
			Vector3[] result = cut(box, 0.5f);
			// A vertex is on the face when its x or z points the same way as the face direction;
			// the base box has 12 of these per side.
			bool[] onFace = box.Select(v => v.x * face.x + v.z * face.z > 0).ToArray();
			Assert.Equal(12, onFace.Count(on => on));
			// A cut of 0.5 moves just those vertices inward by 0.5, so a right-face vertex at x =
			// 2 ends at 1.5. All other vertices stay where they were.
			Assert.Equal(box.Select((v, i) => onFace[i] ? v - face * 0.5f : v), result);
		}
	}

	[Fact]
	public void CutFacesTakeTheEdgeBandsAndSideUVsShiftBySevenHundredthsAUnit() {
		TestScene.Launch();
		EngineHost.RunFrames(1);
		var manipulator = UnityEngine.Object.FindObjectOfType<VertexManipulator>();
		Vector2[] uv = Scene0.pool.allMeshes[0].uv;
		// A front cut of 1 sets the v of the first four UVs to 0, 0, 0.1, 0.1, the edge band, and
		// raises the side UV at index 8 by 0.07.
		Vector2[] front = manipulator.MoveFrontUVs(uv, 1);
		Assert.Equal(new[] { 0f, 0f, 0.1f, 0.1f }, front.Take(4).Select(v => v.y));
		Assert.Equal(uv[8].y + 0.07f, front[8].y, 5);
		Vector2[] back = manipulator.MoveBackUVs(uv, 1);
		// The back cut writes the same band in reverse order, at indices 6, 7, 10 and 11.
		Assert.Equal(new[] { 0.1f, 0.1f, 0f, 0f }, new[] { back[6].y, back[7].y, back[10].y, back[11].y });
		Vector2[] left = manipulator.MoveLeftUVs(uv, 1);
		// The left and right cuts set the u of indices 16 to 19 and 20 to 23 to 0.9, 1, 0.9, 1;
		// the left cut also takes 0.07 off uv[1].x.
		Assert.Equal(new[] { 0.9f, 1f, 0.9f, 1f }, left.Skip(16).Take(4).Select(v => v.x));
		Assert.Equal(uv[1].x - 0.07f, left[1].x, 5);
		Vector2[] right = manipulator.MoveRightUVs(uv, 1);
		Assert.Equal(new[] { 0.9f, 1f, 0.9f, 1f }, right.Skip(20).Take(4).Select(v => v.x));
	}
}

public class FitQuadTests {
	[Fact]
	public void HouseAdQuadFitsSixteenByNineInFrontOfTheCamera() {
		foreach (bool landscape in new[] { true, false }) {
			TestScene.Launch();
			var fit = Scene0.houseAdQuad.GetComponent<FitQuadToScreen>();
			Scene0.Set(fit, "advertLandscape", landscape);
			Scene0.houseAd.ActivateAd();
			EngineHost.RunFrames(1);
			Transform quad = Scene0.houseAdQuad.transform;
			RectTransform closeButton = UnityEngine.Object.FindObjectsOfType<RectTransform>().Single(r => r.name == "Close Button");
			// Camera size 8 on a 1080 by 1920 screen: a view of 9 by 16 units.
			Assert.Equal(new Vector3(0, 8, -19), quad.position);
			// In landscape, the quad is a 16:9 rectangle turned a quarter turn so that its up
			// points along +x. Its long side of 9 units fits the view's width, and its short side
			// is 9 × 0.5625 = 5.0625.
			if (landscape) {
				Assert.Equal(new Vector3(9 * 0.5625f, 9, 1), quad.localScale);
				Assert.Equal(1, (quad.rotation * Vector3.up).x, 5);
				// The close button moves to the bottom-right corner, 40 pixels in, and turns with
				// the quad.
				Assert.Equal(new Vector2(1, 0), closeButton.anchorMin);
				Assert.Equal(new Vector2(-40, 40), closeButton.anchoredPosition);
				Assert.Equal(1, (closeButton.rotation * Vector3.up).x, 5);
			} else {
				// In portrait, the quad fills the whole 9 by 16 view, and the button sits 40
				// pixels in from the bottom-left corner.
				Assert.Equal(new Vector3(9, 16, 1), quad.localScale);
				Assert.Equal(new Vector2(0, 0), closeButton.anchorMax);
				Assert.Equal(new Vector2(40, 40), closeButton.anchoredPosition);
			}
		}
	}
}

public class ScreenshotTests {
	[Fact]
	public void KeyAWritesTheNextFreeScreenshotAndKeyQTogglesTheMenus() {
		TestScene.Launch();
		// Screenshots is emptied and an empty Screenshot-0.png is planted, so the A key must skip
		// that taken name and write Screenshot-1.png.
		if (Directory.Exists("Screenshots")) Directory.Delete("Screenshots", true);
		Directory.CreateDirectory("Screenshots");
		File.WriteAllText("Screenshots/Screenshot-0.png", "");
		EngineHost.PressKey(KeyCode.A);
		EngineHost.RunFrames(1);
		byte[] png = File.ReadAllBytes("Screenshots/Screenshot-1.png");
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
		// The leading bytes and the eight header bytes from offset 16 must equal fixed values,
		// which an empty or truncated file would fail.
		Assert.Equal(new byte[] { 0, 0, 4, 56, 0, 0, 7, 128 }, png.Skip(16).Take(8));

		// Q hides the menu on one press and shows it again on the next.
		EngineHost.PressKey(KeyCode.Q);
		EngineHost.RunFrames(1);
		Assert.False(Scene0.menu.activeSelf);
		EngineHost.PressKey(KeyCode.Q);
		EngineHost.RunFrames(1);
		Assert.True(Scene0.menu.activeSelf);

		// With the menus back, a banner request still leaves no advert showing after a frame.
		AVAdMobManager.Instance.ShowBanner();
		EngineHost.RunFrames(1);
		Assert.False(AVAdMobManager.Instance.IsAdvertShowing());
	}
}

public class QualityTests {
	[Fact]
	public void SavedLevelAppliesAtStartAndTheButtonsSaveTheLevelReached() {
		// The saved level 2 is written before the scene loads and is applied during launch.
		TestScene.Launch(() => PlayerPrefs.SetInt("QualityLevel", 2));
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		// Each button press saves the level it reaches: two raises from 2 give 4, and one lowering
		// then gives 3.
		Scene0.quality.IncreaseQuality();
		Scene0.quality.IncreaseQuality();
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Assert.Equal(4, PlayerPrefs.GetInt("QualityLevel"));
		Scene0.quality.DecreaseQuality();
		Assert.Equal(3, PlayerPrefs.GetInt("QualityLevel"));

		// Setting level 0 directly and then restarting shows that the saved 3 is read and applied
		// again within two frames.
		QualitySettings.SetQualityLevel(0);
		Scene0.game.RestartGame();
		EngineHost.RunFrames(2);
		Assert.Equal(3, QualitySettings.GetQualityLevel());
	}
}

public class MoreGamesTests {
	[Fact]
	public void MoreGamesOpensTheStudioLink() {
		TestScene.Launch();
		// GoToMoreGames reports the opened address on stdout, which Output captures.
		string output = TestScene.Output(() => Scene0.links.GoToMoreGames());
		Assert.Contains("Opened URL: https://play.google.com/store/apps/developer?id=Example%20Studio", output);
	}
}

public class UIEffectTests {
	[Fact]
	public void SceneEffectsCountFramesFlashAndCycleLoadingDots() {
		TestScene.Launch();
		Text dots = UnityEngine.Object.FindObjectsOfType<Text>().Single(t => t.name == "Loading Dots");
		Assert.Equal(". ", dots.text);
		// A dot every 0.3 s, 18 frames: the fourth starts again.
		EngineHost.RunFrames(27);
		// With the launch frame, 28 frames have run, about 0.47 s; that passes one 0.3 s step, so
		// the text shows two dots.
		Assert.Equal(". . ", dots.text);
		// 36 more frames bring the time to about 1.07 s, past the steps at 0.6 and 0.9 s, so the
		// text has gone to three dots and back to one.
		EngineHost.RunFrames(36);
		Assert.Equal(". ", dots.text);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<Text>(), t => t.text == "FPS: 60");
		Image flash = Scene0.startButton.GetComponent<Image>();
		// The start button's alpha follows PingPong over 0.5, rising from 0 to 0.5 and falling
		// back once each second.
		Assert.Equal(Mathf.PingPong(Time.time, 0.5f), flash.color.a, 5);
	}

	[Fact]
	public void FloatyTextMovesFadesAndHides() {
		TestScene.Launch();
		GameObject label = Label(out Text text);
		var floaty = label.AddComponent<FloatyText>();
		// Floats the label from y 0 to 60, with 0.5 as the third argument; after 15 frames, a
		// quarter second, both y and alpha sit near halfway.
		floaty.StartCoroutine(floaty.FloatText(Vector3.zero, new Vector3(0, 60, 0), 0.5f, 1, 0, "+1"));
		EngineHost.RunFrames(15);
		Assert.Equal("+1", text.text);
		Assert.InRange(label.GetComponent<RectTransform>().anchoredPosition.y, 25, 35);
		Assert.InRange(text.color.a, 0.4f, 0.6f);
		// 30 more frames end the run: y rests exactly at 60 and the label is deactivated.
		EngineHost.RunFrames(30);
		Assert.Equal(60, label.GetComponent<RectTransform>().anchoredPosition.y);
		Assert.False(label.activeSelf);
	}

	[Fact]
	public void PulseTextSwingsTheFontSizeAndReturns() {
		TestScene.Launch();
		GameObject label = Label(out Text text);
		text.fontSize = 20;
		var pulse = label.AddComponent<PulseText>();
		// One frame runs before the pulse starts. Over the next 29 frames the size climbs to 30,
		// and 31 more frames bring it back to 20.
		EngineHost.RunFrames(1);
		pulse.StartCoroutine(pulse.PulseIt(1, 30, 20));
		EngineHost.RunFrames(29);
		Assert.Equal(30, text.fontSize);
		EngineHost.RunFrames(31);
		Assert.Equal(20, text.fontSize);
	}

	[Fact]
	public void SplashShowsForItsLengthOfScaledTime() {
		TestScene.Launch();
		GameObject splash = Label(out _);
		splash.SetActive(false);
		// The splash is shown as soon as the coroutine starts, before any frame runs.
		Scene0.game.StartCoroutine(Utility.ShowSplashImage(splash, 0.5f));
		Assert.True(splash.activeSelf);
		// 29 frames, about 0.48 s, keep the splash shown; two more frames pass 0.5 s and hide it.
		EngineHost.RunFrames(29);
		Assert.True(splash.activeSelf);
		EngineHost.RunFrames(2);
		Assert.False(splash.activeSelf);
	}

	/// <summary>
	/// Builds a bare UI text object with a RectTransform and returns its Text through the out
	/// parameter.
	/// </summary>
	static GameObject Label(out Text text) {
		var label = new GameObject("Label");
		label.AddComponent<RectTransform>();
		text = label.AddComponent<Text>();
		return label;
	}
}

public class AxisValueTests {
	[Fact]
	public void ZeroOutVectorTakesTheDirectionsAxisXBeforeZBeforeY() {
		var value = new Vector3(3, 2, 5);
		// A direction along z returns the value's z, 5; a direction with both x and z set returns
		// the x, 3.
		Assert.Equal(5, Utility.ZeroOutVector(value, Vector3.back));
		Assert.Equal(3, Utility.ZeroOutVector(value, new Vector3(1, 0, 1)));
		// An x of 0.005 counts as zero, so z is returned instead; a direction along y returns y,
		// 2.
		Assert.Equal(5, Utility.ZeroOutVector(new Vector3(0.005f, 2, 5), new Vector3(1, 0, 1)));
		Assert.Equal(2, Utility.ZeroOutVector(value, Vector3.up));
	}
}
