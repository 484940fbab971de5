/*
 * Holds the game's music and sound effect sources, sets their volumes as two groups and saves each
 * group's volume to PlayerPrefs on every change. Mute toggles between zero and the volumes it
 * remembered. While muted, SetAllVolume only updates those remembered values.
 */
using System.Collections.Generic;
using UnityEngine;

public class IG_SoundManager : MonoBehaviour
{
	public List<AudioSource> allSoundEffects;

	public List<AudioSource> allMusic;

	public AudioSource audio1;

	public float previousVolumeMusic;

	public float previousVolumeSoundEffects;

	public bool isMute;

	private void Start()
	{
		// The volumes saved by an earlier run are restored; a first run starts at full volume.
		if (PlayerPrefs.HasKey("elvaLia_MusicVolume"))
		{
			this.SetAllVolume();
		}
		else
		{
			this.SetMusicVolume(1f);
			this.SetSoundEffectsVolume(1f);
		}
	}

	/// <summary>
	/// Finds the first effect whose object name matches; audio1 keeps the result and is null when
	/// none matches, in which case nothing plays.
	/// </summary>
	public void PlaySound(string soundName)
	{
		this.audio1 = this.allSoundEffects.Find((AudioSource item) => item.name == soundName);
		if (this.audio1 != null)
		{
			this.audio1.Play();
		}
	}

	public void PlayMusic(string soundName)
	{
		this.audio1 = this.allMusic.Find((AudioSource item) => item.name == soundName);
		if (this.audio1 != null)
		{
			this.audio1.Play();
		}
	}

	/// <summary>
	/// The mute state is read from the first effect's volume, not from isMute, so both lists need
	/// at least one source. Muting goes through SetAllVolume while isMute is still false, so the
	/// zero volumes are also saved to PlayerPrefs and a later start loads them.
	/// </summary>
	public void Mute()
	{
		if (this.allSoundEffects[0].volume == 0f)
		{
			this.isMute = false;
			this.SetMusicVolume(this.previousVolumeMusic);
			this.SetSoundEffectsVolume(this.previousVolumeSoundEffects);
		}
		else
		{
			this.previousVolumeSoundEffects = this.allSoundEffects[0].volume;
			this.previousVolumeMusic = this.allMusic[0].volume;
			this.SetAllVolume(0f);
			this.isMute = true;
		}
	}

	public void SetSoundEffectsVolume(float newVolume)
	{
		for (int i = 0; i < this.allSoundEffects.Count; i++)
		{
			this.allSoundEffects[i].volume = newVolume;
		}
		this.StoreSoundEffectsVolume(newVolume);
	}

	public void SetMusicVolume(float newVolume)
	{
		for (int i = 0; i < this.allMusic.Count; i++)
		{
			this.allMusic[i].volume = newVolume;
		}
		this.StoreMusicVolume(newVolume);
	}

	/// <summary>
	/// Example: while muted, SetAllVolume(0.4) leaves the sources silent, and the next Mute call
	/// restores 0.4 to both groups.
	/// </summary>
	public void SetAllVolume(float newVolume)
	{
		if (!this.isMute)
		{
			this.SetSoundEffectsVolume(newVolume);
			this.SetMusicVolume(newVolume);
		}
		else
		{
			this.previousVolumeSoundEffects = newVolume;
			this.previousVolumeMusic = newVolume;
		}
	}

	/// <summary>
	/// Reads both saved keys; Start calls this only after checking the music key.
	/// </summary>
	public void SetAllVolume()
	{
		this.SetMusicVolume(PlayerPrefs.GetFloat("elvaLia_MusicVolume"));
		this.SetSoundEffectsVolume(PlayerPrefs.GetFloat("elvaLia_SoundEffectsVolume"));
	}

	public void StoreSoundEffectsVolume(float newVolume)
	{
		PlayerPrefs.SetFloat("elvaLia_SoundEffectsVolume", newVolume);
		PlayerPrefs.Save();
	}

	public void StoreMusicVolume(float newVolume)
	{
		PlayerPrefs.SetFloat("elvaLia_MusicVolume", newVolume);
		PlayerPrefs.Save();
	}
}
