/*
 * Builds the flight scene in code and lets a driver read it and run it. Build makes a spawn point
 * and an aircraft template that is taken out of the scene and cloned at the spawn. It adds ads, a
 * main camera with sound settings, three views of which only the cockpit starts on, and a moving
 * jet. It returns the UI manager, wired to the clone, the spawn and the template. Showing lists
 * the visible sprites, and Wait advances time in whole frames.
 */
using System.Linq;
using UnityEngine;

// Unity's part: the flight scene as the scene file would hold it, and the frames that run it.
public static class FlightScene
{
	public const float frameTime = 1f / 30;
	
	public static GameUIManager Build()
	{
		GameObject spawn = new GameObject("Spawn");
		spawn.transform.position = new Vector3(0, 1, 0);
		
		GameObject aircraftPrefab = new GameObject("BeachCraft");
		aircraftPrefab.AddComponent<Rigidbody>();
		aircraftPrefab.AddComponent<PauseAirplane>();
		// Out of the scene, the template is skipped by FindObjectsOfType and gets no Start or
		// Update, so only the clone flies.
		Engine.scene.Remove(aircraftPrefab);
		GameObject beachCraft = (GameObject)Object.Instantiate(aircraftPrefab, spawn.transform.position, spawn.transform.rotation);
		// The copy is named "BeachCraft(Clone)", so it is renamed for
		// GameObject.Find("BeachCraft") in Program.
		beachCraft.name = "BeachCraft";
		
		new GameObject("GoogleAds").AddComponent<GoogleAdsOBRAZO>();
		
		GameObject mainCamera = new GameObject("Main Camera");
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<AudioSource>();
		mainCamera.AddComponent<SoundSettingsOBRAZO>();
		
		addCamera<CockpitCamOBRAZO>("Cockpit").enabled = true;
		addCamera<OrbitCamOBRAZO>("Orbit").enabled = false;
		addCamera<TowerCamOBRAZO>("Tower").enabled = false;
		
		GameObject jet = new GameObject("757");
		jet.tag = "757";
		jet.transform.position = new Vector3(200, 30, -500);
		jet.AddComponent<JetAutoMove>();
		
		GameObject ui = new GameObject("GameUI");
		GameUIManager manager = ui.AddComponent<GameUIManager>();
		manager.gameToolkit = ui.AddComponent<UIToolkit>();
		manager.fontToolkit = ui.AddComponent<UIToolkit>();
		ui.AddComponent<AudioSource>();
		manager.airplane = beachCraft.rigidbody;
		manager.spawn = spawn;
		manager.aircraftPrefab = aircraftPrefab;
		return manager;
	}
	
	/// <summary>
	/// The view script goes on first and the Camera is returned, so the caller sets which view
	/// starts enabled. InputMobile.CameraSwitch later finds the Camera through that script.
	/// </summary>
	private static Camera addCamera<T>(string name) where T : Component, new()
	{
		GameObject view = new GameObject(name);
		view.AddComponent<T>();
		return view.AddComponent<Camera>();
	}
	
	// The images of the sprites that show, those that take touches marked with *.
	public static string[] Showing()
	{
		return UIToolkit.sprites.Where(s => s.alpha > 0).Select(s => s.image + (s.disabled ? "" : "*")).ToArray();
	}
	
	// Runs the game that long, 30 frames a second.
	public static void Wait(float seconds)
	{
		// The frame count is rounded from seconds times 30: Wait(0.5) runs 15 frames, Wait(1) runs
		// 30, and Wait(0.01) rounds 0.3 down to none.
		for (int frame = 0; frame < System.Math.Round(seconds / frameTime); frame++)
		{
			Engine.Frame(frameTime);
		}
	}
}
