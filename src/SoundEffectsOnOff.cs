/*
 * Text button that toggles sound effects between on (SoundManager.id 0) and off (id 1), saving the
 * choice and applying it to car sounds.
 */
using UnityEngine;

public class SoundEffectsOnOff : MenuButton
{
    void OnEnable()
    {
        SetMode();
    }


    void SetMode()
    {
        string s = "SOUND FX: ";
        if (SoundManager.id == 0)
            s +="on";

        if (SoundManager.id == 1)
            s += "off";

        // Needs a TextMesh on the same object; any other id leaves only the prefix.
        GetComponent<TextMesh>().text = s;
    }
    public override void OnTouch()
    {
        SoundManager.id = (1 + SoundManager.id) % 2;
        // C# remainder keeps the sign, so an out-of-range id such as -2 yields -1 here and is
        // reset to 0.
        if (SoundManager.id < 0)
            SoundManager.id = 0;
        SetMode();
        SoundManager.Save();

        SoundManager.ChangeMode();
    }
}
