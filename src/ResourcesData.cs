/*
 * Defines remotely tunable game settings: interstitial pacing, free-cash amounts, prices,
 * promotion timing, score and cash scaling, and on/off switches. Each setting is a static
 * Resource_* holder that InitializeStuff creates with a default, a PlayerPrefs name, a remote key
 * and, for numbers, a clamp range. A holder loads its stored value from PlayerPrefs on its first
 * read. ReadAll later overwrites holders from a key-to-string map, clamping numbers and saving
 * each new value, so the last remote value becomes the starting value on the next launch. Every
 * holder registers itself in its type's static allResources list, and that list is how ReadAll
 * reaches it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

/// <summary>
/// The setting fields are static and stay null until InitializeStuff runs, so reading one earlier
/// throws NullReferenceException.
/// </summary>
public class ResourcesData : SingletonBehaviour<ResourcesData> {


    static public Resource_Int summaryInterestitialInverval;
    static public Resource_Int summaryInterestitialStart;

    static public Resource_Int onStartInterestitialInverval;
    static public Resource_Int onStartInterestitialStart;

    static public Resource_Bool freemoto;

    static public Resource_Float vungleProbability;

    static public Resource_Bool videoAccessChecking;
    static public Resource_Float videoAccessWaitOnLoadTime;

    static public Resource_Int secondFreeCashAmount;
    static public Resource_Int thirdFreeCashAmount;

    static public Resource_Int firstFreeCashAmount;
    static public Resource_Int freeCashParmA;
    static public Resource_Int freeCashParmB;
    static public Resource_Int freeCashParmC;


    static public Resource_Int truckPrice;
    static public Resource_Int cash_for_unlock_next_season;

    static public Resource_Int unlockNextSeasonInfo;

    static public Resource_Float truckPromotionStartMax;
    static public Resource_Float truckPromotionStartMin;
    static public Resource_Int truckPromotionDuration;
    static public Resource_Int truckPromotionInterval;

    static public Resource_Int moreGamesButtonMinSession;
    static public Resource_Int newGameMinSession;

    static public Resource_Float moreGamesButtonProbability;

    static public Resource_Float levelTimeReductionPow;
    static public Resource_Float levelTimeReductionMul;

    static public Resource_Float scoreScale;

    static public Resource_Float cashMultiply;
    static public Resource_Float cashMultiply2;

    static public Resource_Bool halloween;
    static public Resource_Bool fallbackToInd;

    /// <summary>
    /// Prepended to every preffsName, so truckPrice is stored under "ResourcesData_truckPrice".
    /// Changing this prefix orphans values saved under the old names, and the getters then fall
    /// back to the built-in defaults.
    /// </summary>
    protected static readonly string prefix = "ResourcesData_";


    /// <summary>
    /// Must run once per process. Each constructor appends to allResources, so a second call would
    /// add a second holder per setting, and ReadAll would then write each PlayerPrefs entry twice.
    /// </summary>
    protected void InitializeStuff()
    {
        // Arguments are default, preffsName, remote key, min and max. Here the stored name ends
        // with an underscore and the remote key carries a version suffix, and both are matched
        // exactly as written.
        summaryInterestitialInverval = new Resource_Int(3, "summaryInterestitialInverval_", "summary_interestitial_inverval_1.1.9", -100000, 200000);
        summaryInterestitialStart = new Resource_Int(2, "summaryInterestitialStart_", "summary_interestitial_start_1.1.9", -100000, 200000);

        onStartInterestitialInverval = new Resource_Int(3, "onStartInterestitialInverval_", "on_start_interestitial_inverval", -100000, 200000);
        onStartInterestitialStart = new Resource_Int(2, "onStartInterestitialStart_", "on_start_interestitial_start", -100000, 200000);

        freemoto = new Resource_Bool(false, "freemoto", "free_moto");

        vungleProbability = new Resource_Float(0.05f, "vungleProbability", "vungle", -1000, 1000);

        videoAccessChecking = new Resource_Bool(false, "videoAccessChecking", "video_access_checking");
        videoAccessWaitOnLoadTime = new Resource_Float(6, "videoAccessWaitOnLoadTime", "video_access_wait_on_load_time", -1000, 1000);

        secondFreeCashAmount = new Resource_Int(250, "secondFreeCashAmount", "second_free_cash_amount", -100000, 200000);
        thirdFreeCashAmount = new Resource_Int(100, "thirdFreeCashAmount", "third_free_cash_amount", -100000, 200000);

        firstFreeCashAmount = new Resource_Int(500, "firstFreeCashAmount", "first_free_cash_amount", -100000, 200000);
        // preffsName and key differ here: a remote free_cash_parm_a updates the value stored under
        // "ResourcesData_firstFreeCashParmA".
        freeCashParmA = new Resource_Int(20, "firstFreeCashParmA", "free_cash_parm_a", -100000, 200000);
        freeCashParmB = new Resource_Int(3, "firstFreeCashParmB", "free_cash_parm_b", -100000, 200000);
        freeCashParmC = new Resource_Int(31, "firstFreeCashParmC", "free_cash_parm_c", -100000, 200000);

        truckPrice = new Resource_Int(60000, "truckPrice", "truck_price", -100000, 200000);
        cash_for_unlock_next_season = new Resource_Int(10000, "cashForUnlockNextSeason", "cash_for_unlock_next_season", -100000, 200000);
        unlockNextSeasonInfo = new Resource_Int(60000, "unlockNextSeasonInfo", "unlock_next_season_info", -100000, 200000);

        truckPromotionStartMax = new Resource_Float(18, "truckPromotionStartMax", "truck_promotion_start_max", -1000, 1000);
        truckPromotionStartMin = new Resource_Float(12, "truckPromotionStartMin", "truck_promotion_start_min", -1000, 1000);
        truckPromotionDuration = new Resource_Int(12, "truckPromotionDuration", "truck_promotion_duration", -100000, 200000);
        truckPromotionInterval = new Resource_Int(12, "truckPromotionInterval", "truck_promotion_interval", -100000, 200000);

   
        moreGamesButtonProbability = new Resource_Float(0.005f, "moreGamesProbability", "upsight_more_games_button_probability", -1000, 1000);
        moreGamesButtonMinSession = new Resource_Int(300, "moreGamesMinSession", "upsight_more_games_button_min_session", -100000, 200000);
        newGameMinSession = new Resource_Int(300, "newGameMinSession", "new_game_min_session", -100000, 200000);

        levelTimeReductionPow = new Resource_Float(1.3f, "levelTimeReductionPow", "level_time_reduction_pow", -1000, 1000);
        levelTimeReductionMul = new Resource_Float(0.2f, "levelTimeReductionMul", "level_time_reduction_mul", -1000, 1000);

        // Unlike the other floats, this one is clamped to 0.01..10, so a remote 0 or negative
        // value becomes 0.01 and 25 becomes 10.
        scoreScale = new Resource_Float(0.8f, "scoreScale", "score_scale", 0.01f, 10);
        cashMultiply = new Resource_Float(1, "cashMultiply", "cash_multiply", -1000, 1000);
        cashMultiply2 = new Resource_Float(1, "cashMultiply2", "cash_multiply_2", -1000, 1000);

        halloween = new Resource_Bool(false, "halloween", "halloween");
        // Lookups use the stored name and the remote key exactly as written, not the field name.
        fallbackToInd = new Resource_Bool(true, "fallbackToAind", "fallback_to_aind");
    }

    /// <summary>
    /// Holds a boolean with no range; remote text must parse as a boolean.
    /// </summary>
    public class Resource_Bool
    {
        bool _value;

        /// <summary>
        /// Shared by all instances. The constructor is the only place that adds to it, and nothing
        /// here removes from it, so holders stay reachable for the whole process.
        /// </summary>
        public static List<Resource_Bool> allResources = new List<Resource_Bool>();

        public string preffsName;
        public string key;

        public Resource_Bool(bool defaultValue, string preffsName, string key)
        {
            _value = defaultValue;
            this.key = key;
            this.preffsName = preffsName;
            allResources.Add(this);
        }
      
        /// <summary>
        /// False until the first get or set. After that, _value is the source of truth and
        /// PlayerPrefs is only written to, never read again.
        /// </summary>
        bool inicialized = false;

        public bool value
        {
            get
            {
                if (!inicialized)
                {
                    // When no stored entry exists, the constructor default passed as the fallback
                    // is kept.
                    _value = PlayerPrefsX.GetBool(prefix + preffsName, _value);
                    inicialized = true;
                }
                return _value;
            }
            set
            {
                _value = value;
                // Every assignment persists immediately, so a value received from the server is
                // what the next launch reads before its own fetch finishes.
                PlayerPrefsX.SetBool(prefix + preffsName, value);
                inicialized = true;
            }
        }

        void ReadFromString(Dictionary<string, string> json)
        {
            if (json.ContainsKey(key))
            {
                // Convert.ToBoolean on a string accepts only "true" or "false", in any case. Input
                // such as "1" or "yes" throws FormatException, which escapes ReadAll and stops the
                // remaining holders from being read.
                value = Convert.ToBoolean(json[key]);
            }
        }

        public static void ReadAll(Dictionary<string, string> json)
        {
            foreach (var res in allResources)
            {
                res.ReadFromString(json);
            }
        }
    }

    /// <summary>
    /// Holds an integer; remote values are clamped to [min_value, max_value], which defaults to
    /// -100000..200000.
    /// </summary>
    public class Resource_Int
    {
        int max_value;
        int min_value;
        int _value;

        public static List<Resource_Int> allResources = new List<Resource_Int>();

        public string preffsName;
        public string key;

        public Resource_Int(int defaultValue, string preffsName, string key, int min = -100000, int max = 200000)
        {
            _value = defaultValue;
            this.key = key;
            this.preffsName = preffsName;

            max_value = max;
            min_value = min;
            allResources.Add(this);
        }
       
        bool inicialized = false;

        public int value
        {
            get
            {
                if (!inicialized)
                {
                    _value = PlayerPrefs.GetInt(prefix + preffsName, _value);
                    inicialized = true;
                }
                return _value;
            }
            set
            {
                _value = value;
                PlayerPrefs.SetInt(prefix + preffsName, value);
                inicialized = true;
            }
        }

        void ReadFromString(Dictionary<string, string> json)
        {
            if (json.ContainsKey(key))
            {
                // Parsed with the current culture. "12.5" throws FormatException and a number
                // outside the int range throws OverflowException, so clamping only handles
                // in-range numbers, such as 250000 becoming 200000.
                var v = Convert.ToInt32(json[key]);
                value = Mathf.Clamp(v, min_value, max_value);
            }
        }

        public static void ReadAll(Dictionary<string, string> json)
        {
            foreach (var res in allResources)
            {
                res.ReadFromString(json);
            }
        }
    }

    /// <summary>
    /// Holds a float. Its setter is protected, so only Resource_Float and classes derived from it
    /// can assign value, which ReadFromString does here.
    /// </summary>
    public class Resource_Float
    {
        float max_value;
        float min_value;
        float _value;

        public static List<Resource_Float> allResources = new List<Resource_Float>();

        public string preffsName;
        public string key;

        public Resource_Float(float defaultValue, string preffsName, string key, float min = -1000, float max = 1000)
        {
            _value = defaultValue;
            this.key = key;
            this.preffsName = preffsName;

            min_value = min;
            max_value = max;
            allResources.Add(this);
        }
        
        bool inicialized = false;

        public float value
        {
            get
            {
                if (!inicialized)
                {
                    _value = PlayerPrefs.GetFloat(prefix + preffsName, _value);
                    inicialized = true;
                }
                return _value;
            }
            protected set
            {
                _value = value;
                PlayerPrefs.SetFloat(prefix + preffsName, value);
                inicialized = true;
            }
        }

        void ReadFromString(Dictionary<string, string> json)
        {
            if (json.ContainsKey(key))
            {
                // InvariantCulture makes "0.05" parse the same on devices whose locale uses a
                // comma as the decimal separator, where culture-dependent parsing could misread or
                // reject it.
                var v = Convert.ToSingle(json[key], CultureInfo.InvariantCulture);
                // Example: a remote level_time_reduction_pow of "5000" is stored as 1000.
                value = Mathf.Clamp(v, min_value, max_value);
            }
        }

        public static void ReadAll(Dictionary<string, string> json)
        {
            foreach (var res in allResources)
            {
                res.ReadFromString(json);
            }
        }
    }


    /// <summary>
    /// Holds a string with no clamp. InitializeStuff creates none, so its ReadAll only updates
    /// strings constructed elsewhere.
    /// </summary>
    public class Resource_String
    {
        string _value;

        public static List<Resource_String> allResources = new List<Resource_String>();

        public string preffsName;
        public string key;

        public Resource_String(string defaultValue, string preffsName, string key)
        {
            _value = defaultValue;
            this.key = key;
            this.preffsName = preffsName;

            allResources.Add(this);
        }
   
        bool inicialized = false;

        public string value
        {
            get
            {
                if (!inicialized)
                {
                    _value = PlayerPrefs.GetString(prefix + preffsName, _value);
                    inicialized = true;
                }
                return _value;
            }
            set
            {
                _value = value;
                PlayerPrefs.SetString(prefix + preffsName, value);
                inicialized = true;
            }
        }

        void ReadFromString(Dictionary<string, string> json)
        {
            if (json.ContainsKey(key))
            {
                // The raw string is stored as is, including an empty one.
                value = json[key];
            }
        }

        public static void ReadAll(Dictionary<string, string> json)
        {
            foreach (var res in allResources)
            {
                res.ReadFromString(json);
            }
        }
    }
}
