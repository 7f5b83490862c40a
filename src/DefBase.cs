/// <summary>
/// Base of every definition row loaded by DefDataManager. CacheValues runs once after a row is
/// loaded, for defs that derive values from their raw data.
/// </summary>
public class DefBase
{
    public DefBase() { }

    public virtual void CacheValues() { }
}
