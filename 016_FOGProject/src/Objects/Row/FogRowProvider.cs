/*
 * Base row provider that either wraps an existing FOG row or builds a new one from an ESRI buffer.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.Objects.Row
{
    public abstract class FogRowProvider : IFogRowProvider
    {
        protected FogRowProvider(IFogRow row)
        {
            Row = row;
        }

        protected FogRowProvider(IRowBuffer esriRow, IFogElement element)
        {
            // A fresh row from the element receives the values of the ESRI buffer, so the provider
            // holds a FOG row rather than the ESRI row.
            Row = element.CreateNewRow();
            Row.FromRowBuffer(esriRow);
        }

        public IFogRow Row { get; protected set; }
    }
}
