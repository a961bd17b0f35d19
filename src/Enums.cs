/*
 * Declares the enumerations shared across the game, such as car stat kinds, menu and gameplay
 * button kinds, item kinds and ad options, plus the bool-returning BuyDelegate. None of them
 * carries logic. The System.ComponentModel import is there for the Description attributes on the
 * ad sizes.
 */
using System.ComponentModel;

public enum ADCVideoZoneType {
    None,
    Interstitial,
    V4VC
}

public enum AllertType {
    DRIFT,
    PARKING
}

public delegate bool BuyDelegate();

public enum CarParametrsButtonType {
    Increse,
    Decrese,
    Reset
}

public enum CarStatEnum {
    NegativeComber,
    SteerMax,
    Brakes,
    FrontGrip,
    RearGrip,
    EnginePower,
    Motor,
    AxisWidth
}

public enum ChangeContinueMenuButtonType {
    NEXT,
    BACK,
    SKIP
}

public enum ChooseLevelType {
    PREVIOUS,
    NEXT,
    PARTICULAR
}

public enum ControlType {
    ACCEL,
    BUTTONS
}

/// <summary>
/// The members are given explicit values 111 to 113, so their integer form does not follow
/// declaration order and stays the same if members are reordered.
/// </summary>
public enum EventMainMenuId {
    SCORE = 111,
    TIMESHIFT = 112,
    CASH = 113
}

public enum GameplayButtonType {
    PLAY_AND_TUTORIAL,
    PLAY,
    DONTSHOW,
    PAUSE,
    EXIT,
    SUMMARY
}

public enum GameplayScoreTextType {
    DRIFT,
    SPIN,
    PARKING,
    CASH,
    TIMESHIFT,
    TIRES
}

public enum ItemAmountType {
    AVAILABLE,
    TOSPEND,
    TOGET
}

public enum ItemInStoreType {
    CASH,
    FACEBOOK
}

public enum ItemType {
    CARPAINT,
    RIMS,
    RIM_MATERIAL,
    CAR_UPGRADE,
    CAR,
    RIM_GROUP,
    RIM_SIZE
}

public enum LeaderBoardTextType {
    CURRENT,
    NEW,
    SPECIFIED,
    RECORD,
    DEAL,
    FIRST_STAR,
    SECOND_STAR,
    THIRD_STAR,
    FIRST_REWARD,
    SECOND_REWARD,
    THIRD_REWARD
}

/// <summary>
/// No member has the value 2, so an integer cast to this type names a member only for 0, 1, 3 or 4.
/// </summary>
public enum LevelType {
    DriftBurner = 0,
    DriftParking = 1,
    Track = 3,
    Tutorial = 4
}

public enum NextPreviousChooserType {
    NEXT,
    PREVIOUS
}

public enum NotificationTypeInMenu {
    ONLOW_TIMESHIFT,
    DEFAULT,
    MOREGAMES,
    QUALIFICATION
}

public enum SelectType {
    NEXT,
    PREVIOUS,
    SET_CURRENT_SELECTOR
}

public enum SpootType {
    CIRCLE_MEDIUM,
    BLOCK_MEDIUM
}

public enum TapjoyDisplayAdSize {
    /// <summary>
    /// Each Description holds the size as a string, read through reflection rather than from the
    /// member name.
    /// </summary>
    [Description("320x50")]
    SIZE_320X50,
    [Description("640x100")]
    SIZE_640X100,
    [Description("768x90")]
    SIZE_768X90
}

public enum TapjoyViewType {
    OFFERWALL,
    FULL_SCREEN_AD,
    VIDEO_AD
}
