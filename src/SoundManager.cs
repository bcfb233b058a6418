using UnityEngine;

/// <summary>
/// Plays the music and the sounds. isMusicOn is the sound switch of the menus: while it is off
/// nothing plays, and PlayMusic only keeps the clip for ResumeMusic.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager mInstance;
	public static bool isMusicOn = true;

	public AudioClip mainMenuMusic;
	public AudioClip selectCharacterMusic;
	public AudioClip[] gameRunMusic;
	public AudioClip gameWinMusic;
	// One voice per plane, indexed by plane.
	public AudioClip[] selectCharacterAudio;
	public AudioClip buttonAudio;
	public AudioClip chooseLevelAudio;
	public AudioClip upAudio;
	public AudioClip upgrandAudio;
	public AudioClip bossWarningAudio;
	public AudioClip changeGoldAudio;
	public AudioClip useBombAudio;
	public AudioClip useShieldAudio;
	public AudioClip damageAudio;
	public AudioClip glassBrokeAudio;
	public AudioClip fireUpAudio;
	public AudioClip thrashAudio;
	public AudioClip rebirthAudio;
	public AudioClip scoreAudio;
	public AudioClip bulletAudio;
	public AudioClip coinAudio;

	private AudioSource music;
	private AudioSource sound;
	private AudioSource voice;

	void Awake()
	{
		mInstance = this;
		music = gameObject.AddComponent<AudioSource>();
		sound = gameObject.AddComponent<AudioSource>();
		voice = gameObject.AddComponent<AudioSource>();
	}

	public void PlayMusic(AudioClip clip, bool loop)
	{
		music.Stop();
		music.clip = clip;
		music.loop = loop;
		if (isMusicOn)
		{
			music.Play();
		}
	}

	public void StopMusic()
	{
		music.Stop();
	}

	public void ResumeMusic()
	{
		if (isMusicOn)
		{
			music.Play();
		}
	}

	// An exclusive sound (a plane's voice) replaces the one before it; the others overlap.
	public void PlaySound(AudioClip clip, float volume = 1f, bool exclusive = false)
	{
		if (!isMusicOn)
		{
			return;
		}
		if (exclusive)
		{
			voice.Stop();
			voice.clip = clip;
			voice.volume = volume;
			voice.Play();
		}
		else
		{
			sound.PlayOneShot(clip, volume);
		}
	}

	public void PlayBulletAudio()
	{
		PlaySound(bulletAudio);
	}

	public void PlayCoinAudio()
	{
		PlaySound(coinAudio);
	}
}
