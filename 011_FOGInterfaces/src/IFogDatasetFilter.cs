/*
 * Builds an ArcGIS query filter for the items of a settable element.
 */
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    public interface IFogDatasetFilter
    {
        IQueryFilter CreateFilterForDatasetItems();

        IFogElement Element { get; set; }
    }
}
