/// <summary>
/// Definition of one artifact, bought with fossils; once unlocked it adds amount to a player stat
/// for good (artifacts survive a Big Bang).
/// </summary>
[System.Serializable]
public class DefArtifact : DefBase
{
    public DefArtifact() : base() { }

    public int defId { get; private set; }
    public double fossilCost { get; private set; }
    public int playerStatTypeDefId { get; private set; }
    public double amount { get; private set; }

    public string name
    {
        get { return L.Get("ArtifactName_{0}", defId); }
    }

    public string description
    {
        get { return L.Get("PlayerStatDesc_{0}", playerStatTypeDefId).Replace("[value]", amount.ToString("0.##")); }
    }

    public string iconName
    {
        get { return "artifact_icon_" + defId.ToString("00"); }
    }

    public DataArtifact artifactData
    {
        get { return Singleton<PlayerDataManager>.Instance.GetArtifactData(defId); }
    }
}
