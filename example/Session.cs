using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Unity's part of a run: builds the scene, runs the frame loop at 1/30 s, and feeds it the player's
/// touches and tilt. Commands (one a line): tap NAME, wait SECONDS, drive VX VZ, tilt X, screen.
/// </summary>
public class Session
{
    public const float FrameTime = 1f / 30;

    public readonly SceneBuilder Scene;

    /// <summary>Builds the scene and runs its first second (the game starts and shows its main menu).
    /// The config url is configUrl, else the CONFIG_URL setting, else the code's own.</summary>
    public Session(string configUrl = null)
    {
        Scene = SceneBuilder.Build(configUrl ?? Environment.GetEnvironmentVariable("CONFIG_URL"));
        Wait(1);
    }

    public void Frame()
    {
        Engine.Frame(FrameTime);
    }

    public void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
            Frame();
    }

    /// <summary>
    /// A finger put down on the object's screen point for one frame and lifted the next. False, with a
    /// line saying why, when there is no such object or the camera does not see it.
    /// </summary>
    public bool Tap(string name)
    {
        GameObject go = Scene.Find(name);
        if (go == null)
            return Say("no object named " + name);
        if (!OnScreen(go))
            return Say(name + " is not on the screen");
        Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
        Input.touches = new[] { new Touch(0, p, TouchPhase.Began) };
        Frame();
        Input.touches = new[] { new Touch(0, p, TouchPhase.Ended) };
        Frame();
        Input.touches = new Touch[0];
        return true;
    }

    /// <summary>The physics' part: the current car's velocity, in world x and z.</summary>
    public void Drive(float vx, float vz)
    {
        CurrentCar.rigidBody.velocity = new Vector3(vx, 0, vz);
    }

    public void Tilt(float x)
    {
        Input.acceleration = new Vector3(x, 0, 0);
    }

    /// <summary>
    /// What the player sees: the screen, the buttons and texts in the camera's view (active ones), the
    /// other things in view with their material (cash, score and the time-shift meter are texts in view),
    /// and while driving the gameplay's score, clock and car.
    /// </summary>
    public string Screen()
    {
        CameraMenuParametrs current = CameraManager.instance.currentCamera;
        StringBuilder buttons = new StringBuilder(), texts = new StringBuilder(), shows = new StringBuilder();
        foreach (GameObject go in Scene.Objects)
        {
            if (!OnScreen(go)) continue;
            TextMesh text = go.GetComponent<TextMesh>();
            string label = text != null && text.text != "" ? " \"" + text.text + "\"" : "";
            if (go.GetComponent<Touchable>() != null || go.layer == SceneBuilder.DrivingLayer)
                buttons.Append(" " + go.name + label + ",");
            else if (text != null)
                texts.Append(label == "" ? "" : " " + go.name + label + ",");
            else if (go.GetComponent<Renderer>() != null)
            {
                Material m = go.GetComponent<Renderer>().sharedMaterial;
                shows.Append(" " + go.name + (m != null && m.name != "" ? " (" + m.name + ")" : "") + ",");
            }
        }
        StringBuilder s = new StringBuilder();
        s.AppendLine("screen " + current.name + " (id " + current.id + ")" + (Time.timeScale == 0 ? ", paused" : ""));
        s.AppendLine("  buttons:" + buttons.ToString().TrimEnd(','));
        s.AppendLine("  texts:" + texts.ToString().TrimEnd(','));
        s.AppendLine("  shows:" + shows.ToString().TrimEnd(','));
        GameplayManager gameplay = SingletonBehaviour<GameplayManager>.Instance;
        if (gameplay.gameplayOn)
            s.AppendLine(string.Format(CultureInfo.InvariantCulture, "  driving {0}: gameplay score {1}, clock {2:0.00}, car at ({3:0.0}, {4:0.0}) drift {5:0}°, steer {7:0.00}, gas {8:0.00}{6}",
                LevelsManager.CurrentLevel.name, SingletonBehaviour<GameplayScore>.Instance.score, Timer.Instance.time,
                CurrentCar.transform.position.x, CurrentCar.transform.position.z, CurrentCar.carControl.drift_x_angle,
                gameplay.tutorialOn ? ", spoots left " + SingletonBehaviour<TutorialManager>.Instance.spoots.Count : "",
                CurrentCar.carControl.steerInput, CurrentCar.carControl.motorInput));
        Skidmarks skidmarks = Scene.Find<Skidmarks>("Skidmarks");
        if (gameplay.gameplayOn && skidmarks.marks.Count > 0)
            s.AppendLine("  skidmarks on the road: " + skidmarks.marks.Count);
        return s.ToString().TrimEnd();
    }

    /// <summary>Active, and in front of the camera within 100 units and inside the screen.</summary>
    bool OnScreen(GameObject go)
    {
        if (!go.activeInHierarchy) return false;
        Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
        return p.z > 0 && p.z < 100 && p.x >= 0 && p.x <= UnityEngine.Screen.width && p.y >= 0 && p.y <= UnityEngine.Screen.height;
    }

    /// <summary>Runs the commands until the end of input.</summary>
    public void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
            Execute(line);
    }

    public void Execute(string line)
    {
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        float a, b;
        if (w[0] == "tap" && w.Length == 2) Tap(w[1]);
        else if (w[0] == "wait" && w.Length == 2 && Number(w[1], out a)) Wait(a);
        else if (w[0] == "drive" && w.Length == 3 && Number(w[1], out a) && Number(w[2], out b)) Drive(a, b);
        else if (w[0] == "tilt" && w.Length == 2 && Number(w[1], out a)) Tilt(a);
        else if (w[0] == "screen" && w.Length == 1) Console.WriteLine(Screen());
        else Say("unknown command: " + line.Trim() + " (tap NAME, wait SECONDS, drive VX VZ, tilt X, screen)");
    }

    static bool Number(string s, out float value)
    {
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static bool Say(string line)
    {
        Console.WriteLine(line);
        return false;
    }
}
