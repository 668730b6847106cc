/*
 * Plays a model's voice clips and click animation through three lazily created AudioClipListPlayer
 * components that share the one AudioSource added in Start. The name list plays at start unless
 * noPlaySoundOnStart is set, PlayBaike toggles the baike list, and the click list follows the pose
 * pulse; starting one list stops the others. When the baike or click list stops, ListPlayerDidStop
 * either notifies baikeDidStopDelegate or re-enables clicks.
 */
using System;
using System.Collections;
using UnityEngine;

public class ModelControl : MonoBehaviour
{
    /// <summary>
    /// Raised when the baike list stops, or when this object is destroyed while the baike list is
    /// playing.
    /// </summary>
    public delegate void BaikeDidStop(ModelControl mc);

    public AudioClip modelName;
    public AudioClip modelNameEn;
    public AudioClip modelYell;

    public AudioClip modelIntroduction;

    public AudioClip modelDescription;
    public GameObject Environment;

    public Animator anim;

    public bool noPlaySoundOnStart;
    public bool showCreatEffect;

    public BaikeDidStop baikeDidStopDelegate;

    private AudioSource audioSource;

    private AudioClipListPlayer chineseAndEnglishList;
    private AudioClipListPlayer baikeList;
    private AudioClipListPlayer clickAnimationList;


    /// <summary>
    /// Blocks restarting the click sequence; cleared only when the click list reports that it
    /// stopped.
    /// </summary>
    private bool playingClickAnimation;

    /// <summary>
    /// Lazily adds a player for the Chinese then English name clips; no stop callback is attached
    /// to it.
    /// </summary>
    AudioClipListPlayer GetChineseAndEnglishList()
    {
        if (chineseAndEnglishList == null)
        {
            chineseAndEnglishList = gameObject.AddComponent<AudioClipListPlayer>();
            if (chineseAndEnglishList)
            {
                chineseAndEnglishList.audioSource = audioSource;
                chineseAndEnglishList.clips = new AudioClip[] { modelName, modelNameEn };
            }
        }
        return chineseAndEnglishList;
    }

    AudioClipListPlayer GetBaikeList()
    {
        if (baikeList == null)
        {
            baikeList = gameObject.AddComponent<AudioClipListPlayer>();
            if (baikeList)
            {
                baikeList.audioSource = audioSource;
                if (modelDescription != null)
                {
                    baikeList.clips = new AudioClip[] { modelIntroduction, modelDescription };
                }
                else
                {
                    baikeList.clips = new AudioClip[] { modelIntroduction };
                }

                baikeList.playerDidStopDelegate = ListPlayerDidStop;
            }
        }
        return baikeList;
    }

    AudioClipListPlayer GetClickAnimationList()
    {
        if (clickAnimationList == null)
        {
            clickAnimationList = gameObject.AddComponent<AudioClipListPlayer>();
            if (clickAnimationList)
            {
                clickAnimationList.audioSource = audioSource;
                // The yell plays first when present, followed by both name clips.
                if (modelYell != null)
                {
                    clickAnimationList.clips = new AudioClip[] { modelYell, modelName, modelNameEn };
                }
                else
                {
                    clickAnimationList.clips = new AudioClip[] { modelName, modelNameEn };
                }
                clickAnimationList.playerDidStopDelegate = ListPlayerDidStop;
            }
        }
        return clickAnimationList;
    }

    void Start()
    {
        // Created before any list, because each list copies this reference when it is first built.
        audioSource = gameObject.AddComponent<AudioSource>();
        if (!noPlaySoundOnStart)
        {
            GetChineseAndEnglishList().Play();
        }

        if (showCreatEffect)
        {
            CreatHalo();
        }
    }

    void CreatHalo()
    {
        GameObject halo = (GameObject)Instantiate(Resources.Load("halo"));
        if (halo != null)
        {

            halo.transform.parent = gameObject.transform.parent;
            halo.transform.localEulerAngles = Vector3.zero;
            halo.transform.localPosition = Vector3.zero;
            halo.transform.localScale = Vector3.one;
        }
        else
        {
            Debug.LogError("找不到预制体halo");
        }
    }
    void OnDestroy()
    {
        // Reports a narration cut short by destruction, so the delegate still hears that the baike
        // ended.
        if (IsPlayingBaike() && baikeDidStopDelegate != null)
        {
            baikeDidStopDelegate(this);
        }
    }

    public bool IsPlayingBaike()
    {
        // baikeList stays null until GetBaikeList first runs, so before then narration never
        // counts as playing.
        if (baikeList)
        {
            return baikeList.IsPlaying();
        }
        return false;
    }

    public void PlayBaike()
    {
        Debug.Log("flage1");
        // Acts as a toggle: a call while the narration plays stops it; otherwise the other lists
        // are silenced first so only one uses the shared source.
        if (GetBaikeList().IsPlaying())
        {
            GetBaikeList().Stop();
            Debug.Log("flage2");
        }
        else
        {
            if (chineseAndEnglishList)
                chineseAndEnglishList.Stop();
            if (clickAnimationList)
                clickAnimationList.Stop();
            GetBaikeList().Play();
            Debug.Log("flage3");
        }
    }

    public void PlayClickAnimation()
    {
        if (!playingClickAnimation)
        {
            playingClickAnimation = true;
            if (chineseAndEnglishList)
                chineseAndEnglishList.Stop();
            if (baikeList)
                baikeList.Stop();
            StartCoroutine(ClickAnimationCoroutine());
        }
    }

    IEnumerator ClickAnimationCoroutine()
    {
        // Holds pose true for a single frame, giving the animator a brief pulse, then starts the
        // yell and name clips.
        anim.SetBool("pose", true);
        yield return new WaitForEndOfFrame();
        anim.SetBool("pose", false);

        GetClickAnimationList().Play();
    }

    public void PlayChineseSound()
    {
        PlayClip(modelName);
    }

    public void PlayEnglishSound()
    {
        PlayClip(modelNameEn);
    }

    void PlayClip(AudioClip clip)
    {
        PlayClip(clip, true);
    }

    /// <summary>
    /// A null clip does nothing; otherwise all three lists are stopped before the clip takes over
    /// the shared AudioSource.
    /// </summary>
    private void PlayClip(AudioClip clip, bool interruptBaike)
    {
        if (clip)
        {
            StopAllList();
            audioSource.clip = clip;
            audioSource.Play();
        }
    }

    private void StopAllList()
    {
        if (chineseAndEnglishList)
        {
            chineseAndEnglishList.Stop();
        }
        if (clickAnimationList)
        {
            clickAnimationList.Stop();
        }
        if (baikeList)
        {
            baikeList.Stop();
        }
    }

    /// <summary>
    /// Tells the lists apart by reference, since the baike and click lists share this callback.
    /// </summary>
    void ListPlayerDidStop(AudioClipListPlayer player)
    {
        if (player == baikeList)
        {
            if (baikeDidStopDelegate != null)
            {
                baikeDidStopDelegate(this);
            }
        }
        else if (player == clickAnimationList)
        {
            playingClickAnimation = false;
        }
    }

    public void SetEnvironmentVisible(bool visible)
    {
        if (Environment != null)
        {
            Environment.SetActive(visible);
        }
    }

    public void PutModelAtCenter()
    {
        // Moves the parent, not this object, to its local origin with zero rotation.
        transform.parent.localPosition = Vector3.zero;
        transform.parent.localEulerAngles = Vector3.zero;
    }
}
