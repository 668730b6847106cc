/*
 * Enforces alternating play and rest periods for the whole app through one component that survives
 * scene loads, created by Create; the static Lock and Unlock do nothing until it exists. A play
 * timer counts up to the saved maximum play minutes, and on expiry it sets timeIsUp and locks
 * unless isPlayingGame is set. Locking persists the state and start time in PlayerPrefs, stops the
 * play timer, starts a five-minute lock timer and loads the "Lock" scene. When the lock timer
 * expires, Unlock restarts play timing and loads "MainMenu". Time spent in the background counts
 * toward a running lock, and on relaunch a saved lock resumes with the time already elapsed.
 */
using System;
using UnityEngine;

public class ChildTimeLock : MonoBehaviour
{
	/// <summary>
	/// Play-length choices in minutes; here only PLAY_MINUTES1 is read, as the default when no
	/// maximum has been saved.
	/// </summary>
	internal const int PLAY_MINUTES1 = 15; 
	internal const int PLAY_MINUTES2 = 30; 
	internal const int PLAY_MINUTES3 = 60; 

	internal const int REST_MINUTES = 5; 

	const int SECONDS_PER_MINUTE = 60;

	/// <summary>
	/// PlayerPrefs keys: the lock flag is stored as 1 or 0 and the start time as a DateTime string.
	/// </summary>
	internal const string kLockedState = "Locked";
	internal const string kLockStartTime = "LockStartTime";

	/// <summary>
	/// PlayerPrefs key for the play limit, stored in minutes and read by GetPlayTimer and by the
	/// parents-center menu.
	/// </summary>
	internal const string kMaxPlayTime = "MaxPlayTime";

	/// <summary>
	/// Single instance set by Create; Lock and Unlock check it before touching any timer or scene.
	/// </summary>
	private static ChildTimeLock _instance = null;
	
	public static void Create() {
		if (_instance == null) {
			_instance = new GameObject("ChildTimeLock", typeof(ChildTimeLock)).GetComponent<ChildTimeLock>();
			DontDestroyOnLoad (_instance.gameObject);
		}
	}

	/// <summary>
	/// Set when the app is paused and compared with the resume time in OnApplicationPause.
	/// </summary>
	private DateTime _enterBackgroundTime = DateTime.Now;// 进入后台时间

    private YTimer _playTimer = null;   // play timing
    private YTimer _lockTimer = null;   // lock timing

    /// <summary>
    /// Mirrors the kLockedState preference; SaveLockState writes it after each change.
    /// </summary>
    private bool _locked = false;
    
    /// <summary>
    /// Creates the play timer on first use and loads its length at that moment only, so a later
    /// change to kMaxPlayTime needs a LoadMaxPlayTime call to apply.
    /// </summary>
    YTimer GetPlayTimer()
    {
        if (_playTimer == null) {
            _playTimer = new YTimer();
            _playTimer.callbackOnTimesUp = PlayTimeIsUp;
			LoadMaxPlayTime();
        }
        return _playTimer;
    }

    /// <summary>
    /// Creates the lock timer on first use, with a fixed length and LockTimeIsUp as its callback.
    /// </summary>
    YTimer GetLockTimer()
    {
        if (_lockTimer == null) {
            _lockTimer = new YTimer();
			_lockTimer.callbackOnTimesUp = LockTimeIsUp;
            // 5 times 60, so the rest lasts 300 seconds.
            _lockTimer.totalSeconds = REST_MINUTES * SECONDS_PER_MINUTE;
        }
        return _lockTimer;
    }


	// scene is currently parentscenter or lock
	internal static bool currSceneIsParentscenterOrLock = false;

	/// <summary>
	/// Read when play time runs out: while true the lock is put off, and timeIsUp stays set.
	/// </summary>
	internal static bool isPlayingGame = false;
	/// <summary>
	/// Set when play time runs out and cleared by Start and Unlock; the parents-center menu uses it
	/// to show its unlock-now button.
	/// </summary>
	internal static bool timeIsUp = false;


	/// <summary>
	/// Restores a saved lock or starts a new play period.
	/// </summary>
	internal void Start ()
	{
		timeIsUp = false;     //重置时间到允许休息的flag

        LoadLockState();
        
        // 如果上次锁定，开始计时
        if (_locked)
        {
            // Lock also resets the lock timer to zero, so the saved start time must be loaded
            // after it or the elapsed time would be lost.
            Lock();

			// For example, a lock that began two minutes before relaunch resumes at 120 of 300
			// seconds.
			LoadLockStartTime();
        }
        else
        {
            GetPlayTimer().Reset();  // 开始计时
        }
    }
	
	/// <summary>
	/// Advances only the timers that have been created, by real frame time.
	/// </summary>
	private void Update ()
	{
		if (_playTimer != null) {
			_playTimer.UpdateWithDeltaTime(Time.deltaTime) ;
		}

        if (_lockTimer != null) {
            _lockTimer.UpdateWithDeltaTime(Time.deltaTime);
        }
	}

	private void ResetPlayStartTime()
	{
        _playTimer.Reset();
	}

    /// <summary>
    /// Puts the component into the locked state and restarts the rest countdown.
    /// </summary>
    void LockInternal()
    {
		// Writes the start time only when moving from unlocked to locked, so restoring a saved
		// lock in Start keeps its original start.
		if (!_locked) { 
			SaveLockStartTime() ;
		}
        
		_locked = true;
        SaveLockState() ;

        if (_playTimer != null)
        {
            _playTimer.active = false;
        }

        YTimer lockTimer = GetLockTimer();
        lockTimer.active = true;
        lockTimer.Reset();
    }

