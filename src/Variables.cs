/// <summary>
/// Values kept for the current session only.
/// </summary>
public static class Variables
{
    /// <summary>
    /// Campaign wins this session; every third one asks for a rating.
    /// </summary>
    public static int rateCount;

    public static bool isLevelComplete;

    public static bool isLevelFail;
}
