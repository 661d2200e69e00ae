/*
 * Plays sound effects and music through one persistent object that is created on first request and
 * registered with ActivityManager. Awake adds eight effect AudioSources and two music sources,
 * then loads every clip from Resources into static fields. Effects start on the first idle channel
 * after an optional delay. Music crossfades between the two music sources, and the fading flags
 * and coroutine handles let a new track cancel fades still running. Effects are ignored for the
 * first 0.5 seconds after Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManagerActivity : Activity 
{	
	/// <summary>
	/// Up to eight effects play at once; a request made while all are busy is dropped.
	/// </summary>
	protected const int channelNumber = 8;
	protected static SoundManagerActivity _instance;

	/// <summary>
	/// Static so callers can pass them as SoundManagerActivity.rain and so on; they stay null until
	/// an instance's Awake has loaded them.
	/// </summary>
	public static AudioClip rain;
	public static AudioClip waves;
	public static AudioClip canon;
	public static AudioClip broom;
	public static AudioClip fire;
	public static AudioClip photo;
	public static AudioClip beer;
	public static AudioClip bubbles;
	public static AudioClip wink;
	public static AudioClip splash;
	public static AudioClip ship;
	public static AudioClip take;
	public static AudioClip take2;
	public static AudioClip jungle;
	public static AudioClip snore;
	public static AudioClip music;
	public static AudioClip grill;
	public static AudioClip drink;
	public static AudioClip fill_cup;
	public static AudioClip toast;
	public static AudioClip closet_door;
	public static AudioClip sit;
	public static AudioClip click;
	public static AudioClip click2;
	public static AudioClip enter;
	
	public AudioSource[] channels = new AudioSource[channelNumber];
	/// <summary>
	/// The two music sources alternate: a new track goes to the idle one while the other fades out.
	/// </summary>
	public AudioSource channelMusic1;
	protected AudioSource channelMusic2;

	/// <summary>
	/// True while a fade coroutine runs on the matching music source; fade_channel1 and
	/// fade_channel2 keep the handles so PlayMusicCoroutine can stop them.
	/// </summary>
	protected bool fading_channel1;
	protected bool fading_channel2;
	protected Coroutine fade_channel1;
	protected Coroutine fade_channel2;
	
	public bool b_music_muted;
	public bool b_sounds_muted;

	/// <summary>
	/// PlaySound requests during this window are ignored, not queued.
	/// </summary>
	bool ini_wait = true;

	//------------------------------------------------------------------------------------------------------------------

	public static SoundManagerActivity getInstance ()
	{
		if (_instance == null)
		{
			// DontDestroyOnLoad keeps the object and its sources across scene loads, so later
			// calls return the same instance.
			_instance = new GameObject("SoundManagerActivity").AddComponent<SoundManagerActivity>();
			ActivityManager.getInstance().register(_instance);
			Activity.moveToActivitiesGroup(_instance);
			ActivityManager.getInstance().addActivityToExceptionList(_instance);
			DontDestroyOnLoad(_instance);
		}
		
		return _instance;
	}

	//------------------------------------------------------------------------------------------------------------------
	
	protected virtual void Awake()
	{
		// The sources must exist before any other method runs, since every public method uses them
		// directly.
		for (int i = 0; i < channelNumber; i++)
		{
			channels[i] = gameObject.AddComponent<AudioSource>();
			ConfigureChannel(channels[i]);
		}
		
		channelMusic1 = gameObject.AddComponent<AudioSource>();
		ConfigureChannel(channelMusic1);
		channelMusic2 = gameObject.AddComponent<AudioSource>();
		ConfigureChannel(channelMusic2);

		rain = (AudioClip) Resources.Load("Sounds/fx/rain");
		waves = (AudioClip) Resources.Load("Sounds/fx/waves");
		canon = (AudioClip) Resources.Load("Sounds/fx/canon");
		broom = (AudioClip) Resources.Load("Sounds/fx/broom");
		fire = (AudioClip) Resources.Load("Sounds/fx/fire");
		photo = (AudioClip) Resources.Load("Sounds/fx/photo");
		bubbles = (AudioClip) Resources.Load("Sounds/fx/bubbles");
		beer = (AudioClip) Resources.Load("Sounds/fx/beer");
		wink = (AudioClip) Resources.Load("Sounds/fx/wink");
		splash = (AudioClip) Resources.Load("Sounds/fx/splash");
		ship = (AudioClip) Resources.Load("Sounds/fx/ship");
		take = (AudioClip) Resources.Load("Sounds/fx/take");
		take2 = (AudioClip) Resources.Load("Sounds/fx/take2");
		jungle = (AudioClip) Resources.Load("Sounds/fx/jungle");
		snore = (AudioClip) Resources.Load("Sounds/fx/snore");
		music = (AudioClip) Resources.Load("Sounds/fx/music");
		grill = (AudioClip) Resources.Load("Sounds/fx/grill");
		drink = (AudioClip) Resources.Load("Sounds/fx/drink");
		fill_cup = (AudioClip) Resources.Load("Sounds/fx/fill_cup");
		toast = (AudioClip) Resources.Load("Sounds/fx/toast");
		closet_door = (AudioClip) Resources.Load("Sounds/fx/closet-door");
		sit = (AudioClip) Resources.Load("Sounds/fx/sit");
		click = (AudioClip) Resources.Load("Sounds/fx/click");
		click2 = (AudioClip) Resources.Load("Sounds/fx/click2");
		enter = (AudioClip) Resources.Load("Sounds/fx/enter");

		StartCoroutine(endIniWait());
	}

	IEnumerator endIniWait()
	{
		yield return new WaitForSeconds(0.5f);
		ini_wait = false;
	}

	//------------------------------------------------------------------------------------------------------------------
	
	public override bool init()
	{
		// The state becomes OPENED only when the base init accepts; a false from it is passed
		// back.
		if (!base.init())
		{
			return false;
		}
		
		setState = State.OPENED;
		
		return true;
	}

	//------------------------------------------------------------------------------------------------------------------
	
	public override bool finish()
	{
		if (!base.finish())
		{
			return false;
		}
		
		setState = State.CLOSED;
		
		return true;
	}

	//------------------------------------------------------------------------------------------------------------------
	
	protected IEnumerator PlaySoundCoroutine(AudioClip audioClip, float delay=0f, bool loop=false, float volume=1f)
	{
		// WaitForSeconds uses scaled time, so setting Time.timeScale to 0 also holds delayed
		// sounds.
		yield return new WaitForSeconds(delay);

		// Takes the lowest-numbered idle channel; a looping effect keeps its channel busy until
		// StopSound or StopAllSounds.
		for (int i=0; i<channelNumber; i++)
		{	
			if (!channels[i].isPlaying)
			{
				channels[i].volume = volume;
				channels[i].clip = audioClip;
		    	channels[i].loop = loop;
				channels[i].Play();
				break;
			}
		}
	}

	//------------------------------------------------------------------------------------------------------------------
	
	protected IEnumerator PlayMusicCoroutine(AudioClip audioClip, float delay=0f, bool loop=false, float volume=1f)
	{
		yield return new WaitForSeconds(delay);

		// Running fades are cancelled first and both flags cleared, because a stopped coroutine
		// never resets its own flag.
		if (fading_channel1 || fading_channel2)
		{
			if (fading_channel1) StopCoroutine(fade_channel1);
			if (fading_channel2) StopCoroutine(fade_channel2);
			fading_channel1 = fading_channel2 = false;
		}

		// If music 1 is idle the clip fades in there and music 2 fades out, otherwise the roles
		// swap; passing the clip already on music 1 therefore crossfades it into music 2.
		if (!channelMusic1.isPlaying)
		{
			channelMusic1.clip = audioClip;
	    	channelMusic1.loop = loop;
	    	fade_channel1 = StartCoroutine(fadeInSound(channelMusic1, volume));
			if (channelMusic2.isPlaying)
			{
				fade_channel2 = StartCoroutine(fadeOutSound(channelMusic2, channelMusic2.volume));
			}
		}
		else
		{
			channelMusic2.clip = audioClip;
	    	channelMusic2.loop = loop;
			fade_channel2 = StartCoroutine(fadeInSound(channelMusic2, volume));
			if (channelMusic1.isPlaying)
			{
				fade_channel1 = StartCoroutine(fadeOutSound(channelMusic1, channelMusic1.volume));
			}
		}
	}

	//------------------------------------------------------------------------------------------------------------------

	protected void ConfigureChannel(AudioSource source)
	{
		// Linear rolloff with minDistance 500 keeps sources within 500 units of the listener at
		// full volume.
		source.rolloffMode = AudioRolloffMode.Linear;
		source.minDistance = 500;
	}
	
	//------------------------------------------------------------------------------------------------------------------
	
	public void PlaySound(AudioClip audioClip, float delay=0f, bool loop=false, float volume=1f)
	{
		// Mute volume
		if (b_sounds_muted)
		{
			// Muted effects still start, at volume 0, and take a channel.
			volume = 0f;
		}

		if (!ini_wait)
		{
			// Each call gets its own coroutine, so several delayed sounds can wait at once and
			// claim channels as their delays end.
			StartCoroutine(PlaySoundCoroutine(audioClip, delay, loop, volume));
		}
	}

	//------------------------------------------------------------------------------------------------------------------
	
	public void StopSound(AudioClip audioClip, bool stopOnlyFirst=true)
	{
		for (int i=0; i<channelNumber; i++)
		{	
			if (channels[i].isPlaying && channels[i].clip == audioClip)
			{
				channels[i].Stop();
			
				// With stopOnlyFirst false every channel playing this clip stops, not only the
				// lowest-numbered one.
				if (stopOnlyFirst)
				{
					break;
				}
			}
		}
	}

	//------------------------------------------------------------------------------------------------------------------
	
	public void PlayMusic(AudioClip audioClip, float delay=0, bool loop=false, float volume=1f)
	{
		// Mute volume
		if (b_music_muted)
		{
			// The clip still plays at volume 0 and occupies a music source.
			volume = 0f;
		}

		StartCoroutine(PlayMusicCoroutine(audioClip, delay, loop, volume));
	}
	
	//------------------------------------------------------------------------------------------------------------------
	
	public void StopMusic(AudioClip audioClip, bool fadeOut=false)
	{
		// Only the first music source holding the clip is affected; with fadeOut it stops once the
		// fade ends.
		if (channelMusic1.isPlaying && channelMusic1.clip == audioClip)
		{
			if (fadeOut)
			{
				fade_channel1 = StartCoroutine(fadeOutSound(channelMusic1, channelMusic1.volume));
			}
			else
			{
				channelMusic1.Stop();
			}
		}
	    else if (channelMusic2.isPlaying && channelMusic2.clip == audioClip)
		{
			if (fadeOut)
			{
				fade_channel2 = StartCoroutine(fadeOutSound(channelMusic2, channelMusic2.volume));
			}
			else
			{
				channelMusic2.Stop();
			}
		}
	}

	//------------------------------------------------------------------------------------------------------------------
	
	public bool IsPlayingMusic (AudioClip audioClip)
	{
		// A clip still fading in or out counts as playing while its source isPlaying.
		if (channelMusic1.isPlaying && channelMusic1.clip == audioClip)
		{
			return true;
		}
		else if (channelMusic2.isPlaying && channelMusic2.clip == audioClip)
		{
			return true;
		}
		
		return false;
	}

	//------------------------------------------------------------------------------------------------------------------
	
	public bool IsPlayingSound (AudioClip audioClip)
	{
		for (int i=0; i<channelNumber; i++)
		{	
			if (channels[i].isPlaying && channels[i].clip == audioClip)
			{
				return true;
			}
		}
	
		return false;
	}
	
	//------------------------------------------------------------------------------------------------------------------
	public void StartSoundFadeOut(AudioClip clip)
	{
		AudioSource source = null;
		// The loop keeps overwriting source, so the highest-numbered matching channel is chosen.
		for (int i=0; i<channelNumber; i++)
		{	
			if (channels[i].isPlaying && channels[i].clip == clip)
			{
				source = channels[i];
			}
		}

		// Fades from volume 1 whatever the current volume; nothing happens if the clip is not
		// playing.
		if (source != null)
			StartCoroutine(fadeOutSound(source, 1));
	}

	//------------------------------------------------------------------------------------------------------------------
	
	public IEnumerator fadeOutSound(AudioSource channel, float startVolume=1f)
	{
		// Flags are set only for the music sources; fading an effect channel leaves them
		// unchanged.
		if (channel == channelMusic1)
		{
			fading_channel1 = true;
		}
		else if (channel == channelMusic2)
		{
			fading_channel2 = true; 
		}

		channel.volume = startVolume; 
		
		// Fade out
		
		while (channel.volume > 0)
		{
			// Volume drops 1.5 per second, so a fade from 1 lasts about 0.67 seconds before Stop.
			channel.volume -= Time.deltaTime * 1.5f;

			if (channel.volume <= 0)
			{
				channel.volume = 0;
			}

			yield return new WaitForEndOfFrame();
		}
		
		channel.Stop();

		if (channel == channelMusic1)
		{
			fading_channel1 = false;
		}
		else if (channel == channelMusic2)
		{
			fading_channel2 = false;
		}
	}

	//------------------------------------------------------------------------------------------------------------------

	IEnumerator fadeInSound(AudioSource channel, float endVolume=1f)
	{
		if (channel == channelMusic1)
		{
			fading_channel1 = true;
		}
		else if (channel == channelMusic2)
		{
			fading_channel2 = true;
		}

		// Restarts playback from silence; with endVolume 0, as when music is muted, the loop is
		// skipped and the clip plays silently.
		channel.volume = 0;
		channel.Play ();

		// Fade in
		while (channel.volume < endVolume)
		{
			// Rises 1 per second, so reaching volume 1 takes about one second.
			channel.volume += Time.deltaTime * 1f;

			if (channel.volume >= endVolume)
			{
				channel.volume = endVolume;
			}

			yield return new WaitForEndOfFrame();
		}

		// The flag clears only when the fade completes.
		if (channel == channelMusic1)
		{
			fading_channel1 = false;
		}
		else if (channel == channelMusic2)
		{
			fading_channel2 = false;
		}
	}

	//------------------------------------------------------------------------------------------------------------------
	
	public void Mute (bool mute)
	{
		if (mute)
		{
			// AudioListener.volume is global, so this silences music and effects alike without
			// touching the mute flags.
			AudioListener.volume = 0f;
		}
		else
		{
			AudioListener.volume = 1f;
		}
	}

	//------------------------------------------------------------------------------------------------------------------
	
	public void MuteMusic(bool mute)
	{
		// Mute volume
		if (mute)
		{
			// Unmuting restores volume 1 even if the track started lower, and a fade still running
			// keeps changing the volume afterwards.
			channelMusic1.volume = 0f;
			channelMusic2.volume = 0f;
		}
		else
		{
			channelMusic1.volume = 1f;
			channelMusic2.volume = 1f;
		}

		// Later PlayMusic calls read this flag and start at volume 0.
		this.b_music_muted = mute;
	}

	//------------------------------------------------------------------------------------------------------------------
	
	public void MuteSounds(bool mute)
	{
		if (mute)
		{
			// Muting stops current effects; unmuting does not restart them.
			StopAllSounds();
		}

		this.b_sounds_muted = mute;
	}

	//------------------------------------------------------------------------------------------------------------------
	
	public void StopAllSounds()
	{
		for (int i=0; i<channelNumber; i++)
		{	
			channels[i].Stop();
		}
	}

	//------------------------------------------------------------------------------------------------------------------
	
	public void StopAllMusic()
	{
		// Stops at once without fades; fade coroutines already running are not stopped.
		channelMusic1.Stop();
		channelMusic2.Stop();
	}
}
