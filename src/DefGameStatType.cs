/// <summary>
/// One row per GameStatType value (defId = the enum value). Current-game stats are zeroed by a Big
/// Bang.
/// </summary>
[System.Serializable]
public class DefGameStatType : DefBase
{
    public DefGameStatType() : base() { }

    public int defId { get; private set; }
    public bool isCurGameStat { get; private set; }
}
