/*
 * Keeps one persistent background-music player across scene loads, with static calls that switch
 * to menu music at volume 0.2, to running-bunny music at full volume, or stop playback. The first
 * instance to wake becomes the singleton, and later copies remove themselves, so only its
 * serialized clips and source are used. With no instance, each call just logs a message.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{

    [SerializeField]
    private AudioClip menuMusic;
    [SerializeField]
    private AudioClip runningBunnyMusic;
    [SerializeField]
    private AudioSource source;
    private static MusicPlayer instance = null;
    protected virtual void Awake()
    {
        if (instance == null)
        {
            instance = this;
            // Passing the component still keeps its whole GameObject, and so the AudioSource,
            // alive across scene loads.
            DontDestroyOnLoad(this);
        }
        else
        {
            // Only the duplicate component is destroyed; its GameObject and any AudioSource on it
            // remain.
            Destroy(this);
            return;
        }
    }
    protected virtual void Start()
    {
        PlayMenuMusic();
    }

    public static void PlayMenuMusic()
    {
        if (instance != null)
        {
            if (instance.source != null)
            {
                instance.source.Stop();
                instance.source.clip = instance.menuMusic;
                instance.source.volume = 0.2f;
                instance.source.Play();
            }
        }
        else
        {
            Debug.Log("从MainMenu场景启动才有背景音乐");
        }
    }

    public static void PlayRunningBunnyMusic()
    {
        if (instance != null)
        {
            if (instance.source != null)
            {
                instance.source.Stop();
                instance.source.clip = instance.runningBunnyMusic;
                instance.source.volume = 1f;
                instance.source.Play();
            }
        }
        else
        {
            Debug.Log("从MainMenu场景启动才有背景音乐");
        }
    }

    public static void Stop()
    {
        if (instance != null)
        {
            if (instance.source != null)
            {
                instance.source.Stop();
            }
        }
        else
        {
            Debug.Log("从MainMenu场景启动才有背景音乐");
        }
    }
}
