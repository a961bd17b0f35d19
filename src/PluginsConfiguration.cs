/*
 * Holds the game's static service settings: the enums for leaderboards, achievements, ad
 * placements and video zones, per-platform app IDs and keys for ad, analytics and attribution
 * services, and four maps that turn the Leaderboards and Achievements enums into Google and Game
 * Center identifiers. No logic runs here, and every field is static readonly, so other code reads
 * them as PluginsConfiguration members without needing an instance. The maps come in platform
 * pairs kept in step: every Achievements member has an entry in both achievement maps, and every
 * Leaderboards member except none has an entry in both leaderboard maps.
 */
using System.Collections.Generic;
using UnityEngine;

public class PluginsConfiguration : MonoBehaviour
{
    /// <summary>
    /// Numeric values are explicit, so reordering or inserting members does not change what a
    /// stored or serialized value means. totalScore sits at 1001 and none at 999, outside the
    /// per-level range of 1 to 11.
    /// </summary>
    public enum Leaderboards
    {
        totalScore=1001,
        zone_I = 1,
        factory_I = 2,
        zone_II = 3,
        factory_II = 4,
        zone_III=5,
        zone_IV=6,
        airport_I=7,
        storm_drains_I=8,
        storm_drains_II=9,
        airport_II=10,
        harbour_I=11,
        /// <summary>
        /// none has no entry in googleLeaderboards or gameCenterLeaderboards, so indexing either
        /// map with it throws KeyNotFoundException; check with ContainsKey or TryGetValue first.
        /// </summary>
        none=999
    }

    /// <summary>
    /// Members run without gaps from 0 to 19, and each one is mapped in both googleAchievements and
    /// gameCenterAchievements; a new member needs an entry in each map, or lookups for it throw
    /// KeyNotFoundException.
    /// </summary>
    public enum Achievements
    {
        finishTutorial=0,
        unlock2ndSeason=1,
        get1Star=2,
        get2Stars=3,
        get3Stars=4,
        drift45=5,
        drift60=6,
        drift90=7,
        drift120=8,
        new_car=9,
        truck=10,
        selfie=11,
        social=12,
        share_score=13,
        visitShop=14,
        visitGarage=15,
        driftAddicted=16,
        earnCash=17,
       earnBulletTime=18,
       earnExtraTime=19,           
    }

    /// <summary>
    /// Keys adColonyZones; a new zone member needs a matching entry there before it can be looked
    /// up.
    /// </summary>
    public enum VideoAdsZones
    {
        defaultZone=0
    }

    public static readonly string appVersion = "1.2.2";

    /// <summary>
    /// Where a service needs separate Android and iOS values, both are kept side by side below and
    /// nothing in this class chooses between them, so calling code has to choose by build target.
    /// </summary>
    public static readonly string gcmProjectNumber = "YOUR_GCM_PROJECT_NUMBER";

    public static readonly string googlePublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";   

    public static readonly string InMobiAppID = "YOUR_INMOBI_APP_ID";

    public static readonly string SupersonicAndroidAppID = "YOUR_SUPERSONIC_ANDROID_APP_ID";

    public static readonly string SupersonicIOSAppID = "YOUR_SUPERSONIC_IOS_APP_ID";

    public static readonly string MobileCoreDevHash = "YOUR_MOBILECORE_DEV_HASH";

    public static readonly string tapStreamSdkSecret = "YOUR_TAPSTREAM_SDK_SECRET";

    public static readonly string tapStreamAccounName = "YOUR_TAPSTREAM_ACCOUNT_NAME";

    public static readonly string tapJoyIOSId = "YOUR_TAPJOY_IOS_ID";

    public static readonly string tapJoyIOSSecret = "YOUR_TAPJOY_IOS_SECRET";

    public static readonly string tapJoyAndroidId = "YOUR_TAPJOY_ANDROID_ID";

    public static readonly string tapJoyAndroidSecret = "YOUR_TAPJOY_ANDROID_SECRET";
    
    public static readonly string adMobAndroidInterstitialId = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";

    public static readonly string adMobIOSInterstitialId = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";

    public static readonly string upsightTokenAndroid = "YOUR_UPSIGHT_ANDROID_TOKEN";

    public static readonly string upsightSecretAndroid = "YOUR_UPSIGHT_ANDROID_SECRET";

    public static readonly string upsightTokeniOS = "YOUR_UPSIGHT_IOS_TOKEN";

