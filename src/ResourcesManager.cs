/*
 * Owns the single persistent settings object: the first instance survives scene loads and builds
 * the ResourcesData holders, and any later instance is destroyed. On Start it fetches JSON from
 * url, turns its "defaults" list into a key-to-string map and applies that map to all four holder
 * types. Only then does it set ready and raise OnResourcesUpdated. The two first-initialization
 * flags keep startup state across launches through PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MiniJSON;

public class ResourcesManager : ResourcesData {

    public bool showDebug;
    public string url = "https://config.example/getdata";

    #region Singleton

    #region Object created flag

    static bool objectCreated = false;

    #endregion Object created flag

    #region Callback
    /// <summary>
    /// Starts as an empty delegate, so subscribers can use += without a null check, and invoking it
    /// with no subscribers does nothing.
    /// </summary>
    public static System.Action OnResourcesUpdated = delegate { };
    #endregion



    #endregion Singleton

    #region "It's ready, finilly!"

    /// <summary>
    /// Set only after a successful download, so a network error leaves it false for the rest of the
    /// session.
    /// </summary>
    public static bool ready = false;
    static bool _ready_first_inicialization = false;
    static bool _rfi_inicializad = false;
    /// <summary>
    /// After ready becomes true, the next read stores true permanently, so a later launch reports
    /// true even before its own download finishes.
    /// </summary>
    public static bool ready_first_inicialization
    {
        get
        {
            if (!_rfi_inicializad)
            {
                _ready_first_inicialization = PlayerPrefsX.GetBool(prefix + "ready_first_inicialization", false);
                _rfi_inicializad = true;
            }
            if (!_ready_first_inicialization && ready)
            {                
                _ready_first_inicialization = true;
                PlayerPrefsX.SetBool(prefix + "ready_first_inicialization", true);
            }
            return _ready_first_inicialization;
        }
    }

    #endregion

    #region Prepare

    static bool _first_inicialization = true;
    static bool _fi_inicialized = false;
    /// <summary>
    /// The first read in a process returns the stored flag (true if none is stored) and then writes
    /// false under the same key that ready_first_inicialization uses; later reads return the cached
    /// value.
    /// </summary>
    public static bool first_inicialization
    {
        get
        {
            if (!_fi_inicialized)
            {
                _first_inicialization = PlayerPrefsX.GetBool(prefix + "ready_first_inicialization", true);
                PlayerPrefsX.SetBool(prefix + "ready_first_inicialization", false);
                _fi_inicialized = true;
            }
            return _first_inicialization;
        }
    }

    #endregion
    

    #region Init

    void Awake()
    {
        // objectCreated is static and survives scene loads, so a manager in a later scene is
        // destroyed before InitializeStuff runs, which keeps allResources free of duplicates.
        if (!objectCreated)
        {
            ResourcesData.instance = this;
            objectCreated = true;
            DontDestroyOnLoad(gameObject);
            InitializeStuff();          
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    #endregion Init

    #region Start

    void Start()
    {
        StartCoroutine(GetData());
    }

    #endregion

    #region Get RDM Data

    IEnumerator GetData()
    {
        WWW www = new WWW(url);

        yield return www;

        // On failure nothing is applied: holders keep their stored or built-in values, ready stays
        // false and OnResourcesUpdated is not raised.
        if (www.error != null)
        {
            if (showDebug)
                Debug.Log("Remote Data Manager ERROR: " + www.error);
        }
        else
        {
            var result = Json.Deserialize(www.text) as Dictionary<string, object>;              
            // If the JSON has no "defaults" list, no setting changes, but ready still becomes true
            // and the event still fires.
            if (result != null && result.ContainsKey("defaults") && result["defaults"] is List<object>)                
            {
                Dictionary<string,string> defaults = DeserializeDefaults((List<object>)result["defaults"]);
                ResourcesData.Resource_Bool.ReadAll(defaults);
                ResourcesData.Resource_Int.ReadAll(defaults);
                ResourcesData.Resource_String.ReadAll(defaults);
                ResourcesData.Resource_Float.ReadAll(defaults);
            }
            ready = true;
            if (OnResourcesUpdated != null)
                OnResourcesUpdated();

        }

    }


    Dictionary<string, string> DeserializeDefaults(List<object> rawData)
    {
        var defaults = new Dictionary<string, string>();

        // Each element must be a JSON object. Its entries are read in pairs in enumeration order:
        // the first entry's value is the key and the second entry's value is the setting, so
        // {"name":"truck_price","value":"50000"} yields truck_price mapped to "50000". An odd
        // number of entries throws ArgumentOutOfRangeException, and a key seen twice throws
        // ArgumentException from Add.
        foreach (Dictionary<string, object> data in rawData)
        {
            for (int i = 0; i < data.Count; i += 2)
            {
                defaults.Add(data.ElementAt(i).Value.ToString(), data.ElementAt(i + 1).Value.ToString());
            }
        }

        return defaults;
    }

    /// <summary>
    /// Turns each object into its own string map keyed by the original field names, and logs every
    /// pair when showDebug is set.
    /// </summary>
    private List<Dictionary<string, string>> Deserialize(List<object> inputData)
    {
        var config = new List<Dictionary<string, string>>();

        foreach (Dictionary<string, object> data in inputData)
        {
            var item = new Dictionary<string, string>();
            for (int i = 0; i < data.Count; i++)
            {
                item.Add(data.ElementAt(i).Key, data.ElementAt(i).Value.ToString());
            }
            config.Add(item);
        }

        if (showDebug)
        {
            foreach (var item in config)
            {
                foreach (var kvp in item)
                {
                    Debug.Log(kvp.Key + " : " + kvp.Value);
                }
            }
        }

        return config;
    }

    #endregion Get RDM Data
}
