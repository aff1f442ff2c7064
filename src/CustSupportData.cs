/// <summary>
/// Body of a customer-support "PUSH" message: currency, XP and level to grant, and the cities
/// (progressLocation) with the level each is moved to (progressLevel).
/// </summary>
[System.Serializable]
public class Push1
{
    public int gc;
    public int pc;
    public int xp;
    public int playerLevel;
    public int[] progressLocation;
    public int[] progressLevel;
}

/// <summary>
/// Body of an "ENABLE" message: cities whose auto-cooker is switched on, and how far the challenge
/// and seasonal-event progress is advanced.
/// </summary>
[System.Serializable]
public class Enable
{
    public int[] AutoCooker;
    public int challengeProgress;
    public int SeasonalEventLevelProgress;
}

/// <summary>
/// Body of a "CLEAR" message: comma-separated achievement ids to complete.
/// </summary>
[System.Serializable]
public class Clear
{
    public string Achievement;
}
