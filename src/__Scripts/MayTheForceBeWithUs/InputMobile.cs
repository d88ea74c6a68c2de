using UnityEngine;

public class InputMobile
{
	public static float throttle = 0;
	public static float tiltSensitivity = 0.7f;
	public static bool flapsOn = false;
	public static bool landingGearUp = true;
	public static bool brakesAreOn = false;
	
	public static void UpdateThrottle(float val)
	{
		throttle = val;
	}
	
	public static void UpdateSensitivity(float val)
	{
		tiltSensitivity = val;
	}
	
	public static bool FlapsSwitch()
	{
		flapsOn = !flapsOn;
		return flapsOn;
	}
	
	public static void GearSwitch()
	{
		landingGearUp = !landingGearUp;
	}
	
	public static void ResetGear()
	{
		landingGearUp = true;
	}
	
	public static void BrakeSwitch()
	{
		brakesAreOn = !brakesAreOn;
	}
	
	public static void ResetBrake()
	{
		brakesAreOn = false;
	}
	
	// Turns on the camera after the one that is on (cockpit, orbit, tower) and the others off;
	// only the Camera is switched, so that all three views stay findable.
	public static void CameraSwitch()
	{
		Camera[] cameras =
		{
			Object.FindObjectOfType<CockpitCamOBRAZO>().GetComponent<Camera>(),
			Object.FindObjectOfType<OrbitCamOBRAZO>().GetComponent<Camera>(),
			Object.FindObjectOfType<TowerCamOBRAZO>().GetComponent<Camera>()
		};
		int next = 0;
		for (int i = 0; i < cameras.Length; i++)
		{
			if (cameras[i].enabled)
			{
				next = (i + 1) % cameras.Length;
			}
		}
		for (int i = 0; i < cameras.Length; i++)
		{
			cameras[i].enabled = (i == next);
		}
	}
}
