/// <summary>
/// Definition of one hero skill: the level a Big Bang puts it back to.
/// </summary>
[System.Serializable]
public class DefHeroSkill : DefBase
{
    public DefHeroSkill() : base() { }

    public int defId { get; private set; }
    public int startLevel { get; private set; }
}
