namespace FOG.Interfaces
{
    /// <summary>
    /// One split naming strategy per element, created on first use.
    /// </summary>
    public interface IFogSplitNamingStrategyCollection
    {
        IFogSplitNamingStrategy GetOrCreateForElement(IFogElement element);
    }
}
