using UnityEngine;

/// <summary>
/// Plays effects and music. A null clip stops that channel.
/// </summary>
public class NewSoundMgr : MonoBehaviour
{
	public static NewSoundMgr instance;

	public AudioSource efxSource;
	public AudioSource musicSource;

	void Awake()
	{
		instance = this;
	}

	public void PlaySingle(AudioClip clip)
	{
		Play(efxSource, clip, false);
	}

	public void PlayBgm(AudioClip clip)
	{
		Play(musicSource, clip, true);
	}

	void Play(AudioSource source, AudioClip clip, bool loop)
	{
		source.Stop();
		source.clip = clip;
		source.loop = loop;
		if (clip != null)
		{
			source.Play();
		}
	}
}
