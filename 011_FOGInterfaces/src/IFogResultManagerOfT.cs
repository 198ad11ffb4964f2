/*
 * Typed manager where T must implement IFogResultName. It exposes the names dataset and the names
 * list for that type.
 */
namespace FOG.Interfaces
{


    public interface IFogResultManager<T> : IFogResultManager where T : IFogResultName
    {
        IFogSimpleRowProviderDataset<T> ResultNamesDataset { get; }
        IFogResultNamesList<T> ResultNames { get; }

        void UpdateLoadedResults();
    }
}
