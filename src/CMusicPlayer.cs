using UnityEngine;

/// <summary>
/// Plays one tune at a time, in a loop, by its name in Common.
/// </summary>
public class CMusicPlayer : MonoBehaviour
{
	public static CMusicPlayer Instance;

	public AudioClip[] _Clips;

	AudioSource mAudioSource;

	public bool Mute { get; set; }

	public float Volume
	{
		get { return mAudioSource.volume; }
		set { mAudioSource.volume = value; }
	}

	void Awake()
	{
		Instance = this;
		mAudioSource = GetComponent<AudioSource>();
		mAudioSource.loop = true;
		DontDestroyOnLoad(gameObject);
	}

	public void Play(string strClipName)
	{
		mAudioSource.clip = System.Array.Find(_Clips, c => c.name == strClipName);
		if (!Mute)
			mAudioSource.Play();
	}

	public void Stop()
	{
		mAudioSource.Stop();
	}

	public void Pause()
	{
		mAudioSource.Pause();
	}

	public void Resume()
	{
		mAudioSource.Play();
	}
}
