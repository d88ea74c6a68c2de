/*
 * Each command word in play either acts on the UI through UIToolkit, queues a key for the next
 * frame, advances time through FlightScene.Wait, or sets the plane and static game flags directly.
 * Only "wait" runs frames, so every other command's effect shows after the next wait. printScreen
 * reports the HUD labels, sprites, ads, enabled camera and InputMobile's controls.
 */
using System;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

// The start: builds the flight scene, runs its first frame, then plays the commands read from
// standard input, one a line, until the input ends or the level is left; then the game closes.
public static class Program
{
	public static void Main()
	{
		FlightScene.Build();
		string level = Application.loadedLevelName;
		// This first frame runs every behaviour's Start and a first OnGUI, so "screen" shows
		// labels even before any wait.
		Engine.Frame(FlightScene.frameTime);
		string line;
		// The level name is checked before a line is read, so once a loaded level changes it
		// (LoadLevelAsync sets it), no further command is taken.
		while (Application.loadedLevelName == level && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0)
			{
				play(words);
			}
		}
		Engine.Quit();
	}
	
	private static float number(string word)
	{
		// With the invariant culture, "1.5" parses the same under any locale setting.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
	
	private static void play(string[] words)
	{
		switch (words[0])
		{
		case "tap":
			if (!UIToolkit.Tap(words[1]))
			{
				Console.WriteLine("no button showing " + words[1] + " takes touches");
			}
			break;
		case "slide":
			if (!UIToolkit.Drag(words[1], number(words[2])))
			{
				Console.WriteLine("no slider showing " + words[1] + " takes touches");
			}
			break;
		case "back":
			// Frame clears the keys at its end, so Escape is seen by Input.GetKeyDown only during
			// the next frame a "wait" runs.
			Engine.keys.Add(KeyCode.Escape);
			break;
		case "wait":
			FlightScene.Wait(number(words[1]));
			break;
		case "fly":
			Rigidbody plane = GameObject.Find("BeachCraft").rigidbody;
			// "fly 50 100" sets a velocity of 50 along the plane's forward, which is (0, 0, 50)
			// under an identity rotation, and sets its height to 100 while keeping x and z.
			plane.velocity = plane.transform.forward * number(words[1]);
			plane.position = new Vector3(plane.position.x, number(words[2]), plane.position.z);
			break;
		case "crash":
			// Only the flag is set; no frame runs here.
			GameUIManager.planeHasCrashed = true;
			break;
		case "stop":
			GameUIManager.planeHasStoppedSafely = true;
			break;
		case "screen":
			printScreen();
			break;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			break;
		}
	}
	
	private static void printScreen()
	{
		Console.WriteLine("HUD: " + string.Join(" ", Engine.labels));
		Console.WriteLine("sprites (* takes touches): " + string.Join(" ", FlightScene.Showing()));
		GoogleAdsOBRAZO ads = Object.FindObjectOfType<GoogleAdsOBRAZO>();
		Console.WriteLine("banner " + (ads.bannerShown ? "shown" : "hidden") + ", pop-ups " + ads.popUpsShown);
		string camera = "";
		foreach (Camera view in Object.FindObjectsOfType<Camera>())
		{
			// The names of enabled cameras are concatenated: with one on this is, for example,
			// "Cockpit", and with none it stays empty.
			camera += view.enabled ? view.gameObject.name : "";
		}
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
			"throttle {0:0.##}, flaps {1}, gear {2}, brakes {3}, camera {4}, tilt sensitivity {5:0.##}, touch controls {6}",
			InputMobile.throttle, InputMobile.flapsOn ? "on" : "off", InputMobile.landingGearUp ? "up" : "down",
			InputMobile.brakesAreOn ? "on" : "off", camera, InputMobile.tiltSensitivity, GameUIManager.touchControls));
	}
}
