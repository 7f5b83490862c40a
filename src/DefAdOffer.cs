/// <summary>
/// Definition of one special ad offer.
/// </summary>
[System.Serializable]
public class DefAdOffer : DefBase
{
    public DefAdOffer() : base() { }

    public int defId { get; private set; }
}
