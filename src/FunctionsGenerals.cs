/*
 * Shared helpers that set up and start an AudioSource and add one to the PlayedLevels or WonLevels
 * count in PlayerPrefs. A missing key reads as 0, so the first call stores 1. The remaining helper
 * formats hundredths of a second for display.
 */
using UnityEngine;

public class FunctionsGenerals : MonoBehaviour
{
	public static void PlaySoundFx(AudioSource Source, AudioClip Clip, float Volume, float Pitch, bool Loop)
	{
		Source.clip = Clip;
		Source.volume = Volume;
		Source.pitch = Pitch;
		Source.loop = Loop;
		Source.Play();
	}
	
	public static void AddPlayedLevels()
	{
		PlayerPrefs.SetInt("PlayedLevels", PlayerPrefs.GetInt("PlayedLevels") + 1);
	}
	
	public static void AddWonLevels()
	{
		PlayerPrefs.SetInt("WonLevels", PlayerPrefs.GetInt("WonLevels") + 1);
	}
	
	/// <summary>
	/// Hundredths of a second as "m:ss:cc"; e.g. 6542 gives "1:05:42".
	/// </summary>
	public string Time2Screen(int Hundredths)
	{
		return string.Format("{0}:{1:00}:{2:00}", Hundredths / 6000, Hundredths / 100 % 60, Hundredths % 100);
	}
}