    public static readonly string upsightSecretiOS = "YOUR_UPSIGHT_IOS_SECRET";
    /// <summary>
    /// Keys the upsightPlacements map, which gives each placement member its name string;
    /// defaultInterstitial is the single member.
    /// </summary>
    public enum UpsightPlacements
    {
        defaultInterstitial=0
    }
    /// <summary>
    /// A duplicate key in a static dictionary initializer like this throws when the class is
    /// initialized, which surfaces as a TypeInitializationException on the first use of any static
    /// member of PluginsConfiguration, not only this map.
    /// </summary>
    public static readonly Dictionary<UpsightPlacements, string> upsightPlacements = new Dictionary<UpsightPlacements, string>()
    {
        { UpsightPlacements.defaultInterstitial, "default_intersitial" }
    };

    public static readonly string  flurryAndroidId = "YOUR_FLURRY_ANDROID_ID";
    public static readonly string flurryiOSId = "YOUR_FLURRY_IOS_ID";

    public static readonly string  vungleAndroidAppId = "YOUR_VUNGLE_ANDROID_APP_ID";
    public static readonly string vungleiOSAppId = "YOUR_VUNGLE_IOS_APP_ID";

    public static readonly string adColonyAppId = "YOUR_ADCOLONY_APP_ID";
    /// <summary>
    /// One entry per VideoAdsZones member; defaultZone is the only one.
    /// </summary>
    public static readonly Dictionary<VideoAdsZones, string> adColonyZones = new Dictionary<VideoAdsZones, string>()
    {
        { VideoAdsZones.defaultZone, "YOUR_ADCOLONY_ZONE_ID" }        
    };

    public static readonly string chartboostAndroidAppId = "YOUR_CHARTBOOST_ANDROID_APP_ID";
    public static readonly string chartboostAndroidAppSignature = "YOUR_CHARTBOOST_ANDROID_APP_SIGNATURE";

    public static readonly string chartboostiOSAppId = "YOUR_CHARTBOOST_IOS_APP_ID";
    public static readonly string chartboostiOSAppSignature = "YOUR_CHARTBOOST_IOS_APP_SIGNATURE";    

    /// <summary>
    /// One ID per Leaderboards member except none. The strings are used exactly as they stand; none
    /// of them is computed from the enum value.
    /// </summary>
    public static readonly Dictionary<Leaderboards, string> googleLeaderboards = new Dictionary<Leaderboards, string>()
    {
        {Leaderboards.totalScore,"CgkIkN7OgNoYEAIQDw"},       
        {Leaderboards.zone_I,"CgkIkN7OgNoYEAIQEQ"},       
        {Leaderboards.factory_I,"CgkIkN7OgNoYEAIQEg"},       
        {Leaderboards.zone_II,"CgkIkN7OgNoYEAIQEw"},
        {Leaderboards.factory_II,"CgkIkN7OgNoYEAIQFA"},
        {Leaderboards.zone_III,"CgkIkN7OgNoYEAIQFQ"},
        {Leaderboards.zone_IV,"CgkIkN7OgNoYEAIQFg"},
        {Leaderboards.airport_I,"CgkIkN7OgNoYEAIQFw"},
        {Leaderboards.storm_drains_I,"CgkIkN7OgNoYEAIQGA"},
        {Leaderboards.storm_drains_II,"CgkIkN7OgNoYEAIQGQ"},
        {Leaderboards.airport_II,"CgkIkN7OgNoYEAIQKQ"},
        {Leaderboards.harbour_I,"CgkIkN7OgNoYEAIQKg"}             
    };
    /// <summary>
    /// Entry order differs from the enum order (selfie before new_car, earnExtraTime before
    /// earnBulletTime). This does not affect lookups, because the dictionary is keyed by member and
    /// not indexed by position.
    /// </summary>
    public static readonly Dictionary<Achievements, string> googleAchievements = new Dictionary<Achievements, string>()
    {
        {Achievements.finishTutorial,"CgkIkN7OgNoYEAIQCg"},
        {Achievements.unlock2ndSeason,"CgkIkN7OgNoYEAIQCw"},
        {Achievements.get1Star,"CgkIkN7OgNoYEAIQDA"},
        {Achievements.get2Stars,"CgkIkN7OgNoYEAIQDQ"},        
        {Achievements.get3Stars,"CgkIkN7OgNoYEAIQDg"},
        {Achievements.drift45,"CgkIkN7OgNoYEAIQGg"},
        {Achievements.drift60,"CgkIkN7OgNoYEAIQGw"},
        {Achievements.drift90,"CgkIkN7OgNoYEAIQHA"},
        {Achievements.drift120,"CgkIkN7OgNoYEAIQHQ"},
        {Achievements.selfie,"CgkIkN7OgNoYEAIQHg"},
        {Achievements.share_score,"CgkIkN7OgNoYEAIQHw"},
        {Achievements.social,"CgkIkN7OgNoYEAIQIA"},
        {Achievements.driftAddicted,"CgkIkN7OgNoYEAIQIQ"},
        {Achievements.new_car,"CgkIkN7OgNoYEAIQIg"},
        {Achievements.truck,"CgkIkN7OgNoYEAIQIw"},        
        {Achievements.visitShop,"CgkIkN7OgNoYEAIQJA"},
        {Achievements.visitGarage,"CgkIkN7OgNoYEAIQJQ"},
        {Achievements.earnCash,"CgkIkN7OgNoYEAIQJg"},
        {Achievements.earnExtraTime,"CgkIkN7OgNoYEAIQJw"},        
        {Achievements.earnBulletTime,"CgkIkN7OgNoYEAIQKA"},        
        
    };

