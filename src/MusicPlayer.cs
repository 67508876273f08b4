using UnityEngine;

public class MusicPlayer : MonoBehaviour {

	public static MusicPlayer Instance;
	public static bool Enabled = true;

	void Awake ()
	{
		Instance = this;
	}

	// The background music is the AudioSource on this GameObject
	void Start ()
	{
		if(Enabled)
		{
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().Play();
		}
	}
}
