/*
 * Settable name, description, category, unit and visibility of a result layer.
 */
namespace FOG.Interfaces
{
    public interface IFogResultLayerFullName
    {
        string Name { get; set; }
        string Description { get; set; }
        string LayerCategory { get; set; }
        string Unit { get; set; }
        bool IsVisible { get; set; }       
    }
}