    /// <summary>
    /// Game Center counterpart of googleLeaderboards with the same twelve keys, so a leaderboard
    /// lookup that succeeds on one platform also succeeds on the other.
    /// </summary>
    public static readonly Dictionary<Leaderboards, string> gameCenterLeaderboards = new Dictionary<Leaderboards, string>()
    {
        {Leaderboards.totalScore,"com.ai.driftzone.total_score_new"},       
        {Leaderboards.zone_I,"com.ai.driftzone.zoneI_score"},       
        {Leaderboards.factory_I,"com.ai.driftzone.factoryI_score"},       
        {Leaderboards.zone_II,"com.ai.driftzone.zoneII_score"},
        {Leaderboards.factory_II,"com.ai.driftzone.factoryII_score"},
        {Leaderboards.zone_III,"com.ai.driftzone.zoneIII_score"},
        {Leaderboards.zone_IV,"com.ai.driftzone.zoneIV_score"},
        {Leaderboards.airport_I,"com.ai.driftzone.airportI_score"},
        {Leaderboards.storm_drains_I,"com.ai.driftzone.storm_drainsI_score"},
        {Leaderboards.storm_drains_II,"com.ai.driftzone.storm_drainsII_score"},
        {Leaderboards.airport_II,"com.ai.driftzone.airportII_score"},
        {Leaderboards.harbour_I,"com.ai.driftzone.harbourI_score"}                                          
    };
    /// <summary>
    /// Same twenty keys as googleAchievements; when Achievements changes, update both maps
    /// together.
    /// </summary>
    public static readonly Dictionary<Achievements, string> gameCenterAchievements = new Dictionary<Achievements, string>()
    {
        {Achievements.finishTutorial,"com.ai.driftzone.finish_tutorial"},
        {Achievements.unlock2ndSeason,"com.ai.driftzone.unlock_2nd_season"},
        {Achievements.get1Star,"com.ai.driftzone.get_1_star"},
        {Achievements.get2Stars,"com.ai.driftzone.get_2_stars"},        
        {Achievements.get3Stars,"com.ai.driftzone.get_3_stars"},
        {Achievements.drift45,"com.ai.driftzone.drift_45"},
        {Achievements.drift60,"com.ai.driftzone.drift_60"},
        {Achievements.drift90,"com.ai.driftzone.drift_90"},
        {Achievements.drift120,"com.ai.driftzone.drift_120"},
        {Achievements.selfie,"com.ai.driftzone.selfie"},
        {Achievements.share_score,"com.ai.driftzone.share_score"},
        {Achievements.social,"com.ai.driftzone.social"},
        {Achievements.driftAddicted,"com.ai.driftzone.drift_addicted"},
        {Achievements.new_car,"com.ai.driftzone.new_car"},
        {Achievements.truck,"com.ai.driftzone.truck"},
        {Achievements.visitShop,"com.ai.driftzone.visit_shop"},
        {Achievements.visitGarage,"com.ai.driftzone.visit_garage"},
        {Achievements.earnCash,"com.ai.driftzone.earn_cash"},
        {Achievements.earnExtraTime,"com.ai.driftzone.earn_extra_time"},
        {Achievements.earnBulletTime,"com.ai.driftzone.earn_bullet_time"},
        
    };
}
