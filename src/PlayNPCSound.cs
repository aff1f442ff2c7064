/*
 * Plays a customer voice clip by index through the attached AudioSource when sound effects are on,
 * and can stop it.
 */
using UnityEngine;

public class PlayNPCSound : MonoBehaviour
{		

	public void PlaySound (int SoundIndex){
		if (Global.isSfxOn) {
			// An index at or past the clip count plays nothing.
			if (SoundManager.instance.CustomerSounds.Length > SoundIndex) {
				GetComponent<AudioSource> ().PlayOneShot (SoundManager.instance.CustomerSounds [SoundIndex]);
			}
		}
	}

	public void StopAnyVoice() {
		if (GetComponent<AudioSource>().isPlaying) {
			GetComponent<AudioSource>().Stop();
		}
	}
}
