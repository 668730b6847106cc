using UnityEngine;

/// <summary>
/// Plays button and scene sounds on one AudioSource that lasts across scenes.
/// </summary>
public static class SoundPlayer
{
	static AudioSource source;
	
	public static void Play(AudioClip clip)
	{
		if (!source)
		{
			GameObject go = new GameObject("SoundPlayer");
			Object.DontDestroyOnLoad(go);
			source = go.AddComponent<AudioSource>();
		}
		
		if (clip != null)
			source.PlayOneShot(clip);
	}
}
