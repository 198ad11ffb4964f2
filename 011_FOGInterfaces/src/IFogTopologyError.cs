/*
 * A topology error that can be flagged as an exception and carries fixing suggestions, fetched per
 * correction strategy.
 */
namespace FOG.Interfaces
{
    public interface IFogTopologyError : IFogTopologyErrorDefinition
    {
        bool IsException { get; set; }

        IFogTopologyErrorFixingInfo GetErrorFixingSuggestion(IFogTopologyErrorCorrectionStrategy strategy);

        void AddErrorFixingSuggestion(IFogTopologyErrorFixingInfo errorFixingInfo);
    }
}
