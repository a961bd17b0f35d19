/// <summary>
/// Graphics quality settings. Skid marks and smoke are drawn only on high or ultra.
/// </summary>
public static class PerformaceCheck
{
    public static bool gfx_high = true;
    public static bool gfx_ultra = false;
}
