/// <summary>
/// Definition of one special ad offer: watch an ad for diamonds or for some hours of coins.
/// </summary>
[System.Serializable]
public class DefAdOffer : DefBase
{
    public DefAdOffer() : base() { }

    public int defId { get; private set; }
    public int numDiamonds { get; private set; }
    public double coinHours { get; private set; }

    public DataAdOffer adOfferData
    {
        get { return Singleton<PlayerDataManager>.Instance.GetAdOfferData(defId); }
    }
}
