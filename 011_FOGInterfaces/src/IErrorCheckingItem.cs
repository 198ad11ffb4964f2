/*
 * Holds one error-checking entry's name, title, feature class, layer and recreate flag.
 */
namespace FOG.Interfaces
{
    public interface IErrorCheckingItem
    {
        string Name { get; set; }
        string FeatureClass { get; set; }
        bool NeedRecreate { get; set; }
        string FeatureLayer { get; set; }
        string Title { get; set; }
    }
}
