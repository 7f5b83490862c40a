/// <summary>
/// Definition of one boss.
/// </summary>
[System.Serializable]
public class DefBoss : DefBase
{
    public DefBoss() : base() { }

    public int defId { get; private set; }
}
