/// <summary>
/// Spends the extra time a video earned: gives back 3 seconds of the gameplay clock, once.
/// </summary>
public class ExtraTimeButton : MenuButton
{
    public override void OnTouch()
    {
        TimeControler.ConsumeExtraTime();
    }
}
