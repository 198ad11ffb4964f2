/*
 * Extends FogDirectionLineRenderer as a COM-visible, persistable renderer that also stores a
 * directed line symbol. Save writes the base renderer's data and then DirectedSymbol, and Load
 * reads them back in the same order.
 */
using FOG.Interfaces;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Display;
using System;
using System.Runtime.InteropServices;

namespace FOG.Common
{
    [ComVisible(true)]
    [Guid(GUID)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId(PROG_ID)]
    public class FogDirectionLineRendererWithDirectedSymbol : FogDirectionLineRenderer
    {
        internal const string PROG_ID = "FOG.Common.FogDirectionLineRendererWithDirectedSymbol";
        internal const string GUID = "91401F5B-FC78-4e47-894F-34A53F24479F";
        #region IPersistVariant Members
        
        /// <summary>
        /// Returns the ProgId as the persistence class ID, so saved documents recreate this
        /// subclass rather than the base renderer.
        /// </summary>
        public override UID ID
        {
            get
            {
                UID uid = new UIDClass();
                uid.Value = PROG_ID;
                return uid;
            }
        }

        public override void Load(ESRI.ArcGIS.esriSystem.IVariantStream Stream)
        {
            FOGLogger.Log("Start loading as FogDirectionLineRendererWithDirectedSymbol", ActiveLoggerFlags.FOGRENDERING);

            // The base data has to be read first, because the stream is sequential and Save wrote
            // it first.
            base.Load(Stream);
            try
            {
                // A failed read or a stored object that is not an IFOGDirectedLineSymbol is
                // swallowed. The base renderer state stays loaded either way.
                DirectedSymbol = Stream.Read() as IFOGDirectedLineSymbol;
            }
            catch
            {

            }

            FOGLogger.Log("Start loading as FogDirectionLineRendererWithDirectedSymbol", ActiveLoggerFlags.FOGRENDERING);
        }

        public override void Save(IVariantStream Stream)
        {
            base.Save(Stream);

            try
            {
                // Write errors are swallowed, so a symbol that cannot be persisted leaves only the
                // base data in the stream.
                Stream.Write(DirectedSymbol);
            }
            catch
            {

            }
        }
        #endregion
    }
}
