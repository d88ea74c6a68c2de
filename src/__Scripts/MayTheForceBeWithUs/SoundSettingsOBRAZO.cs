using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

// On the MainCamera, beside the music's AudioSource. The prefs Music and Sound are true when off.
public class SoundSettingsOBRAZO : MonoBehaviour
{
	void Start()
	{
		applySettings();
	}
	
	public void toggleMusic()
	{
		PlayerPrefs.SetBool("Music", !PlayerPrefs.GetBool("Music"));
		PlayerPrefs.Flush();
		applySettings();
	}
	
	public void toggleSound()
	{
		PlayerPrefs.SetBool("Sound", !PlayerPrefs.GetBool("Sound"));
		PlayerPrefs.Flush();
		applySettings();
	}
	
	private void applySettings()
	{
		foreach (AudioSource source in FindObjectsOfType<AudioSource>())
		{
			source.mute = PlayerPrefs.GetBool("Sound");
		}
		audio.mute = PlayerPrefs.GetBool("Music");
	}
}
