/*
 * Keeps a static name-to-clip table loaded from Resources/Sounds in Awake, so the static PlaySound
 * overloads work once Awake has run. A name with no exact match is resolved to a random clip whose
 * name contains it. A forced play mutes the music player for the clip's length, and Update unmutes
 * it. Looped sounds each get their own AudioSource, created once per name and reused.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundPlayer : MonoBehaviour {

	public static SoundPlayer instance;
	static Dictionary<string, AudioClip> sounds;
	static Dictionary<string, AudioSource> soundsLooped;

	public static bool Enabled = true;
	private static bool muteMusicMode = false;
	private static float muteMusic;
		
	void Awake ()
	{
		instance = this;
		
		sounds = new Dictionary<string, AudioClip>();
		soundsLooped = new Dictionary<string, AudioSource>();
		
		LoadSounds();
	}
	
	void LoadSounds()
	{
		Object[] soundList = Resources.LoadAll("Sounds");
			
		foreach(Object o in soundList)
		{
			// Every asset under Sounds must be an AudioClip, or this cast throws. When names
			// repeat, the first clip loaded wins.
			AudioClip clip = (AudioClip)o;
			if(!sounds.ContainsKey(clip.name))
			{
				sounds.Add(clip.name, clip);
			}
		}
	}

	void Update()
	{
		if(MusicPlayer.Enabled && muteMusicMode)
		{
			// With time paused, deltaTime is 0 and the countdown would never advance, so time is
			// restarted while the mute lasts.
			if(Time.deltaTime == 0)
			{
				Time.timeScale = 1; 				
			}
			if(muteMusic > 0)
				muteMusic -= Time.deltaTime;
			else
			{
				// When the countdown ends, time is set to 0 and the music is unmuted.
				Time.timeScale = 0;
				MusicPlayer.Instance.GetComponent<AudioSource>().mute = false;
				muteMusicMode = false;
			}
		}
	}

	/// <summary>
	/// Returns true only when this call started playback. The name must be an exact clip name:
	/// unlike PlaySound, no partial match is tried.
	/// </summary>
	public bool PlayLoopSound(string name)
	{
		if(Enabled)
		{
			if(!soundsLooped.ContainsKey(name))
			{
				soundsLooped.Add(name, gameObject.AddComponent<AudioSource>());
				soundsLooped[name].clip = sounds[name];
				soundsLooped[name].loop = true;
				soundsLooped[name].Play();
				return true;
			}
			else if(!soundsLooped[name].isPlaying)
			{
				soundsLooped[name].loop = true;
				soundsLooped[name].Play();
				return true;
			}
			return false;
		}
		return false;
	}

	public static void PlaySound(string name, bool forced, Vector3 point)
	{
		if(Enabled)
		{
			if(!sounds.ContainsKey(name))
			{
				// Treats the name as a substring, e.g. "Hit" may pick "Hit1" or "Hit2".
				name = GetRandomSound(name);
			}
			if(forced)
			{
				Time.timeScale = 1f;
				muteMusicMode = true;
				muteMusic = sounds[name].length;
				MusicPlayer.Instance.GetComponent<AudioSource>().mute = true;
			}
			try
			{
				AudioSource.PlayClipAtPoint(sounds[name], Vector3.zero);
			}
			catch(UnityException e)
			{
				Debug.Log("No sound founded: "+name+"\n"+e.StackTrace);
			}
		}
	}

	public static void PlaySound(string name, bool forced)
	{
		PlaySound(name, forced, Vector3.zero);
	}

	public static void PlaySound(string name, Vector3 point)
	{
		PlaySound(name, false, point);
	}

	public static void PlaySound(string name)
	{
		PlaySound(name, false, Vector3.zero);
	}

	static string GetRandomSound(string name)
	{
		List<string> ListOfSounds = new List<string>();
		
		foreach(KeyValuePair<string, AudioClip> pair in sounds)
		{
			if(pair.Key.Contains(name))
			{
				ListOfSounds.Add(pair.Key);
			}
		}
		
		// Scales Random.value by the match count and truncates: with 3 matches, 0.5 gives index 1.
		return ListOfSounds[(int)(Random.value*ListOfSounds.Count)];
	}
}
