using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.Objects.Row;

namespace FOG.Project.HystemExtran7.SpecificObjects.Parameters
{
    /// <summary>
    /// A named parameter of a HystemExtran 7 parameter set, kept in one row of its element.
    /// </summary>
    public abstract class He7Parameter : FogParameter
    {
        protected He7Parameter(IFogRow row)
            : base(row)
        {
        }

        protected He7Parameter(IRowBuffer esriRow, IFogElement element)
            : base(esriRow, element)
        {
        }
    }
}