    /// <summary>
    /// Ends the rest period and starts a new play period from zero.
    /// </summary>
    void UnlockInternal()
    {
        _locked = false;
        SaveLockState() ;
        
        if (_lockTimer != null)
        {
            _lockTimer.active = false;
        }

        YTimer playTimer = GetPlayTimer();
        playTimer.active = true;
        playTimer.Reset();
    }


    /// <summary>
    /// Runs when the app goes to or comes back from the background.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        // Store pause time.
        DateTime now = DateTime.Now; 
    
        if (paused)
        {
            _enterBackgroundTime = now;
        }
        else
        {
            // Background time since the last pause.
            TimeSpan timeBackground = now - _enterBackgroundTime;
            if (_locked)
            {
                // if before 'locked', continue lock.
                if (_lockTimer != null)
                {
                    // For example, 120 seconds passed before pausing and 200 seconds away gives
                    // 320, at least 300, so the next Update unlocks.
                    _lockTimer.SetPassedSeconds(_lockTimer.GetPassedSeconds() + (float)(timeBackground.TotalSeconds));
                }
            }
            else
            {
                // Five or more minutes away while unlocked counts as a rest, so the play period
                // starts over.
                if (_playTimer != null && timeBackground.TotalMinutes >= REST_MINUTES)
                {
                    _playTimer.Reset();
                }
            }
        }
    }

    /// <summary>
    /// Does nothing until Create has run.
    /// </summary>
    public static void Lock()
    {
        if (_instance != null)
        {
            _instance.LockInternal();

			// Loads the lock scene every time it is called, including from Start when a lock is
			// restored.
			Application.LoadLevel("Lock") ;
        }
    }

    /// <summary>
    /// Does nothing until Create has run.
    /// </summary>
    public static void Unlock()
    {
        if (_instance != null)
        {
            _instance.UnlockInternal();
			// Cleared after UnlockInternal so the new play period starts with no pending expiry.
			timeIsUp = false ;
            Application.LoadLevel("MainMenu");
        }
    }

    public delegate void TimerCallBack();

    // Delegations.

    static void PlayTimeIsUp()
    {
		// The play timer stays active and over its limit, so it calls this each frame; once
		// isPlayingGame becomes false, the next frame locks.
		timeIsUp = true ;
		if (isPlayingGame) {
			return ;
		}
		Lock() ;
    }


    
    /// <summary>
    /// Lock timer callback; Unlock deactivates the lock timer, so it stops firing.
    /// </summary>
    static void LockTimeIsUp()
    {
        Unlock();
    }

    // Save Load.
	public void LoadMaxPlayTime(){
		// Defaults to 15 minutes when nothing is saved, giving 900 seconds; a saved 30 gives 1800.
		int maxMinutes = PlayerPrefs.GetInt(kMaxPlayTime, PLAY_MINUTES1);
        _playTimer.totalSeconds = maxMinutes * SECONDS_PER_MINUTE ;
	}

    void LoadLockState()
    {
        // Any value other than 1, including a missing key, reads as unlocked.
        int iLocked = PlayerPrefs.GetInt(kLockedState, 0);
        if (iLocked ==  1)
        {
            _locked = true;
        }
        else
        {
            _locked = false;
        }
    }

    void SaveLockState()
    {
        int iLocked = this._locked ? 1 : 0;
        PlayerPrefs.SetInt(kLockedState, iLocked);
    }

    void LoadLockStartTime()
    {
        DateTime now = DateTime.Now;

        // When a start time is stored, the time since then becomes the lock timer's progress;
        // otherwise the timer keeps its current value.
        string lockStr = PlayerPrefs.GetString(kLockStartTime, null);
        if (lockStr != null)
        {
            DateTime lockDate = Convert.ToDateTime(lockStr);
            TimeSpan timeDiff = now - lockDate;
            GetLockTimer().SetPassedSeconds((float)timeDiff.TotalSeconds);
        }
    }
    
    void SaveLockStartTime()
    {
        DateTime now = DateTime.Now;
        // Stored with the default DateTime string format and parsed back with Convert.ToDateTime
        // in LoadLockStartTime.
        PlayerPrefs.SetString(kLockStartTime, now.ToString());
    }

    // Private Class.
    /// <summary>
    /// YTimer.
    /// </summary>
    class YTimer
    {
        /// <summary>
        /// Length in seconds; the callback fires once passed time reaches it.
        /// </summary>
        public float totalSeconds = 0f;
        private float _passedSeconds = 0f;
        public bool active = true;

        public TimerCallBack callbackOnTimesUp = null;

        public float GetPassedSeconds()
        {
            return _passedSeconds;
        }

        public void SetPassedSeconds(float passed)
        {
            _passedSeconds = passed;
        }

        public void Reset()
        {
            _passedSeconds = 0;
        }

        /// <summary>
        /// When inactive, neither the time nor the callback advances.
        /// </summary>
        public void UpdateWithDeltaTime(float deltaTime)
        {
            if (!active)
            {
                return;
            }

            _passedSeconds += deltaTime;
            // There is no one-shot guard: while active and at or past the limit, the callback runs
            // on every update.
            if (_passedSeconds >= totalSeconds)
            {
                if (callbackOnTimesUp != null)
                {
                    callbackOnTimesUp();
                }
            }
        }
    }
}
