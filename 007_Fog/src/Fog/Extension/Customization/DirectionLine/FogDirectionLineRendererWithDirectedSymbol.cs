/*
 * This direction-line renderer base also persists its directed line symbol. It reports its own COM
 * GUID as the persistence ID. Load and Save place the symbol after the base renderer's data, so
 * both must keep that order.
 */
using System;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.ADF;
using ESRI.ArcGIS.ADF.CATIDs;
using FOG.Interfaces;
using FOG.Common;

namespace Fog.Extension.Customization.DirectionLine
{
    public abstract class FogDirectionLineRendererWithDirectedSymbol : FogDirectionLineRenderer
    {
        public override UID ID
        {
            get
            {
                UID uid = new UIDClass();
                uid.Value = GetType().GUID.ToString("B");
                return uid;
            }
        }

        public override void Load(IVariantStream stream)
        {
            base.Load(stream);
            // A read that throws is swallowed, and DirectedSymbol keeps its previous value.
            try
            {
                DirectedSymbol = stream.Read() as IFOGDirectedLineSymbol;
            }
            catch (Exception)
            {
            }
        }

        public override void Save(IVariantStream stream)
        {
            base.Save(stream);
            try
            {
                stream.Write(DirectedSymbol);
            }
            catch (Exception)
            {
            }
        }
    }
}
