/// <summary>
/// Definition of one digger (an idle helper): its damage per second per level.
/// </summary>
[System.Serializable]
public class DefDigger : DefBase
{
    public DefDigger() : base() { }

    public int defId { get; private set; }
    public bool startsUnlocked { get; private set; }
    // Damage per second per level, before multipliers.
    public double baseDps { get; private set; }

    public string name
    {
        get { return L.Get("DiggerName_{0}", defId); }
    }

    public string description
    {
        get { return L.Get("DiggerDesc_{0}", defId); }
    }

    public DataDigger diggerData
    {
        get { return Singleton<PlayerDataManager>.Instance.GetDiggerData(defId); }
    }
}
