/*
 * Runs the flight scene the example builds as a whole game and drives it only as a player could,
 * by tapping and dragging images through the UIToolkit stub, pressing keys and letting time pass,
 * then checks what shows, the plane, the statics of InputMobile and GameUIManager and the prefs
 * file. Each test starts from a fresh game whose prefs folder does not exist yet. Console output
 * is captured so that calls which only log, such as level loads and opened addresses, can be
 * checked.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

// The engine, GameUIManager and InputMobile keep static state: one test at a time, each a game
// of its own on the scene that the example builds, with prefs in a folder of its own.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameUIManagerTests : IDisposable
{
	private readonly string prefsFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
	private readonly StringWriter output = new StringWriter();
	private GameUIManager ui;
	
	public GameUIManagerTests()
	{
		// A new random folder means no PlayerPrefs.txt exists yet, so every pref reads as its
		// default.
		Application.persistentDataPath = prefsFolder;
		Console.SetOut(output);
		// These statics outlive a game, and a tap in an earlier test could have left them
		// switched.
		InputMobile.flapsOn = false;
		InputMobile.landingGearUp = true;
		InputMobile.brakesAreOn = false;
		startGame();
	}
	
	public void Dispose()
	{
		// Quit ends this test's game; the folder is deleted only if something was flushed into it.
		Engine.Quit();
		if (Directory.Exists(prefsFolder))
		{
			Directory.Delete(prefsFolder, true);
		}
	}
	
	private void startGame()
	{
		// Build returns the scene's GameUIManager; the wait of one frame lets the scene's first
		// frame run before a test looks at it.
		ui = FlightScene.Build();
		FlightScene.Wait(FlightScene.frameTime);
	}
	
	/// <summary>
	/// Looked up by name on every call, because a retry after game over makes a new BeachCraft and
	/// an older reference would be stale.
	/// </summary>
	private static Rigidbody plane()
	{
		return GameObject.Find("BeachCraft").rigidbody;
	}
	
	private static GoogleAdsOBRAZO ads()
	{
		return Object.FindObjectOfType<GoogleAdsOBRAZO>();
	}
	
	private static AudioSource music()
	{
		return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>();
	}
	
	private static Vector3 jetPosition()
	{
		return GameObject.FindGameObjectWithTag("757").transform.position;
	}
	
	/// <summary>
	/// Speed goes along z and height along y.
	/// </summary>
	private static void fly(float speed, float height)
	{
		plane().velocity = new Vector3(0, 0, speed);
		plane().position = new Vector3(0, height, 0);
	}
	
	/// <summary>
	/// The 0.4 second wait is how long the tests give the pause menu before its buttons take
	/// touches.
	/// </summary>
	private static void pause()
	{
		Assert.True(UIToolkit.Tap("PauseUp.png"));
		FlightScene.Wait(0.4f);
	}
	
	[Fact]
	public void HudShowsAirspeedAndAltitudeWhileFlyingOnly()
	{
		fly(60, 101);
		FlightScene.Wait(0.1f);
		// Take(4) checks only the first four labels.
		Assert.Equal(new[] {"114", "409", "(KNOTS)", "(M)"}, Engine.labels.Take(4));
		pause();
		// Once paused, no label is drawn.
		Assert.Empty(Engine.labels);
	}
	
	[Fact]
	public void ThrottleStartsAtStartSpeedFracAndFollowsItsSlider()
	{
		// The game sets the throttle to 0.35 at start, before any drag.
		Assert.Equal(0.35f, InputMobile.throttle);
		Assert.True(UIToolkit.Drag("Throttle.png", 0.8f));
		Assert.Equal(0.8f, InputMobile.throttle);
	}
	
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void PauseByButtonOrBackHoldsTheGameAndShowsTheMenu(bool back)
	{
		fly(60, 101);
		if (back)
		{
			Engine.keys.Add(KeyCode.Escape);
			FlightScene.Wait(FlightScene.frameTime);
		}
		else
		{
			UIToolkit.Tap("PauseUp.png");
		}
		// Right after the pause, no entry yet ends with a star.
		Assert.DoesNotContain(FlightScene.Showing(), image => image.EndsWith("*"));
		Vector3 jet = jetPosition();
		// The jet's position is taken right after the pause, so the later check shows it did not
		// move while the game was on hold.
		FlightScene.Wait(0.4f);
		Assert.Equal(new[] {"defaultAd.png*", "pauseTitle.png", "continueUp.png*", "menuUp.png*", "retryUp.png*",
			"sliderTitle.fw.png", "sliderTop.fw.png*", "removeAdsUp.png*", "gameTitle.png", "touchOnUp.png*",
			"musicOnUp.png*", "soundOnUp.png*"}, FlightScene.Showing());
		Assert.True(ads().bannerShown);
		Assert.True(GameUIManager.IsGameOnHold());
		Vector3 held = plane().position;
		FlightScene.Wait(1);
		// PauseAirplane made the rigidbody kinematic, so a full second of waiting leaves the
		// position unchanged.
		Assert.Equal(held, plane().position);
		Assert.Equal(jet, jetPosition());
	}
	
	[Fact]
	public void HouseAdStaysHiddenWithPrefHideDefaultAd()
	{
		PlayerPrefs.SetBool("HideDefaultAd", true);
		pause();
		Assert.DoesNotContain("defaultAd.png*", FlightScene.Showing());
	}
	
	[Fact]
	public void PopUpShowsAtStartThenEvery180SecondsOfPause()
	{
		// One pop-up was shown as the game started, and the next is due at 180.
		Assert.Equal(1, ads().popUpsShown);
		Assert.Equal(180, PlayerPrefs.GetFloat("PopUpShowAt"));
		// Flying for 200 seconds without a pause shows no further pop-up.
		FlightScene.Wait(200);
		Assert.Equal(1, ads().popUpsShown);
		pause();
		Assert.Equal(2, ads().popUpsShown);
		// The next time is set from the moment of the pause; the range of one second allows for
		// the frame step.
		Assert.InRange(PlayerPrefs.GetFloat("PopUpShowAt"), Time.time + 179, Time.time + 180);
		// Still paused: nothing at 179 seconds, and the third pop-up once the full 180 have
		// passed.
		FlightScene.Wait(179);
		Assert.Equal(2, ads().popUpsShown);
		FlightScene.Wait(1);
		Assert.Equal(3, ads().popUpsShown);
		Engine.Quit();
		startGame();
		// The new game's ads component starts counting at zero, and the saved PopUpShowAt, which
		// lies ahead, brings it no pop-up at start.
		Assert.Equal(0, ads().popUpsShown);
	}
	
	[Fact]
	public void ContinueGivesBackTheControlsAndTheVelocity()
	{
		fly(60, 101);
		// After Continue the sprite count equals the count before the pause, so the menu's sprites
		// are gone again.
		int sprites = UIToolkit.sprites.Count;
		pause();
		Assert.True(UIToolkit.Tap("continueUp.png"));
		Assert.False(ads().bannerShown);
		FlightScene.Wait(0.4f);
		Assert.False(GameUIManager.IsGameOnHold());
		Assert.Equal(new[] {"PauseUp.png*", "ViewUp.fw.png*", "viewResetUp.fw.png*", "Throttle.png*", "Flaps2Up.png*",
			"GearDownUp.png*", "FlapsDownUp.png*"}, FlightScene.Showing());
		// PauseAirplane gives back the held velocity (0, 0, 60).
		Assert.Equal(new Vector3(0, 0, 60), plane().velocity);
		Assert.Equal(sprites, UIToolkit.sprites.Count);
		float z = plane().position.z;
		FlightScene.Wait(1);
		// At 60 along z the plane covers about 60 in one second; 59 to 61 allows for the frame
		// step.
		Assert.InRange(plane().position.z - z, 59, 61);
	}
	
	[Fact]
	public void RetryFromPauseResetsPlaneJetsAndControls()
	{
		UIToolkit.Tap("FlapsDownUp.png");
		UIToolkit.Tap("GearDownUp.png");
		UIToolkit.Tap("Flaps2Up.png");
		fly(60, 101);
		// (0, 1, 0, 0) is half a turn about y, so the identity afterwards shows that the rotation
		// was reset.
		plane().transform.rotation = new Quaternion(0, 1, 0, 0);
		pause();
		Assert.True(UIToolkit.Tap("retryUp.png"));
		// The controls and the jet are reset as soon as Retry is tapped, before the wait; the
		// plane's position, rotation and velocity are checked only after it.
		Assert.Equal(0, InputMobile.throttle);
		Assert.False(InputMobile.flapsOn);
		Assert.True(InputMobile.landingGearUp);
		Assert.False(InputMobile.brakesAreOn);
		Assert.Equal(new Vector3(200, 30, -500), jetPosition());
		FlightScene.Wait(0.4f);
		Assert.False(GameUIManager.IsGameOnHold());
		Assert.Equal(new Vector3(0, 1, 0), plane().position);
		Assert.Equal(Quaternion.identity, plane().transform.rotation);
		Assert.Equal(Vector3.zero, plane().velocity);
		Assert.Equal(0, InputMobile.throttle);
	}
	
	[Theory]
	[InlineData("pause", "tap")]
	[InlineData("pause", "back")]
	[InlineData("crash", "tap")]
	[InlineData("crash", "back")]
	public void MenuSavesLoadLevelAndAsksForLoadScene(string from, string how)
	{
		if (from == "pause")
		{
			pause();
		}
		else
		{
			GameUIManager.planeHasCrashed = true;
			// 3.2 seconds covers the 3 seconds before game over takes touches, as
			// CrashHoldsTheGameThenShowsGameOver waits them.
			FlightScene.Wait(3.2f);
		}
		if (how == "tap")
		{
			Assert.True(UIToolkit.Tap("menuUp.png"));
		}
		else
		{
			Engine.keys.Add(KeyCode.Escape);
			FlightScene.Wait(FlightScene.frameTime);
		}
		Assert.Contains("LoadLevelAsync: LoadScene", output.ToString());
		// The pref file holds one key and value per line, split by a tab, so this line shows that
		// LoadLevel 1 was flushed to disk.
		Assert.Contains("LoadLevel\t1", File.ReadAllText(Path.Combine(prefsFolder, "PlayerPrefs.txt")));
	}
	
	[Fact]
	public void SettingsAreSavedAndReadBackAtTheNextStart()
	{
		pause();
		Assert.True(UIToolkit.Tap("touchOnUp.png"));
		Assert.False(GameUIManager.touchControls);
		Assert.True(UIToolkit.Drag("sliderTop.fw.png", 0.3f));
		Assert.Equal(0.3f, InputMobile.tiltSensitivity);
		Assert.True(UIToolkit.Tap("musicOnUp.png"));
		// Music and Sound are true when off: muting the music leaves the GameUIManager's own
		// AudioSource playing until Sound is switched off too.
		Assert.True(music().mute);
		Assert.False(ui.audio.mute);
		Assert.True(UIToolkit.Tap("soundOnUp.png"));
		Assert.True(ui.audio.mute);
		Assert.True(PlayerPrefs.GetBool("Music") && PlayerPrefs.GetBool("Sound"));
		Engine.Quit();
		// Set back to the default before the restart, so 0.3 afterwards can only come from the
		// saved prefs.
		InputMobile.tiltSensitivity = 0.7f;
		startGame();
		Assert.Equal(0.3f, InputMobile.tiltSensitivity);
		Assert.False(GameUIManager.touchControls);
		Assert.True(music().mute);
		pause();
		// The settings buttons start in the state that matches the saved prefs.
		Assert.Contains("tiltOnUp.png*", FlightScene.Showing());
		Assert.Contains("musicOffUp.png*", FlightScene.Showing());
		Assert.Contains("soundOffUp.png*", FlightScene.Showing());
		Assert.True(UIToolkit.Tap("musicOffUp.png"));
		Assert.False(music().mute);
	}
	
	[Fact]
	public void FlightButtonsSwitchGearFlapsAndBrakesAndFollowThem()
	{
		// The image names do not match what the buttons switch: Flaps2Up switches the gear,
		// FlapsDownUp the flaps and GearDownUp the brakes.
		Assert.True(UIToolkit.Tap("Flaps2Up.png"));
		Assert.False(InputMobile.landingGearUp);
		Assert.True(UIToolkit.Tap("FlapsDownUp.png"));
		Assert.True(InputMobile.flapsOn && ui.flapsOnStatus);
		Assert.True(UIToolkit.Tap("GearDownUp.png"));
		Assert.True(InputMobile.brakesAreOn);
		ui.landingGearBroken = true;
		pause();
		UIToolkit.Tap("continueUp.png");
		FlightScene.Wait(0.4f);
		// Skip(4) passes over the pause, view, view reset and throttle images; the state buttons
		// now show their second images, and the broken gear has its own image.
		Assert.Equal(new[] {"Flaps1Up.png*", "GearBroken.png*", "FlapsUpUp.png*"}, FlightScene.Showing().Skip(4));
		Assert.True(UIToolkit.Tap("GearBroken.png"));
		// Brakes were on before the tap and are still on after it, though the tap succeeded.
		Assert.True(InputMobile.brakesAreOn);
	}
	
	[Fact]
	public void ViewButtonsResetTheViewsAndCycleTheCameras()
	{
		Camera[] cameras = {GameObject.Find("Cockpit").GetComponent<Camera>(), GameObject.Find("Orbit").GetComponent<Camera>(),
			GameObject.Find("Tower").GetComponent<Camera>()};
		// The cockpit camera starts on; each tap on the view button turns on the next camera,
		// orbit, tower and then cockpit again, and also puts the tower camera's rotation back.
		foreach (int on in new[] {1, 2, 0})
		{
			cameras[2].transform.rotation = new Quaternion(0, 1, 0, 0);
			Assert.True(UIToolkit.Tap("ViewUp.fw.png"));
			Assert.Equal(Quaternion.identity, cameras[2].transform.rotation);
			Assert.Equal(new[] {on == 0, on == 1, on == 2}, cameras.Select(camera => camera.enabled));
		}
		cameras[0].transform.rotation = new Quaternion(0, 1, 0, 0);
		Assert.True(UIToolkit.Tap("viewResetUp.fw.png"));
		Assert.Equal(Quaternion.identity, cameras[0].transform.rotation);
		Assert.True(cameras[0].enabled);
	}
	
	[Fact]
	public void CrashHoldsTheGameThenShowsGameOver()
	{
		GameUIManager.planeHasCrashed = true;
		FlightScene.Wait(0.1f);
		Assert.Equal(new[] {"defaultAd.png*"}, FlightScene.Showing());
		Assert.True(ads().bannerShown);
		Assert.True(GameUIManager.IsGameOnHold());
		FlightScene.Wait(3);
		Assert.Equal(new[] {"defaultAd.png*", "gameOverTitle.png", "continueDead.png", "menuUp.png*", "retryUp.png*",
			"removeAdsUp.png*", "gameTitle.png"}, FlightScene.Showing());
		// continueDead.png shows without a star, and Tap cannot reach it.
		Assert.False(UIToolkit.Tap("continueDead.png"));
	}
	
	[Fact]
	public void SafeStopHoldsTheGameAndEndsItWithNothingMoreShown()
	{
		GameUIManager.planeHasStoppedSafely = true;
		FlightScene.Wait(3.2f);
		Assert.Equal(new[] {"defaultAd.png*"}, FlightScene.Showing());
		Assert.True(ads().bannerShown);
		Assert.True(GameUIManager.IsGameOnHold());
	}
	
	[Fact]
	public void RetryAfterGameOverMakesANewBeachCraftAtTheSpawn()
	{
		Rigidbody crashed = plane();
		FlightScene.Wait(1);
		UIToolkit.Tap("FlapsDownUp.png");
		UIToolkit.Tap("GearDownUp.png");
		fly(60, 101);
		GameUIManager.planeHasCrashed = true;
		FlightScene.Wait(3.2f);
		Assert.True(UIToolkit.Tap("retryUp.png"));
		FlightScene.Wait(0.4f);
		Assert.NotSame(crashed, plane());
		// Only one PauseAirplane is left, so the crashed plane is gone.
		Assert.Single(Object.FindObjectsOfType<PauseAirplane>());
		Assert.Equal(new Vector3(0, 1, 0), plane().position);
		// The jet starts again at -500 on z and has moved a little during the 0.4 second wait.
		Assert.InRange(jetPosition().z, -500, -490);
		Assert.False(ui.flapsOnStatus || InputMobile.flapsOn || InputMobile.brakesAreOn || GameUIManager.IsGameOnHold());
		Assert.Contains("PauseUp.png*", FlightScene.Showing());
		fly(30, 51);
		FlightScene.Wait(0.1f);
		// The HUD reads speed and height from the new plane.
		Assert.Equal(new[] {"57", "234"}, Engine.labels.Take(2));
	}
	
	[Fact]
	public void MoreAppsAndTheHouseAdOpenTheStudiosAddress()
	{
		pause();
		Assert.True(UIToolkit.Tap("removeAdsUp.png"));
		Assert.True(UIToolkit.Tap("defaultAd.png"));
		// Splitting on the OpenURL text and subtracting one counts its occurrences: one for More
		// apps and one for the house ad.
		Assert.Equal(2, output.ToString().Split("OpenURL: http://games-studio.example/").Length - 1);
	}
	
	[Fact]
	public void ButtonThatTakesNoTouchDoesNothing()
	{
		// Before a pause, Continue is not among the sprites, so the tap finds no button and the
		// game goes on.
		Assert.False(UIToolkit.Tap("continueUp.png"));
		Assert.False(GameUIManager.IsGameOnHold());
	}
}
