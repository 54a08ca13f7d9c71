using UnityEngine;

/// <summary>
/// Plays the sound effects by their names in Common, at Volume times the volume given, while not muted.
/// </summary>
public class CEffectsPlayer : MonoBehaviour
{
	public static CEffectsPlayer Instance;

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
		DontDestroyOnLoad(gameObject);
	}

	public void Play(string strClipName, float fVolume = 1.0f)
	{
		if (!Mute)
			mAudioSource.PlayOneShot(System.Array.Find(_Clips, c => c.name == strClipName), fVolume);
	}

	public void Stop()
	{
		mAudioSource.Stop();
	}
}
