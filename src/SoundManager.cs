/*
 * Holds the sound on/off setting in the static id (0 on, 1 off), persists it under "sound_on" and
 * pushes it to each car's CarSound. Checkpoint sounds rise in pitch with each call, while Update
 * decays the boost.
 */
using UnityEngine;

public class SoundManager : SingletonBehaviour<SoundManager>
{

    public class Play
    {
        public static float CheckPointLerp = 1f;
        public static void Checkpoint()
        {
            if (id == 1) return;
            CheckPointLerp += 0.1f;
            // Starting from 1, the first call gives pitch 2.1, and quick successive calls push it
            // higher.
            SingletonBehaviour<SoundManager>.Instance.Checkpoint_source.pitch = 1 + CheckPointLerp;
            SingletonBehaviour<SoundManager>.Instance.Checkpoint_source.Play();
        }
    }

    public static int id = 0;
    public AudioSource Checkpoint_source;
    void Awake()
    {
        // Loads before ChangeMode so the saved setting is applied at startup.
        Load();
        CarSound.setuped = true;
        ChangeMode();
    }

    public static void Save()
    {
        PlayerPrefs.SetInt("sound_on", id);
    }

    public static void Load()
    {
        id = PlayerPrefs.GetInt("sound_on", 0);
    }

    public static void ChangeMode()
    {
        if (id == 0)
            CarSound.active = true;
        else
            CarSound.active = false;

        // Every car's carControl must carry a CarSound component.
        foreach (Car c in SingletonBehaviour<CarsContainer>.Instance.cars)
        {
            c.carControl.gameObject.GetComponent<CarSound>().Switch();
        }
    }

    void Update()
    {
        // Each frame moves the boost a fraction Time.deltaTime toward 0 (about 1.7% per frame at
        // 60 fps), so spaced-out calls fall back toward pitch 1.
        Play.CheckPointLerp = Mathf.Lerp(Play.CheckPointLerp, 0, Time.deltaTime);
    }
}
