using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's music and sound effects. Music (and the party bus ambience) goes through
/// bgMusicSource, one-shot effects through sfxSource. Looping effects (the BBQ grill, the boba
/// steamer) get their own AudioSource, kept in a list so they can be muted, switched off or removed
/// together. The settings toggles mute the two sources and the list (SettingScript, MenuSystem).
/// The first SoundManager lives on across scenes; later copies remove themselves.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;

	/// <summary>
	/// Set by the fish and chips kitchen to the sound it last asked for.
	/// </summary>
	public static int sound_ID;

	public AudioSource bgMusicSource;
	public AudioSource sfxSource;

	/// <summary>
	/// One clip per SoundState, at the index of its value.
	/// </summary>
	public AudioClip[] soundClips;

	public AudioClip[] CustomerSounds;
	public AudioClip bobaSteamerClip;

	public bool purchasePitch;

	private List<AudioSource> sfxList = new List<AudioSource>();
	private AudioSource bbqSource;
	private AudioSource bobaSteamerSource;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		if (bgMusicSource == null)
		{
			bgMusicSource = gameObject.AddComponent<AudioSource>();
		}
		if (sfxSource == null)
		{
			sfxSource = gameObject.AddComponent<AudioSource>();
		}
		bgMusicSource.loop = true;
		bgMusicSource.mute = !Global.isBGMusicOn;
		sfxSource.mute = !Global.isSfxOn;
	}

	AudioClip GetClip(SoundState state)
	{
		int index = (int)state;
		if (soundClips == null || index >= soundClips.Length)
		{
			return null;
		}
		return soundClips[index];
	}

	public void PlaySFX(SoundState state)
	{
		AudioClip clip = GetClip(state);
		if (clip != null)
		{
			sfxSource.PlayOneShot(clip);
		}
	}

	public void PlayCustomerVoice(AudioClip clip)
	{
		if (clip != null)
		{
			sfxSource.PlayOneShot(clip);
		}
	}

	/// <summary>
	/// Music and ambience loop on bgMusicSource at full volume. The BBQ grill loop is an effect and
	/// plays beside the music.
	/// </summary>
	public void PlayBGSound(SoundState state)
	{
		if (state == SoundState.SFX_BBQ_BG)
		{
			bbqSource = PlayLoopSFX(bbqSource, GetClip(state));
			return;
		}
		bgMusicSource.clip = GetClip(state);
		bgMusicSource.loop = true;
		bgMusicSource.volume = 1f;
		bgMusicSource.Play();
	}

	public void StopBGSound()
	{
		bgMusicSource.Stop();
	}

	public void StopBBQBG()
	{
		if (bbqSource != null)
		{
			bbqSource.Stop();
		}
	}

	/// <summary>
	/// Stops the music only while it is one of the party bus sounds.
	/// </summary>
	public void StopPartyBusBG()
	{
		if (bgMusicSource.clip != null && (bgMusicSource.clip == GetClip(SoundState.BG_PARTY_SOUND) || bgMusicSource.clip == GetClip(SoundState.PARTY_BUS_SEA_AMBIENCE)))
		{
			bgMusicSource.Stop();
		}
	}

	public void BobaSteamerSFX(bool play)
	{
		if (play)
		{
			bobaSteamerSource = PlayLoopSFX(bobaSteamerSource, bobaSteamerClip);
		}
		else if (bobaSteamerSource != null)
		{
			bobaSteamerSource.Stop();
		}
	}

	AudioSource PlayLoopSFX(AudioSource source, AudioClip clip)
	{
		if (source == null)
		{
			source = gameObject.AddComponent<AudioSource>();
			source.loop = true;
			source.mute = !Global.isSfxOn;
			sfxList.Add(source);
		}
		source.clip = clip;
		source.Play();
		return source;
	}

	public void MuteAllSFXFromList(bool mute)
	{
		for (int i = 0; i < sfxList.Count; i++)
		{
			sfxList[i].mute = mute;
		}
	}

	/// <summary>
	/// Stops and removes every looping effect, e.g. before a scene change.
	/// </summary>
	public void RemoveAllSFXFromList()
	{
		for (int i = 0; i < sfxList.Count; i++)
		{
			sfxList[i].Stop();
			Destroy(sfxList[i]);
		}
		sfxList.Clear();
		bbqSource = null;
		bobaSteamerSource = null;
	}

	public AudioSource[] GetSFXAudioSources()
	{
		return sfxList.ToArray();
	}

	public void DecreaseBGVolume(float volume)
	{
		bgMusicSource.volume = volume;
	}

	/// <summary>
	/// Fades the music out over one second; MenuSystem waits for the volume to reach 0.
	/// </summary>
	public IEnumerator GraduallyReduceBGVol()
	{
		while (bgMusicSource.volume > 0f)
		{
			bgMusicSource.volume = Mathf.Max(0f, bgMusicSource.volume - Time.unscaledDeltaTime);
			yield return null;
		}
	}
}
