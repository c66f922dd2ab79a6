/// <summary>
/// Keys of the house property queries in GameData. For HouseLevel, GameData reads the row of the
/// house's current earning level.
/// </summary>
public enum TaskKey
{
    HouseLevel,
}
