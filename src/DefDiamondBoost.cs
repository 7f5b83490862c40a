/// <summary>
/// Definition of one diamond boost. Boost 0 doubles the fossils of a Big Bang (offered by the
/// prestige popup, not listed); the listed ones dig numLayersToDig layers at once.
/// </summary>
[System.Serializable]
public class DefDiamondBoost : DefBase
{
    public DefDiamondBoost() : base() { }

    public int defId { get; private set; }
    public bool showInList { get; private set; }
    public int diamondCost { get; private set; }
    public int numLayersToDig { get; private set; }

    public string name
    {
        get { return L.Get("DiamondBoostName_{0}", defId); }
    }

    public string description
    {
        get { return L.Get("DiamondBoostDesc_{0}", defId); }
    }
}
