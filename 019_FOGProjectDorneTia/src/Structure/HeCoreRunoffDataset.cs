/*
 * Abstract runoff dataset whose default symbol is a solid green fill (RGB 0, 255, 0) with a solid
 * outline of width 1.0.
 */
using System;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Objects;
using FOG.Project.Site;


namespace FOG.Project.DorneTia.Structure
{
    public abstract class HeCoreRunoffDataset : FogRunoffDataset
    {
        protected HeCoreRunoffDataset(IFogExtension extension) : base(extension)
        {
        }

        protected override ISymbol CreateDefaultGraphicSymbol()
        {
            return GraphicalUtils.CreateSimpleFillSymbol(
                esriSimpleFillStyle.esriSFSSolid,
                GraphicalUtils.GetRGBColor(Convert.ToByte(0), Convert.ToByte(255), Convert.ToByte(0)),
                GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 1.0, 0));
        }
    }
}
