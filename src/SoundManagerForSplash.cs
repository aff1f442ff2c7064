using UnityEngine;

/// <summary>
/// The splash scene's own sounds, before the game's SoundManager exists: the music and the button
/// tap, each following the saved music and effects toggles. The cloud animation plays its woosh
/// through sfxSource.
/// </summary>
public class SoundManagerForSplash : MonoBehaviour
{
	public AudioSource bgSource;
	public AudioSource sfxSource;
	public AudioClip bgMusic;
	public AudioClip tapSound;

	public void PlayBGSound()
	{
		bgSource.clip = bgMusic;
		bgSource.loop = true;
		bgSource.mute = !Global.isBGMusicOn;
		bgSource.Play();
	}

	public void PlayTapSound()
	{
		sfxSource.mute = !Global.isSfxOn;
		if (tapSound != null)
		{
			sfxSource.PlayOneShot(tapSound);
		}
	}
}
