/*
 * Runs the in-flight HUD and menus for a landing scene. Start builds UIToolkit buttons and
 * sliders, OnGUI draws the airspeed and altitude readouts, and the class switches between flight
 * controls, a pause menu and a lose screen by fading groups of controls in and out. Update turns
 * the static planeHasCrashed and planeHasStoppedSafely flags, which this class only clears, into a
 * one-time end-of-round sequence that shows the lose screen three seconds later. Touch handlers
 * forward control changes to InputMobile, store settings through PreviewLabs PlayerPrefs, and
 * reset or respawn the aircraft on retry.
 */
using UnityEngine;
using System.Collections;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// Handlers call audio.Play(), the legacy shortcut to an AudioSource on this GameObject, and
/// several methods look up the ad component with FindObjectOfType, so both are expected to exist
/// when these methods run.
/// </summary>
public class GameUIManager:MonoBehaviour
{
	/// <summary>
	/// Sprite toolkit that every button and state button here is created from; the sliders are
	/// created without naming a toolkit.
	/// </summary>
	public UIToolkit gameToolkit;
	public UIToolkit fontToolkit;
	
	private UITextInstance _state;
	private UITextInstance _touched;
	private int _count;
	
	/// <summary>
	/// Public statics, so any script can read them and they keep their values across scene loads;
	/// Start clears the round flags for that reason.
	/// </summary>
	public static bool pausedMode = false;
	public static float unPausedTime = 0;
	public static bool planeHasCrashed = false;
	public static bool planeHasStoppedSafely = false;
	public static bool touchControls = true;
	
	/// <summary>
	/// Sprite scale factors computed in Start from the screen width; scaleVector is applied to
	/// every control, sometimes multiplied by a further factor.
	/// </summary>
	private static Vector3 scaleVector = new Vector3(1,1,1);
	private static Vector3 txtScaleVector = new Vector3(1,1,1);
	
	/// <summary>
	/// End-of-round state: doOnceOnGameOver lets triggerGameEnd run once per round,
	/// checkGameOverTime holds when the end screen is due, and gameOver marks that it has been
	/// handled.
	/// </summary>
	private static bool gameOver = false;
	private static bool gameWasWon = false;
	private static bool gameWasLost = false;
	private static bool doOnceOnGameOver = true;
	private static float checkGameOverTime = 0;
	
	public AudioClip gameOverSoundLoose;
	
	public GameObject GameUIParent;
	
	private UIButton defaultAd;
	private UIButton pauseButton;
	private UIButton viewButton;
	private UIButton viewReset;
	private UIButton altitudeBack;
	private UIButton airspeedBack;
	private UIStateButton flapsButton;
	private UIStateButton flapsButton2;
	private UIStateButton gearButton;
	private UISlider throttleSlider;
	
	private UIButton pauseTitle;
	private UIButton continueButton;
	private UIButton menuButton;
	private UIButton retryButton;

	private UIButton sliderTitle;
	private UIStateButton controlsButton;
	private UIStateButton musicButton;
	private UIStateButton soundButton;
	
	private UIButton looseTitle;
	private UIButton winTitle;
	private UIButton nextButton;
	private UIButton nextDeadButton;
	private UIButton menuButtonGO;
	private UIButton retryButtonGO;
	
	private UIButton adsButton;
	private UIButton gameTitle;
	
	public bool landingGearUpStatus = true;
	/// <summary>
	/// When true, rebuilding the state buttons gives the gear button one fixed broken image in both
	/// states and no touch handler.
	/// </summary>
	public bool landingGearBroken=false;
	[HideInInspector] public bool airBrakeOnStatus = false;
	/// <summary>
	/// Mirrors the value returned by InputMobile.FlapsSwitch; it orders the flap images on rebuild
	/// and tells the retry paths whether flaps must be switched back off.
	/// </summary>
	[HideInInspector] public bool flapsOnStatus = false;
	private float airSpeed;
	private float altitude;
	
	/// <summary>
	/// Earliest Time.time at which Escape is accepted again; each accepted press pushes it 0.5
	/// seconds ahead so one press is not acted on twice.
	/// </summary>
	private float timeBetweenBackButton = 0;
	
	public float throttleLevel;
	/// <summary>
	/// Throttle fraction the slider and InputMobile start at; retry sets the throttle to 0 instead.
	/// </summary>
	public float startSpeedFrac = 0.35f;
	public Rigidbody airplane;
	
	/// <summary>
	/// Time.time after which the next popup may be shown while paused, kept in step with the
	/// PopUpShowAt preference.
	/// </summary>
	private float popUpShowAtTime;
	
	public GameObject aircraftPrefab;
	public GameObject spawn;
	
	private GUIStyle infoStyle;
	private GUIStyle infoBlackStyle;
	private GUIStyle unitStyle;
	private GUIStyle unitBlackStyle;
	public Font airspeedFont;
	public Font altitutdeFont;
	
	private UISlider sensSlider;
	/// <summary>
	/// Fallback tilt sensitivity; Start replaces it with the stored TiltSensitivity value when one
	/// exists.
	/// </summary>
	private float sliderSensitivity = 0.7f;
	
	private float screenRatio;
	private bool doOnceOnStartGUI = true;
	
