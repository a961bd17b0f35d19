/*
 * Keeps one static Achievement per tracked achievement. Each keys a PlayerPrefs flag by its enum
 * id, and Achieve saves that flag before reporting full progress through Unity's Social API, so a
 * later call stops at the flag check instead of reporting again.
 */
using UnityEngine;

/// <summary>
/// The game's achievements. Each is achieved once: it is saved and reported to the platform with
/// its Google Play Games id.
/// </summary>
public static class AchievementsManager
{
    public class Achievement
    {
        PluginsConfiguration.Achievements id;

        public Achievement(PluginsConfiguration.Achievements id)
        {
            this.id = id;
        }

        /// <summary>
        /// Built from the enum name, so Achievements.truck gives "achievement_truck" and each id
        /// has its own saved flag.
        /// </summary>
        string key { get { return "achievement_" + id; } }

        /// <summary>
        /// show announces the unlock in the log; purchases pass false.
        /// </summary>
        public void Achieve(bool show = true)
        {
            if (PlayerPrefs.GetInt(key, 0) == 1)
                return;

            // Saved before the report, so a call made while the report is pending already returns
            // early; the report's outcome is only logged.
            PlayerPrefs.SetInt(key, 1);
            if (show)
                Debug.Log("Achievement unlocked: " + id);

            // 100.0 means full completion; googleAchievements turns the enum id into the
            // platform's id.
            UnityEngine.Social.ReportProgress(PluginsConfiguration.googleAchievements[id], 100.0, OnReported);
        }

        void OnReported(bool success)
        {
            Debug.Log("Achievement " + id + " reported: " + success);
        }
    }

    /// <summary>
    /// Created along with the class; these instances share no state beyond PlayerPrefs.
    /// </summary>
    public static Achievement Truck = new Achievement(PluginsConfiguration.Achievements.truck);
    public static Achievement NewCar = new Achievement(PluginsConfiguration.Achievements.new_car);
    public static Achievement GarageVisited = new Achievement(PluginsConfiguration.Achievements.visitGarage);
    public static Achievement ShopVisited = new Achievement(PluginsConfiguration.Achievements.visitShop);
    public static Achievement EarnBulletTimeByWatchVideo = new Achievement(PluginsConfiguration.Achievements.earnBulletTime);
    public static Achievement EarnCashByWatchVideo = new Achievement(PluginsConfiguration.Achievements.earnCash);
    public static Achievement EarnExtraTimeByWatchVideo = new Achievement(PluginsConfiguration.Achievements.earnExtraTime);
    public static Achievement Unlock2ndSeason = new Achievement(PluginsConfiguration.Achievements.unlock2ndSeason);
    public static Achievement DriftAddicted = new Achievement(PluginsConfiguration.Achievements.driftAddicted);
    public static Achievement FinishTutorial = new Achievement(PluginsConfiguration.Achievements.finishTutorial);
    public static Achievement ShareScore = new Achievement(PluginsConfiguration.Achievements.share_score);
    public static Achievement Social = new Achievement(PluginsConfiguration.Achievements.social);
}
