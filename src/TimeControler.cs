/*
 * Manages the time-shift meter, which drains by scaled frame time while Time.timeScale is 0.3 and
 * refills slowly over wall-clock time, including time the app was closed. Its static state is
 * loaded in Start, refilled and periodically saved by a coroutine, and also saved on purchases and
 * video rewards. Capacity is 5 times the larger multiplier, and an unlimited flag makes the meter
 * always read full. A one-use extra-time credit rewinds the gameplay timer.
 */
using UnityEngine;
using System.Collections;
using System;

public class TimeControler : MonoBehaviour
{
    /// <summary>
    /// Refill per wall-clock second: one unit takes 480 seconds (8 minutes), so an empty 5-unit
    /// meter fills in about 40 minutes.
    /// </summary>
    public static float RespawnTimeScale = (1 / 480f);

    public static float pernament_time_shift_multiplier = 1;
    public static float temporary_time_shift_multiplier = 1;

    private float TimeRefresh;

    public static void GetExtraTime()
    {
        extra_time = true;
        PlayerPrefsX.SetBool("extra_time", extra_time);
    }

    public static bool ConsumeExtraTime(bool renew = false)
    {
        // With renew, the rewind is applied without needing the stored credit and without clearing
        // it.
        if(!extra_time && !renew) return false;
        // Removes 3 seconds' worth of the normalized timer: with time_for_gameplay at 60, 0.05 is
        // subtracted and the result is clamped at 0.
        float percent = 3f / Timer.Instance.time_for_gameplay;
        Timer.Instance.time = Mathf.Clamp01(Timer.Instance.time - percent);
        if(!renew)
        {
            extra_time = false;
            PlayerPrefsX.SetBool("extra_time", extra_time);
        }
        return true;
    }

    public static float time_shift_multiplier
    {
        get
        {
            // A temporary boost only matters while it is above the permanent multiplier.
            return Mathf.Max(pernament_time_shift_multiplier, temporary_time_shift_multiplier);
        }
    }

    public static void BuyPernamentMultiplayer(float value)
    {
        // Never lowers the stored multiplier, so buying a smaller value keeps the current one.
        pernament_time_shift_multiplier = Mathf.Max(value, pernament_time_shift_multiplier);
        Save();
    }

    public static bool extra_time = false;

    static bool unlimited_time_shift_loaded = false;
    static bool _unlimited_time_shift;
    public static bool unlimited_time_shift
    {
        get
        {
            // Read from PlayerPrefs once and then cached; the setter writes through and marks the
            // value as loaded.
            if(!unlimited_time_shift_loaded)
            {
                _unlimited_time_shift = PlayerPrefsX.GetBool("unlimited_ts", false);
                unlimited_time_shift_loaded = true;
            }
            return _unlimited_time_shift;
        }
        set
        {
            _unlimited_time_shift = value;
            PlayerPrefsX.SetBool("unlimited_ts", value);
            unlimited_time_shift_loaded = true;
        }
    }

    public static DateTime FirstTimeApplicationLoaded
    {
        get
        {
            // The first read stores the current moment behind a flag key, and later reads return
            // that stored moment.
            if(PlayerPrefs.GetInt("iftal", 0) == 0)
            {
                PlayerPrefs.SetInt("iftal", 1);
                PlayerPrefs.SetString("ftal", DateTime.Now.ToBinary().ToString());
                return DateTime.Now;
            }
            else
            {
                return DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("ftal")));
            }
        }
        private set
        {
        }
    }

    public static void OnEarnedByVideo(float amount = 5)
    {
        // Goes through the clamped setter, so any part of the reward beyond capacity is lost.
        timeShift += amount;
        Save();
    }

    static float _timeShift;
    public static float timeShift
    {
        get
        {
            // Unlimited users always read full capacity, while the stored value underneath can
            // still change.
            if(unlimited_time_shift) return max_unormalized_time;
            else return _timeShift;
        }
        set
        {
            // Clamped to the range 0 to capacity: with a multiplier of 1, setting 7 stores 5.
            _timeShift = Mathf.Clamp(value, 0, max_unormalized_time);
        }
    }

    public static float max_unormalized_time
    {
        get
        {
            return 5 * time_shift_multiplier;
        }
    }

    public static float normalized_timeShift
    {
        get
	    {
            // Fraction of capacity: 2.5 out of 5 gives 0.5.
            return (timeShift / max_unormalized_time);
	    }
    }

    // Use this for initialization
    void Start()
    {
        // Load runs before the first UI update, so the event sees the restored values.
        Load();
        EventDispatcherMainMenu.Instance.OnUpdate((int)EventMainMenuId.TIMESHIFT);
        StartCoroutine(RespawnAndSaveForSomeTime());
    }

    public static void Load()
    {
        extra_time = PlayerPrefsX.GetBool("extra_time", false);
        pernament_time_shift_multiplier = PlayerPrefs.GetFloat("p_t_s_m", 1);
        // The multiplier is loaded before this line because the timeShift setter clamps to a
        // capacity derived from it.
        timeShift = PlayerPrefs.GetFloat("ts", 5);
        // With no saved time, the first-launch moment is used, so offline refill counts from then.
        // Being away 24 minutes adds 1440 / 480 = 3 units.
        DateTime lastTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("ltts", FirstTimeApplicationLoaded.ToBinary().ToString())));
        TimeSpan dif = DateTime.Now - lastTime;
        timeShift += (float)(dif.TotalSeconds * RespawnTimeScale);
    }

    public static void Save()
    {
        PlayerPrefs.SetFloat("p_t_s_m", pernament_time_shift_multiplier);
        // Saves the value read through the getter, so unlimited users store full capacity.
        PlayerPrefs.SetFloat("ts", timeShift);
        PlayerPrefs.SetString("ltts", DateTime.Now.ToBinary().ToString());
    }

    public static bool timeShiftOn
    {
        get
        {
            // Exact float comparison with the value TimeShiftOnOff sets, so any other scale reads
            // as off.
            return Time.timeScale == 0.3f;
        }
    }

    public static void TimeShiftOnOff()
    {
        // Switches 1 to 0.3 and any other nonzero scale back to 1; a scale of 0 is left unchanged.
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0.3f;
        }
        else if(Time.timeScale != 0f)
        {
            Time.timeScale = 1;
        }
    }

    public static float TimeToRespawn
    {
        get
        {
            // Real seconds until the meter is full: an empty 5-unit meter gives 5 × 480 = 2400.
            return (max_unormalized_time - timeShift) / RespawnTimeScale;
        }
    }

    IEnumerator RespawnAndSaveForSomeTime()
    {
        float timeSpan = 0;
        while (true)
        {
            // WaitForSeconds uses scaled time, so at a time scale of 0.3 each tick lasts about 3.3
            // real seconds.
            yield return new WaitForSeconds(1);
            timeSpan += 1;
            
            EventDispatcherMainMenu.Instance.OnUpdate((int)EventMainMenuId.TIMESHIFT);

            // Adds one second's refill per tick, and saves every fifth tick because timeSpan must
            // exceed 4.
            timeShift += 1 * RespawnTimeScale;

            if (timeSpan > 4)
            {
                Save();
                timeSpan = 0;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (timeShiftOn)
        {
            timeShift -= Time.deltaTime;
            // Ends slow motion once the meter is empty; the setter has already clamped the value
            // at 0.
            if (timeShift <= 0) Time.timeScale = 1;
        }
    }
}