	void OnGUI()
	{
		// GUI.skin can only be read inside OnGUI, so the styles are built here on the first call
		// instead of in Start.
		if (doOnceOnStartGUI)
		{
			doOnceOnStartGUI = false;
			//airspeed and altitude
			infoStyle					= new GUIStyle(GUI.skin.label);
			infoStyle.alignment			= TextAnchor.MiddleCenter;
			// Font sizes scale with screen width: at 1920 pixels wide the numbers get 1920/30 = 64
			// and the unit labels 1920/80 = 24.
			infoStyle.fontSize			= (int)(Screen.width / 30f);
			infoStyle.font				= airspeedFont;
			unitStyle					= new GUIStyle(GUI.skin.label);
			unitStyle.alignment			= TextAnchor.MiddleCenter;
			unitStyle.fontSize			= (int)(Screen.width / 80f);
			unitStyle.font				= altitutdeFont;
			infoBlackStyle				= new GUIStyle(GUI.skin.label);
			infoBlackStyle.alignment	= TextAnchor.MiddleCenter;
			infoBlackStyle.fontSize		= (int)(Screen.width / 30f);
			infoBlackStyle.normal.textColor = Color.black;
			infoBlackStyle.font				= altitutdeFont;
			unitBlackStyle				= new GUIStyle(GUI.skin.label);
			unitBlackStyle.alignment	= TextAnchor.MiddleCenter;
			unitBlackStyle.fontSize		= (int)(Screen.width / 80f);
			unitBlackStyle.normal.textColor = Color.black;
			unitBlackStyle.font				= altitutdeFont;
		}
		
		// Each value is drawn twice, first in black slightly right of and below the final spot,
		// then in the coloured style on top, giving a drop shadow.
		if (!pausedMode)
		{
			// At 1920x1080 this shadow rect starts at x = 463.7, y = 32.4 and is 288 by 76.8;
			// heights come from the width so they follow the width-based font size. "n0" prints
			// the whole number with group separators.
			GUI.Label(new Rect(Screen.width*0.2415f, Screen.height*0.03f, Screen.width*0.15f, Screen.width*0.04f), airSpeed.ToString("n0"), infoBlackStyle);
			GUI.Label(new Rect(Screen.width*0.5515f, Screen.height*0.03f, Screen.width*0.15f, Screen.width*0.04f), altitude.ToString("n0"), infoBlackStyle);
			GUI.Label(new Rect(Screen.width*0.3445f, Screen.height*0.0295f, Screen.width*0.06f, Screen.width*0.04f), "(KNOTS)", unitBlackStyle);
			GUI.Label(new Rect(Screen.width*0.6515f, Screen.height*0.0295f, Screen.width*0.06f, Screen.width*0.04f), "(M)", unitBlackStyle);
			
			GUI.Label(new Rect(Screen.width*0.24f, Screen.height*0.028f, Screen.width*0.15f, Screen.width*0.04f), airSpeed.ToString("n0"), infoStyle);
			GUI.Label(new Rect(Screen.width*0.55f, Screen.height*0.028f, Screen.width*0.15f, Screen.width*0.04f), altitude.ToString("n0"), infoStyle);
			GUI.Label(new Rect(Screen.width*0.343f, Screen.height*0.028f, Screen.width*0.06f, Screen.width*0.04f), "(KNOTS)", unitStyle);
			GUI.Label(new Rect(Screen.width*0.65f, Screen.height*0.028f, Screen.width*0.06f, Screen.width*0.04f), "(M)", unitStyle);
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		// Width over height, e.g. 1920x1080 gives 1.778; the layout branches below pick positions
		// from it.
		screenRatio = (float)Screen.width / (float)Screen.height;
		
		// These statics survive a scene reload, so each round begins by clearing them.
		throttleLevel = startSpeedFrac;
		doOnceOnGameOver = true;
		gameOver = false;
		pausedMode = false;
		gameWasWon = false;
		gameWasLost = false;
		planeHasCrashed = false;
		planeHasStoppedSafely = false;
		
		FindObjectOfType<GoogleAdsOBRAZO>().HideAd();
		
		
		scaleVector = new Vector3(1,1,1);
		txtScaleVector = new Vector3(1,1,1);
		
		// Example: a 1024-wide screen gives text and control scale 0.8; 1920 gives control scale
		// 1.5; 2560 switches to the 2560 base and gives 1.0.
		if (Screen.width < 1280)
		{
			txtScaleVector = new Vector3((float)Screen.width / 1280,(float)Screen.width / 1280,1);
		}
		if (Screen.width < 2048)
		{
			scaleVector = new Vector3((float)Screen.width / 1280, (float)Screen.width / 1280, 1);
		}
		if (Screen.width >= 2048)
		{
			scaleVector = new Vector3((float)Screen.width / 2560, (float)Screen.width / 2560, 1);
		}
		
	
		// Full-screen default ad image; it starts invisible and disabled and is only enabled while
		// the pause menu or end of round shows it.
		defaultAd = UIButton.create(gameToolkit,  "defaultAd.png", "defaultAd.png",0,0);
		defaultAd.scale = scaleVector*1.256f;
		// A fade from 0 to 0 over 0.001 seconds, which just leaves the image fully transparent.
		defaultAd.alphaFromTo(0.001f, 0, 0, Easing.Linear.easeOut).chain();
		defaultAd.onTouchUpInside += onRemoveAdsTouched;
		defaultAd.disabled = true;
		
		pauseButton = UIButton.create(gameToolkit, "PauseUp.png", "PauseDown.fw.png",0,0);
		pauseButton.scale = scaleVector;
		pauseButton.highlightedTouchOffsets = new UIEdgeOffsets(10); //left,right,top,bottom
		pauseButton.onTouchUpInside += onPauseButtonTouched;
		
		viewButton = UIButton.create(gameToolkit, "ViewUp.fw.png", "ViewDown.fw.png",0,0);
		viewButton.scale = scaleVector;
		viewButton.highlightedTouchOffsets = new UIEdgeOffsets(10); //left,right,top,bottom
		viewButton.onTouchUpInside += onViewButtonTouched;
		
		viewReset = UIButton.create(gameToolkit, "viewResetUp.fw.png", "viewResetDown.fw.png",0,0);
		viewReset.scale = scaleVector;
		viewReset.highlightedTouchOffsets = new UIEdgeOffsets(10); //left,right,top,bottom
		viewReset.onTouchUpInside += onViewResetButtonTouched;
		
		// Vertical throttle slider; its change event pushes each new value to InputMobile, and
		// Update pushes the current value again every unpaused frame.
		throttleSlider = UISlider.create("Throttle.png", "ThrottleBase.png", 0, 0, UISliderLayout.Vertical,2);
		throttleSlider.highlightedTouchOffsets = new UIEdgeOffsets(30, 20, 30, 20); //left,right,top,bottom
		throttleSlider.onChange += delegate(UISlider sender, float val)
		{
			InputMobile.UpdateThrottle(val);
		};
		
		
		throttleSlider.scale = scaleVector;
		throttleSlider.value = startSpeedFrac;
		// Pushed directly so the input layer starts at the same throttle as the slider.
		InputMobile.UpdateThrottle(startSpeedFrac);
		
		
		pauseTitle = UIButton.create(gameToolkit, "pauseTitle.png", "pauseTitle.png",0,0);
		pauseTitle.scale = scaleVector;
		pauseTitle.disabled = true;
		pauseTitle.alphaTo(0, 0, Easing.Linear.easeOut);
		
		continueButton = UIButton.create(gameToolkit, "continueUp.png", "continueUp.png",0,0);
		continueButton.scale = scaleVector;
		continueButton.highlightedTouchOffsets = new UIEdgeOffsets(30); //left,right,top,bottom
		continueButton.onTouchUpInside += onContinueButtonTouched;
		continueButton.alphaTo(0, 0, Easing.Linear.easeOut);
		continueButton.disabled = true;
		
		menuButton = UIButton.create(gameToolkit, "menuUp.png", "menuUp.png",0,0);
		menuButton.scale = scaleVector;
		menuButton.highlightedTouchOffsets = new UIEdgeOffsets(30); //left,right,top,bottom
		menuButton.onTouchUpInside += onMenuButtonTouched;
		menuButton.alphaTo(0, 0, Easing.Linear.easeOut);
		menuButton.disabled = true;
		
		retryButton = UIButton.create(gameToolkit, "retryUp.png", "retryUp.png",0,0);
		retryButton.scale = scaleVector;
		retryButton.highlightedTouchOffsets = new UIEdgeOffsets(30); //left,right,top,bottom
		retryButton.onTouchUpInside += onRetryButtonTouched;
		retryButton.alphaTo(0, 0, Easing.Linear.easeOut);
		retryButton.disabled = true;
		
		sliderTitle = UIButton.create(gameToolkit, "sliderTitle.fw.png", "sliderTitle.fw.png",0,0);
		sliderTitle.scale = scaleVector * 0.625f;
		sliderTitle.alphaTo(0, 0, Easing.Linear.easeOut);
		sliderTitle.disabled = true;
		
		// Reads the stored sensitivity with 0.7 as the default; OnDisable writes
		// InputMobile.tiltSensitivity back under the same key.
		sliderSensitivity = PlayerPrefs.GetFloat("TiltSensitivity", 0.7f);
		sensSlider = UISlider.create("sliderTop.fw.png", "sliderBg.fw.png", 0, 0, UISliderLayout.Horizontal, 2);
		// Very wide touch margins of 200 on each side make the thin sensitivity slider easy to
		// grab.
		sensSlider.highlightedTouchOffsets = new UIEdgeOffsets(200, 200, 200, 200); //left,right,top,bottom
		sensSlider.onChange += delegate(UISlider sender, float val)
		{
			InputMobile.UpdateSensitivity(val);
		};
		
		sensSlider.scale = scaleVector * 0.625f;
		sensSlider.value = sliderSensitivity;
		InputMobile.UpdateSensitivity(sliderSensitivity);
		sensSlider.alphaTo(0, 0, Easing.Linear.easeOut);
		sensSlider.disabled = true;
		
		// Writing the value back stores the key, so later reads of "Controls" that pass no default
		// see the same value.
		touchControls = PlayerPrefs.GetBool("Controls", true);
		PlayerPrefs.SetBool("Controls", touchControls);
		
		// Creates the state buttons so the positioning below can reach them; fadeInGameTrigger at
		// the end of Start destroys and rebuilds them.
		setupStateButtons();
		
		looseTitle = UIButton.create(gameToolkit, "gameOverTitle.png", "gameOverTitle.png",0,0);
		looseTitle.scale = scaleVector;
		looseTitle.alphaTo(0, 0, Easing.Linear.easeOut);
		looseTitle.disabled = true;
		
		nextDeadButton = UIButton.create(gameToolkit, "continueDead.png", "continueDead.png",0,0);
		nextDeadButton.scale = scaleVector;
		nextDeadButton.highlightedTouchOffsets = new UIEdgeOffsets(30); //left,right,top,bottom
		nextDeadButton.alphaTo(0, 0, Easing.Linear.easeOut);
		nextDeadButton.disabled = true;
	
		menuButtonGO = UIButton.create(gameToolkit, "menuUp.png", "menuUp.png",0,0);
		menuButtonGO.scale = scaleVector;
		menuButtonGO.highlightedTouchOffsets = new UIEdgeOffsets(30); //left,right,top,bottom
		menuButtonGO.onTouchUpInside += onMenuButtonTouched;
		menuButtonGO.alphaTo(0, 0, Easing.Linear.easeOut);
		menuButtonGO.disabled = true;
		
		retryButtonGO = UIButton.create(gameToolkit, "retryUp.png", "retryUp.png",0,0);
		retryButtonGO.scale = scaleVector;
		retryButtonGO.highlightedTouchOffsets = new UIEdgeOffsets(30); //left,right,top,bottom
		retryButtonGO.onTouchUpInside += onRetryButtonGOTouched;
		retryButtonGO.alphaTo(0, 0, Easing.Linear.easeOut);
		retryButtonGO.disabled = true;
	
		adsButton = UIButton.create(gameToolkit, "removeAdsUp.png", "removeAdsDown.png",0,0);
		adsButton.scale = scaleVector;
		adsButton.highlightedTouchOffsets = new UIEdgeOffsets(30); //left,right,top,bottom
		adsButton.onTouchUpInside += onMoreAppsTouched;
		adsButton.alphaTo(0, 0, Easing.Linear.easeOut);
		adsButton.disabled = true;
		
		gameTitle = UIButton.create(gameToolkit, "gameTitle.png", "gameTitle.png",0,0);
		gameTitle.scale = scaleVector;
		gameTitle.alphaTo(0, 0, Easing.Linear.easeOut);
		gameTitle.disabled = true;
	
		//GAME ELEMENTS POSITIONING CONTROLS
	
		//BUTTONS
		
		if ((screenRatio - 1.775) <= 0.15f)
		{
			defaultAd.positionFromTop(-0.001f,0);
			pauseButton.positionFromTopRight(0.010f,0.010f);
			viewButton.positionFromTopLeft(0.010f,0.010f);
			viewReset.positionFromTopLeft(0.115f,0.010f);
			throttleSlider.positionFromBottomRight(0.015f,0.030f);

			pauseTitle.positionFromCenter(-0.05f,0);
			continueButton.positionFromCenter(0.15f,-0.26f);
			retryButton.positionFromCenter(0.15f,0.26f);
			
			sliderTitle.positionFromTop(0.27f);
			sensSlider.positionFromTop(0.31f);

			looseTitle.positionFromTop(0.35f);
			nextDeadButton.positionFromCenter(0.15f,-0.26f);
			menuButton.positionFromCenter(0.15f,0);
			
			menuButtonGO.positionFromCenter(0.15f,0f);
			retryButtonGO.positionFromCenter(0.15f,0.26f);
			adsButton.positionFromBottomLeft(0.01f,0.01f);
			gameTitle.positionFromBottomRight(0.01f,0.01f);
		}
		else if (screenRatio <= 1.5f + 0.15)
		{
			defaultAd.positionFromTop(-0.001f,0);
			pauseButton.positionFromTopRight(0.010f,0.010f);
			viewButton.positionFromTopLeft(0.010f,0.010f);
			viewReset.positionFromTopLeft(0.115f,0.010f);
			throttleSlider.positionFromBottomRight(0.015f,0.030f);

			pauseTitle.positionFromCenter(-0.05f,0);
			continueButton.positionFromCenter(0.15f,-0.26f);
			retryButton.positionFromCenter(0.15f,0.26f);
			
			sliderTitle.positionFromTop(0.27f);
			sensSlider.positionFromTop(0.31f);

			looseTitle.positionFromTop(0.35f);
			nextDeadButton.positionFromCenter(0.15f,-0.26f);
			menuButton.positionFromCenter(0.15f,0);

			menuButtonGO.positionFromCenter(0.15f,0f);
			retryButtonGO.positionFromCenter(0.15f,0.26f);
			adsButton.positionFromBottomLeft(0.01f,0.01f);
			gameTitle.positionFromBottomRight(0.01f,0.01f);
		}
		else
		{
			// Wider screens spread the pause and game-over buttons further from the centre (about
			// ±0.3 instead of ±0.26) and move the throttle inward.
			defaultAd.positionFromTop(-0.001f,0);
			pauseButton.positionFromTopRight(0.010f,0.010f);
			viewButton.positionFromTopLeft(0.010f,0.010f);
			viewReset.positionFromTopLeft(0.118f,0.010f);
			throttleSlider.positionFromBottomRight(0.019f,0.045f);
			
			pauseTitle.positionFromCenter(-0.05f,0);
			continueButton.positionFromCenter(0.15f,-0.3f);
			retryButton.positionFromCenter(0.15f,0.32f);
			
			sliderTitle.positionFromTop(0.28f);
			sensSlider.positionFromTop(0.32f);

			looseTitle.positionFromTop(0.35f);
			nextDeadButton.positionFromCenter(0.15f,-0.3f);
			menuButton.positionFromCenter(0.15f,0);
			
			menuButtonGO.positionFromCenter(0.15f,0);
			retryButtonGO.positionFromCenter(0.15f,0.32f);
			adsButton.positionFromBottomLeft(0.01f,0.01f);
			gameTitle.positionFromBottomRight(0.01f,0.01f);
		}

		// Enables and fades in the flight controls; everything else was created transparent and
		// disabled.
		fadeInGameTrigger();
	
		//SHOW POPUP ADS ONCE IN A WHILE
		if (PlayerPrefs.GetFloat("PopUpShowAt") <= Time.time)
		{
			FindObjectOfType<GoogleAdsOBRAZO>().ShowPopUp();
			PlayerPrefs.SetFloat("PopUpShowAt", Time.time + 180f);
			PlayerPrefs.Flush();
			popUpShowAtTime = Time.time + 180f;
		}
		else
		{
			popUpShowAtTime = PlayerPrefs.GetFloat("PopUpShowAt");
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// While paused, another popup is shown once the 180-second interval has run out, and the
		// next one is scheduled the same way.
		if (pausedMode && (popUpShowAtTime < Time.time))
		{
			FindObjectOfType<GoogleAdsOBRAZO>().ShowPopUp();
			PlayerPrefs.SetFloat("PopUpShowAt", Time.time + 180f);
			PlayerPrefs.Flush();
			popUpShowAtTime = Time.time + 180f;
		}
		
		if (!pausedMode)
		{
			// Keeps InputMobile in step with the slider on every unpaused frame, not only on
			// change events.
			InputMobile.UpdateThrottle(throttleSlider.value);
			
			if(!gameWasWon && !gameWasLost)
			{
				try
				{
					// During play, Escape acts as the pause button.
					if(Input.GetKeyDown(KeyCode.Escape) && Time.time > timeBetweenBackButton)
					{
						timeBetweenBackButton = Time.time + 0.5f;
						onPauseButtonTouched(pauseButton);
					}
				
					// Readout speed is the velocity along the aircraft's nose scaled by 1.9: 20
					// units per second forward shows 38.
					airSpeed = 1.9f * Vector3.Dot(airplane.velocity, airplane.transform.forward);
					
					// Height is mapped linearly: y = 1 shows 59 and y = 11 shows (10 × 3.5) + 59 =
					// 94.
					altitude = (airplane.position.y - 1) * 3.5f + 59;
				}
				catch
				{
					airSpeed = 0f;
				}
			}
			else
			{
				// In the three seconds after the round ends the readouts freeze and Escape goes to
				// the menu.
				if(Input.GetKeyDown(KeyCode.Escape) && Time.time > timeBetweenBackButton)
				{
					timeBetweenBackButton = Time.time + 0.5f;
					onMenuButtonTouched(menuButton);
				}
			}
		}
		else
		{
			if(Input.GetKeyDown(KeyCode.Escape) && Time.time > timeBetweenBackButton)
			{
				timeBetweenBackButton = Time.time + 0.5f;
				onMenuButtonTouched(menuButton);
			}
		}
		
		
		// A safe stop is checked before a crash, so if both flags are set in one frame the round
		// counts as won; doOnceOnGameOver keeps this from repeating.
		if (planeHasStoppedSafely && doOnceOnGameOver)
		{
			triggerGameEnd();
			gameWasWon = true;
		}
		else if(planeHasCrashed && doOnceOnGameOver)
		{
			triggerGameEnd();
			gameWasLost = true;
		}
		
		// Runs once, three seconds after triggerGameEnd: it pauses the game, which hides the OnGUI
		// readouts and routes Escape to the menu, and shows the lose screen if the round was lost.
		if (!doOnceOnGameOver && checkGameOverTime < Time.time && !gameOver)
		{
			gameOver = true;
			pausedMode = true;
			
			if (gameWasWon)
			{
			}
			else if (gameWasLost)
			{
				fadeInGameOverLooseTrigger();
			}
			PlayerPrefs.Flush();
			
			// Cleared because pausedMode now routes Escape and readouts, and ResetGame starts the
			// next round from these values.
			gameWasWon = false;
			gameWasLost = false;
		}
	}
	
	private void triggerGameEnd()
	{
		// Hides the flight controls, shows the default ad unless the HideDefaultAd preference is
		// set, and schedules the end screen for three seconds later.
		fadeOutGameTrigger();
		
		if (!PlayerPrefs.GetBool("HideDefaultAd"))
		{
			fadeInDefaultAdTrigger();
		}
		
		FindObjectOfType<GoogleAdsOBRAZO>().ShowAd();
		
		checkGameOverTime = Time.time + 3;
		// Clearing the flag is what stops Update calling this again every frame and arms the
		// delayed check in Update.
		doOnceOnGameOver = false;
	}
	
	private void setupStateButtons()
	{
		//DESTROY THE OLD STATE BUTTONS
		if (flapsButton != null)
		{
			flapsButton.destroy();
			gearButton.destroy();
			flapsButton2.destroy();
			controlsButton.destroy();
			musicButton.destroy();
			soundButton.destroy();
		}
		
		// Each state button gets its image order from the current setting: when that setting is
		// on, setupStateStringArrays reverses both arrays so the second image comes first.
		string[] flapsUps =		{"Flaps2Up.png","Flaps1Up.png"};
		string[] flapsDowns =	{"Flaps2Down.png", "Flaps1Down.png"};
		setupStateStringArrays(flapsOnStatus, ref flapsUps, ref flapsDowns);
		
		flapsButton = UIStateButton.create(gameToolkit, flapsUps, flapsDowns, 0, 0);
		flapsButton.scale = scaleVector;
		flapsButton.highlightedTouchOffsets = new UIEdgeOffsets(10); //left,right,top,bottom
		// Touching this button calls the gear switch handler, while gearButton below is wired to
		// the brake switch.
		flapsButton.onTouchUpInside += onGearTouched;
		flapsButton.alphaTo(0, 0, Easing.Linear.easeOut);
		flapsButton.disabled = true;
		
		string[] gearUps =		{"GearDownUp.png", "GearUpUp.png"};
		string[] gearDowns =	{"GearDownDown.png", "GearUpDown.png"};
		// A broken gear shows the same image in both states and, further down, gets no touch
		// handler.
		if (landingGearBroken)
		{
			gearUps =		new string[]{"GearBroken.png", "GearBroken.png"};
			gearDowns =		new string[]{"GearBroken.png", "GearBroken.png"};
		}
		else
		{
			// This button's image order follows InputMobile.brakesAreOn.
			setupStateStringArrays(InputMobile.brakesAreOn, ref gearUps, ref gearDowns);
		}
		
		gearButton = UIStateButton.create(gameToolkit, gearUps, gearDowns, 0, 0);
		gearButton.scale = scaleVector;
		gearButton.highlightedTouchOffsets = new UIEdgeOffsets(10); //left,right,top,bottom
		if (!landingGearBroken)
		{
			gearButton.onTouchUpInside += onBrakesTouched;
		}
		gearButton.alphaTo(0, 0, Easing.Linear.easeOut);
		gearButton.disabled = true;

		string[] flapsUps2 =		{"FlapsDownUp.png","FlapsUpUp.png"};
		string[] flapsDowns2 =		{"FlapsDownDown.png", "FlapsUpDown.png"};
		setupStateStringArrays(flapsOnStatus, ref flapsUps2, ref flapsDowns2);
		
		flapsButton2 = UIStateButton.create(gameToolkit, flapsUps2, flapsDowns2, 0, 0);
		flapsButton2.scale = scaleVector;
		flapsButton2.highlightedTouchOffsets = new UIEdgeOffsets(10); //left,right,top,bottom
		flapsButton2.positionFromBottomLeft(0.010f,0.015f);
		flapsButton2.onTouchUpInside += onFlapsTouched;
		flapsButton2.alphaTo(0, 0, Easing.Linear.easeOut);
		flapsButton2.disabled = true;
		
		
		string[] controlsUps =		{"tiltOnUp.png", "touchOnUp.png"};
		string[] controlsDowns =	{"tiltOnUp.png", "touchOnUp.png"};
		// Image order for the controls, music and sound buttons comes from stored preferences
		// rather than fields.
		setupStateStringArrays("Controls", ref controlsUps, ref controlsDowns);
		
		controlsButton = UIStateButton.create(gameToolkit, controlsUps, controlsDowns, 0, 0);
		controlsButton.scale = scaleVector;
		controlsButton.highlightedTouchOffsets = new UIEdgeOffsets(30); //left,right,top,bottom
		controlsButton.onTouchUpInside += onControlsSwitch;
		controlsButton.alphaTo(0, 0, Easing.Linear.easeOut);
		controlsButton.disabled = true;
		
		string[] musicUps =		{"musicOnUp.png", "musicOffUp.png"};
		string[] musicDowns =	{"musicOnDown.png", "musicOffDown.png"};
		setupStateStringArrays("Music", ref musicUps, ref musicDowns);
		
		musicButton = UIStateButton.create(gameToolkit, musicUps, musicDowns, 0, 0);
		musicButton.scale = scaleVector;
		musicButton.highlightedTouchOffsets = new UIEdgeOffsets(30); //left,right,top,bottom
		musicButton.onTouchUpInside += onMuteMusic;
		musicButton.alphaTo(0, 0, Easing.Linear.easeOut);
		musicButton.disabled = true;
		
		string[] soundUps =		{"soundOnUp.png", "soundOffUp.png"};
		string[] soundDowns =	{"soundOnDown.png", "soundOffDown.png"};
		setupStateStringArrays("Sound", ref soundUps, ref soundDowns);
		soundButton = UIStateButton.create(gameToolkit, soundUps, soundDowns, 0, 0);
		soundButton.scale = scaleVector;
		soundButton.highlightedTouchOffsets = new UIEdgeOffsets(30); //left,right,top,bottom
		soundButton.onTouchUpInside += onMuteSound;
		soundButton.alphaTo(0, 0, Easing.Linear.easeOut);
		soundButton.disabled = true;
		
		// Same aspect-ratio branches as in Start; the widest layout spreads the three pause-menu
		// toggles to ±0.32.
		if ((screenRatio - 1.775) <= 0.15f)
		{
			flapsButton.positionFromBottomRight(0.015f,0.140f);
			flapsButton2.positionFromBottomRight(0.125f,0.217f);
			gearButton.positionFromBottomRight(0.125f,0.140f);

			controlsButton.positionFromTop(0.14f,-0.24f);
			musicButton.positionFromTop(0.14f,0);
			soundButton.positionFromTop(0.14f,0.24f);
		}
		else if (screenRatio <= 1.5f + 0.15)
		{
			flapsButton.positionFromBottomRight(0.015f,0.140f);
			flapsButton2.positionFromBottomRight(0.125f,0.217f);
			gearButton.positionFromBottomRight(0.125f,0.140f);

			controlsButton.positionFromTop(0.14f,-0.24f);
			musicButton.positionFromTop(0.14f,0);
			soundButton.positionFromTop(0.14f,0.24f);
		}
		else
		{
			flapsButton.positionFromBottomRight(0.015f,0.140f);
			flapsButton2.positionFromBottomRight(0.125f,0.217f);
			gearButton.positionFromBottomRight(0.125f,0.140f);

			controlsButton.positionFromTop(0.14f,-0.32f);
			musicButton.positionFromTop(0.14f,0);
			soundButton.positionFromTop(0.14f,0.32f);
		}
	}
	
	/// <summary>
	/// Reverses both image arrays when the stored bool for key is true and leaves them unchanged
	/// otherwise.
	/// </summary>
	private void setupStateStringArrays(string key, ref string[] Ups, ref string[] Downs)
	{
		bool Pref = PlayerPrefs.GetBool(key);
		
		if (Pref)
		{
			flipStringArray(ref Ups);
			flipStringArray(ref Downs);
			return;
		}
	}
	
	/// <summary>
	/// Same as the preference overload, but driven by a value the caller already has.
	/// </summary>
	private void setupStateStringArrays(bool val, ref string[] Ups, ref string[] Downs)
	{
		if (val)
		{
			flipStringArray (ref Ups);
			flipStringArray (ref Downs);
			return;
		}
	}
	
	/// <summary>
	/// Reverses in place from a copy: {"a","b"} becomes {"b","a"}, and an empty array is left
	/// unchanged.
	/// </summary>
	private void flipStringArray(ref string[] A)
	{
		string[] temp = new string[A.Length];
		A.CopyTo(temp, 0);
		for (int i = 0; i < A.Length; i++)
		{
			A[i] = temp[temp.Length - 1 - i];
		}
	}
	
	/// <summary>
	/// The fade coroutines use a duration of 0, so the default ad appears or disappears at once;
	/// disabled is set first so touches stop immediately.
	/// </summary>
	public void fadeOutDefaultAdTrigger()
	{
		defaultAd.disabled = true;
		StartCoroutine(fadeOutDefaultAd());
	}
	public void fadeInDefaultAdTrigger()
	{
		defaultAd.disabled = false;
		StartCoroutine(fadeInDefaultAd());
	}
	public void showDefaultAdTrigger()
	{
		defaultAd.disabled = false;
		StartCoroutine(fadeInDefaultAd());
	}
	public void hideDefaultAdTrigger()
	{
		defaultAd.disabled = true;
		StartCoroutine(fadeOutDefaultAd());
	}
	
	/// <summary>
	/// Disables the always-created controls at once, fades all flight controls out over 0.3
	/// seconds, and disables the three state buttons once the fade has finished.
	/// </summary>
	public void fadeOutGameTrigger()
	{
		pauseButton.disabled = true;
		viewButton.disabled = true;
		viewReset.disabled = true;
		throttleSlider.disabled = true;
		
		pauseButton.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		viewButton.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		viewReset.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		flapsButton.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		flapsButton2.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		gearButton.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		throttleSlider.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		
		StartCoroutine(DelayDisableGame());
	}
	/// <summary>
	/// Waits out the 0.3-second fade before disabling the flap and gear buttons.
	/// </summary>
	private IEnumerator DelayDisableGame()
	{
		yield return new WaitForSeconds(0.3f);
		
		flapsButton.disabled = true;
		flapsButton2.disabled = true;
		gearButton.disabled = true;
	}
	
	/// <summary>
	/// Mirrors fadeOutGameTrigger for the pause menu: buttons that act directly are disabled at
	/// once, the toggles and sensitivity slider after the 0.3-second fade.
	/// </summary>
	public void fadeOutPausedTrigger()
	{
		continueButton.disabled = true;
		menuButton.disabled = true;
		retryButton.disabled = true;
		adsButton.disabled = true;
		
		if (!PlayerPrefs.GetBool("HideDefaultAd"))
		{
			fadeOutDefaultAdTrigger();
		}
		
		pauseTitle.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		continueButton.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		menuButton.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		retryButton.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		controlsButton.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		sensSlider.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		sliderTitle.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		musicButton.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		soundButton.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		adsButton.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		gameTitle.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		StartCoroutine(DelayDisablePause());
	}
	private IEnumerator DelayDisablePause()
	{
		yield return new WaitForSeconds(0.3f);
		controlsButton.disabled = true;
		sensSlider.disabled = true;
		musicButton.disabled = true;
		soundButton.disabled = true;
	}
	
	public void fadeOutGameOverWinTrigger()
	{
		menuButtonGO.disabled = true;
		retryButtonGO.disabled = true;
		adsButton.disabled = true;
		
		if (!PlayerPrefs.GetBool("HideDefaultAd"))
		{
			fadeOutDefaultAdTrigger();
		}
		
		
		if (Application.loadedLevelName != "BellyLanding")
		{
			nextButton.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		}
		else
		{
			nextDeadButton.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		}
		menuButtonGO.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		retryButtonGO.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		adsButton.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		gameTitle.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
	}
	
	/// <summary>
	/// Hides the lose screen and its buttons; the default ad is hidden too unless HideDefaultAd is
	/// set.
	/// </summary>
	public void fadeOutGameOverLooseTrigger()
	{
		nextDeadButton.disabled = true;
		menuButtonGO.disabled = true;
		retryButtonGO.disabled = true;
		adsButton.disabled = true;
		
		if (!PlayerPrefs.GetBool("HideDefaultAd"))
		{
			fadeOutDefaultAdTrigger();
		}
		
		looseTitle.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		nextDeadButton.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		menuButtonGO.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		retryButtonGO.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		adsButton.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
		gameTitle.alphaFromTo(0.3f,1,0, Easing.Linear.easeOut);
	}
	
	/// <summary>
	/// Rebuilding the state buttons first refreshes their images, and leaves the pause-menu toggles
	/// transparent and disabled while the flap and gear buttons are enabled and faded in.
	/// </summary>
	public void fadeInGameTrigger()
	{
		//INIT STATE BUTTONS
		setupStateButtons();

		pauseButton.disabled = false;
		viewButton.disabled = false;
		viewReset.disabled = false;
		flapsButton.disabled = false;
		flapsButton2.disabled = false;
		gearButton.disabled = false;
		throttleSlider.disabled = false;
		
		pauseButton.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
		viewButton.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
		viewReset.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
		flapsButton.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
		flapsButton2.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
		gearButton.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
		throttleSlider.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
	}
	
	/// <summary>
	/// The rebuild likewise leaves the flap and gear buttons transparent and disabled while the
	/// pause-menu toggles are enabled and faded in.
	/// </summary>
	public void fadeInPausedTrigger()
	{
		//INIT STATE BUTTONS
		setupStateButtons();
		
		continueButton.disabled = false;
		menuButton.disabled = false;
		retryButton.disabled = false;
		controlsButton.disabled = false;
		sensSlider.disabled = false;
		musicButton.disabled = false;
		soundButton.disabled = false;
		adsButton.disabled = false;
		
		if (!PlayerPrefs.GetBool("HideDefaultAd"))
		{
			fadeInDefaultAdTrigger();
		}
		
		pauseTitle.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
		continueButton.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
		menuButton.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
		retryButton.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);

		controlsButton.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
		sensSlider.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
		sliderTitle.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
		musicButton.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
		soundButton.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
		adsButton.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
		gameTitle.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
	}
	
	public void fadeInGameOverLooseTrigger()
	{
		// nextDeadButton fades in with the others but stays disabled and has no touch handler, so
		// only menu, retry and the ads button respond.
		nextDeadButton.disabled = true;
		menuButtonGO.disabled = false;
		retryButtonGO.disabled = false;
		adsButton.disabled = false;
		
		looseTitle.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
		nextDeadButton.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
		menuButtonGO.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
		retryButtonGO.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
		adsButton.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
		gameTitle.alphaFromTo(0.3f,0,1, Easing.Linear.easeIn);
	}
	
	/// <summary>
	/// The alpha change has a duration of 0, so the image switches at once; the coroutine returns
	/// the animation's chain.
	/// </summary>
	IEnumerator fadeOutDefaultAd()
	{
		UIAnimation animDefaultAd = defaultAd.alphaTo(0, 0, Easing.Linear.easeOut);
		yield return animDefaultAd.chain();
	}
	IEnumerator fadeInDefaultAd()
	{
		UIAnimation animDefaultAd = defaultAd.alphaTo(0, 1, Easing.Linear.easeIn);
		yield return animDefaultAd.chain();
	}

	/// <summary>
	/// Pausing sets pausedMode at once, so the readouts and throttle updates stop while the flight
	/// controls fade out.
	/// </summary>
	void onPauseButtonTouched(UIButton sender)
	{
		audio.Play();
		pausedMode = true;
		fadeOutGameTrigger();
		
		StartCoroutine(PauseAnim());
	}
	
	IEnumerator PauseAnim()
	{
		// Waits for the 0.3-second fade-out before showing the pause menu and the ad.
		yield return new WaitForSeconds(0.3f);
		fadeInPausedTrigger();
		FindObjectOfType<GoogleAdsOBRAZO>().ShowAd();
	}

	/// <summary>
	/// Menu, retry and ads are disabled before the fade so they cannot be touched during it;
	/// pausedMode stays true until ResumeTime.
	/// </summary>
	void onContinueButtonTouched(UIButton sender)
	{
		menuButton.disabled = true;
		retryButton.disabled = true;
		adsButton.disabled = true;

		audio.Play();
		fadeOutPausedTrigger();
		FindObjectOfType<GoogleAdsOBRAZO>().HideAd();
		StartCoroutine(ResumeTime());
	}
	IEnumerator ResumeTime()
	{
		// pausedMode is cleared only after the flight controls are back, 0.3 seconds after the
		// pause menu starts fading.
		yield return new WaitForSeconds(0.3f);
		fadeInGameTrigger();
		pausedMode = false;
	}
	
	/// <summary>
	/// Stores LoadLevel = 1 and flushes it before starting the async load of "LoadScene", so the
	/// value is saved before the scene changes.
	/// </summary>
	void onMenuButtonTouched(UIButton sender)
	{
		audio.Play();
		
		PlayerPrefs.SetInt("LoadLevel",1);
		PlayerPrefs.Flush();
		Application.LoadLevelAsync("LoadScene");
	}

	/// <summary>
	/// Restarts in place from the pause menu: throttle to zero, flaps switched off if on, gear and
	/// brake reset, aircraft moved to the spawn point with no motion, and every "757"-tagged object
	/// reset, then play resumes after 0.3 seconds.
	/// </summary>
	void onRetryButtonTouched(UIButton sender)
	{
		continueButton.disabled = true;
		menuButton.disabled = true;
		adsButton.disabled = true;

		audio.Play();
		FindObjectOfType<GoogleAdsOBRAZO>().HideAd();
		
		fadeOutPausedTrigger();
		InputMobile.UpdateThrottle(0f);
		throttleLevel = 0f;
		throttleSlider.value = 0;
		
		// FlapsSwitch toggles, so it is only called when flaps are on, and its result is stored
		// back.
		if (flapsOnStatus)
		{
			flapsOnStatus = InputMobile.FlapsSwitch();
		}
		InputMobile.ResetGear();
		InputMobile.ResetBrake();
		
		// Looks the aircraft up by name rather than using the airplane field; ResetGame names each
		// new instance "BeachCraft" to keep this lookup working.
		Rigidbody airplaneTemp = GameObject.Find ("BeachCraft").rigidbody;
		airplaneTemp.velocity = Vector3.zero;
		airplaneTemp.angularVelocity = Vector3.zero;
		airplaneTemp.transform.position = spawn.transform.position;
		airplaneTemp.transform.rotation = spawn.transform.rotation;
		airplaneTemp.GetComponent<PauseAirplane>().Reset();
		
		GameObject[] all757 = GameObject.FindGameObjectsWithTag("757");
		foreach (GameObject jetAuto in all757)
		{
			jetAuto.GetComponent<JetAutoMove>().Reset();
		}
		
		StartCoroutine(ResumeTime());
	}
	/// <summary>
	/// Retry from the lose screen: it fades that screen out and zeroes the throttle, then ResetGame
	/// replaces the aircraft.
	/// </summary>
	void onRetryButtonGOTouched(UIButton sender)
	{
		continueButton.disabled = true;
		menuButton.disabled = true;
		adsButton.disabled = true;

		audio.Play();
		FindObjectOfType<GoogleAdsOBRAZO>().HideAd();
		
		fadeOutGameOverLooseTrigger();
		InputMobile.UpdateThrottle(0f);
		throttleLevel = 0f;
		throttleSlider.value = 0;
		
		StartCoroutine(ResetGame());
	}
	/// <summary>
	/// After the 0.3-second fade it destroys the aircraft, resets the "757" objects, spawns a fresh
	/// aircraft at the spawn point, and clears the round flags so the end-of-round check can run
	/// again.
	/// </summary>
	IEnumerator ResetGame()
	{
		yield return new WaitForSeconds(0.3f);
		
		Destroy(GameObject.Find("BeachCraft"));
		
		GameObject[] all757 = GameObject.FindGameObjectsWithTag("757");
		foreach (GameObject go in all757)
		{
			go.GetComponent<JetAutoMove>().Reset();
		}
		
		GameObject tempGO = Instantiate(aircraftPrefab, spawn.transform.position, spawn.transform.rotation) as GameObject;
		if (flapsOnStatus)
		{
			flapsOnStatus = InputMobile.FlapsSwitch();
		}
		InputMobile.ResetBrake();
		// Update reads speed and altitude from this field, so it must point at the new instance.
		airplane = tempGO.GetComponent<Rigidbody>();
		tempGO.name = "BeachCraft";
		
		pausedMode = false;
		gameOver = false;
		gameWasWon = false;
		gameWasLost = false;
		doOnceOnGameOver = true;
		planeHasCrashed = false;
		
		fadeInGameTrigger();
	}
	
	/// <summary>
	/// Flips the stored Controls value and the touchControls static together; the controls button
	/// images follow the stored value when the buttons are next rebuilt.
	/// </summary>
	void onControlsSwitch(UIButton sender)
	{
		audio.Play();
		
		bool ControlsPref = PlayerPrefs.GetBool("Controls");
		
		if (!ControlsPref)
		{
			touchControls = true;
			PlayerPrefs.SetBool("Controls",true);
			PlayerPrefs.Flush();
		}
		else
		{
			touchControls = false;
			PlayerPrefs.SetBool("Controls",false);
			PlayerPrefs.Flush();
		}

		PlayerPrefs.Flush();
	}
	/// <summary>
	/// The music and sound toggles send a message to the object tagged MainCamera by method name,
	/// so that object must have a matching method.
	/// </summary>
	void onMuteMusic(UIButton sender)
	{
		audio.Play();
		
		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		mainCamera.SendMessage("toggleMusic");
	}
	
	void onMuteSound(UIButton sender)
	{
		audio.Play();
		
		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		mainCamera.SendMessage("toggleSound");
	}
	
	void onRemoveAdsTouched(UIButton sender)
	{
		audio.Play();
		Application.OpenURL("http://games-studio.example/");
	}
	
	void onAirspeedTouched(UIButton sender)
	{
		audio.Play();
	}
	
	/// <summary>
	/// Resets the cockpit, orbit and tower camera views before switching to the next camera.
	/// </summary>
	void onViewButtonTouched(UIButton sender)
	{
		audio.Play();
		
		
		FindObjectOfType<CockpitCamOBRAZO>().ResetView();
		FindObjectOfType<OrbitCamOBRAZO>().ResetView();
		FindObjectOfType<TowerCamOBRAZO>().ResetView();
		
		InputMobile.CameraSwitch();
	}
	
	void onViewResetButtonTouched(UIButton sender)
	{
		audio.Play();
		
		
		FindObjectOfType<CockpitCamOBRAZO>().ResetView();
		FindObjectOfType<OrbitCamOBRAZO>().ResetView();
		FindObjectOfType<TowerCamOBRAZO>().ResetView();
	}
	
	void onGearTouched(UIButton sender)
	{
		audio.Play();
		InputMobile.GearSwitch();
	}
	
	void onBrakesTouched(UIButton sender)
	{
		audio.Play();
		InputMobile.BrakeSwitch();
	}
	
	/// <summary>
	/// Keeps flapsOnStatus equal to the state FlapsSwitch returns, which the rebuild and retry
	/// paths rely on.
	/// </summary>
	void onFlapsTouched(UIButton sender)
	{
		audio.Play();
		flapsOnStatus = InputMobile.FlapsSwitch();
	}
	
	void onMoreAppsTouched(UIButton sender)
	{
		audio.Play();
		Application.OpenURL("http://games-studio.example/");
	}
	
	/// <summary>
	/// Saves the tilt sensitivity currently held by InputMobile whenever this component is
	/// disabled, including on scene unload.
	/// </summary>
	void OnDisable()
	{
		PlayerPrefs.SetFloat("TiltSensitivity", InputMobile.tiltSensitivity);
		PlayerPrefs.Flush();
	}
	
	/// <summary>
	/// True while paused or once the plane has crashed or stopped safely, so callers can tell that
	/// play is on hold.
	/// </summary>
	public static bool IsGameOnHold()
	{
		if (pausedMode || planeHasCrashed || planeHasStoppedSafely)
		{
			return true;
		}
		
		return false;
	}
}
