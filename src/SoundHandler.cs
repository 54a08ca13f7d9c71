/*
 * Plays background music and one-shot effects through the AudioSource on the same GameObject, and
 * exposes the started instance through a static Instance. Each play method first checks that
 * PlayerPrefs Sound equals 1, so any other value, including an unset key, keeps it silent. After
 * Start, the source's volume ramps up each frame until it reaches 1.
 */
using UnityEngine;

public class SoundHandler : MonoBehaviour
{
	public AudioClip _AudMenuBGsound;
	public AudioClip _AudGameTune;

	public AudioClip _AudClick;
	public AudioClip _AudPopUp;
	public AudioClip _AudShake;
	public AudioClip _AudDiceSelect;

	public AudioClip[] _AudRoll;

	bool mbSoundAdd = false;

	/// <summary>
	/// Assigned in Start, so Instance is null until the first Start runs, and a later instance
	/// replaces it.
	/// </summary>
	public static SoundHandler mInstance;
	public static SoundHandler Instance
	{
		get{
			return mInstance;
		}
	}


	// Use this for initialization
	void Start ()
	{
		mInstance = this;
		mbSoundAdd = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (mbSoundAdd)
		{
			// Rises by 0.008 per frame; starting from 0, it takes 125 frames to reach full volume.
			gameObject.GetComponent<AudioSource> ().volume += 0.008f;
			if (gameObject.GetComponent<AudioSource>().volume >= 1.0f)
			{
				mbSoundAdd = false;
			}
		}
	}

	public void PauseBackGroundSound()
	{
		gameObject.GetComponent<AudioSource> ().Pause ();
	}

	/// <summary>
	/// iVal 1 picks menu music and 2 the game tune; any other value keeps the current clip. Play is
	/// called only when nothing is already playing, and with sound off the source is stopped.
	/// </summary>
	public void PLayBackGroundSound(int iVal)
	{
		if(PlayerPrefs.GetInt("Sound")==1)
		{
			if(iVal==1)
			{
				gameObject.GetComponent<AudioSource> ().clip = _AudMenuBGsound;
			}
			if(iVal==2)
			{
				gameObject.GetComponent<AudioSource> ().clip = _AudGameTune;
			}
			
			if(!gameObject.GetComponent<AudioSource> ().isPlaying)
			{
				gameObject.GetComponent<AudioSource> ().Play();
			}
		}
		else
		{
			gameObject.GetComponent<AudioSource> ().Stop();
		}
	}

	public void PlayClickSound()
	{
		if(PlayerPrefs.GetInt("Sound")==1)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(_AudClick);
		}
	}

	public void PlayDiceSelectSound()
	{
		if(PlayerPrefs.GetInt("Sound")==1)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(_AudDiceSelect);
		}
	}

	public void PlayRollSound()
	{
		if(PlayerPrefs.GetInt("Sound")==1)
		{
			// The integer overload of Random.Range excludes its upper bound, so every index from 0
			// to Length-1 can be chosen.
			gameObject.GetComponent<AudioSource>().PlayOneShot(_AudRoll[Random.Range(0,_AudRoll.Length)]);
		}
	}

	public void PlayPopUpSound()
	{
		if(PlayerPrefs.GetInt("Sound")==1)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(_AudPopUp);
		}
	}

	public void PlayShakeSound()
	{
		if(PlayerPrefs.GetInt("Sound")==1)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(_AudShake);
		}
	}

}
