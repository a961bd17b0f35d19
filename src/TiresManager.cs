using UnityEngine;

/// <summary>
/// Keeps tire wear in the 0..1 range, where 1 is a new set, stores it in PlayerPrefs and tints the
/// drift smoke by wear.
/// </summary>
public class TiresManager : SingletonBehaviour<TiresManager> {
    public float tiresCondition=1;
    
    public Color normalSmokeColor;
    public Color secondNormalSmokeColor;
    public Color flameSmokeColor;

    public ParticleAnimator particles;

    public float tiresConditionInGame {
        get {
            return 1;
        }
    }

    public void Save() {
        PlayerPrefs.SetFloat("TiresCondition", tiresCondition);
    }

    public void Load() {
        // The default of 1 means a player with no saved value starts on new tires.
        tiresCondition = PlayerPrefs.GetFloat("TiresCondition", 1);
    }

    public void Buy() {
        tiresCondition = 1;
        Save();
    }

    /// <summary>
    /// At friction 1 each second removes 0.0033, so about 303 seconds at that friction wear a new
    /// set down to 0. The clamp keeps the value between 0 and 1.
    /// </summary>
    public void Use(float friction) {
        float newState = Mathf.Clamp01(tiresCondition - friction * Time.deltaTime * 0.0033f);
        tiresCondition = newState;
    }

    void Update() {
        // As the condition falls from 1 to 0, both smoke colours move toward the flame colour. At
        // 0.5 they sit halfway.
        // The animator hands out a copy of its colours, so they are set back as a whole.
        Color[] colors = particles.colorAnimation;
        colors[0] = Color.Lerp(normalSmokeColor, flameSmokeColor, 1 - tiresCondition);
        colors[1] = Color.Lerp(secondNormalSmokeColor, flameSmokeColor, 1 - tiresCondition);
        particles.colorAnimation = colors;
    }
}
