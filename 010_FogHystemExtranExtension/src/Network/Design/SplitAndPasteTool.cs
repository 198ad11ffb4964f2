/*
 * Registers the inherited split-and-paste tool for COM and extends its layer refresh: after the
 * base refresh of the network layers, the connection-lines layer of the current project structure
 * is redrawn as well.
 */
using FOG.Project.DorneTia;
using Fog.Extension.Network.Design;
using ESRI.ArcGIS.Carto;
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Design
{
    [Guid("25e4158f-da11-4674-a89a-96ae7b0e4b31")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Design.SplitAndPasteTool")]
    public sealed class SplitAndPasteTool : Fog.Extension.Network.Design.SplitAndPasteTool
    {
        public SplitAndPasteTool()
            : base()
        {
            CommandName = "Fog_HystemExtran_Extension_Network_Design_SplitAndPasteTool";
        }

        protected override void RefreshNetworkLayers()
        {
            // The base refresh runs first, so the extra redraw comes after the standard network
            // layers.
            base.RefreshNetworkLayers();
            IFeatureLayer connectionLinesLayer = CurrentProjectStructure[HeStructureConstants.ConnectionLines.ELEMENT_NAME].ESRIFeatureLayer;
            // When the structure element has no feature layer, only the base refresh takes place.
            if (connectionLinesLayer != null)
            {
                Context.DefaultMapContext.Refresh(connectionLinesLayer, true);
            }
        }
    }
}
