/*
 * Exposes the base polygon selection tool as a COM class of this namespace with its own ProgId and
 * Guid. The constructor only sets the command name. SelectionToolbar's typeof reference resolves
 * to this subclass rather than to the base type.
 */
using Fog.Extension.Impl;
using FOG.Interfaces;
using System;
using Fog.HystemExtran.Extension.Base;
using Fog.HystemExtran.Extension.Properties;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using System.Runtime.InteropServices;
using System.Windows.Forms;

///////////////////////////////////////////////////////////////////////////////////////////////////////
namespace Fog.HystemExtran.Extension.Selection {
/////////////////////////////////////////////////////////////////////////
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true), ProgId("Fog.HystemExtran.Extension.Selection.PolygonSelectionTool")]
    [Guid("cd6a9647-fe7f-408c-bca1-76c0ff56259e")]
    public sealed class PolygonSelectionTool : Fog.Extension.Selection.PolygonSelectionTool {

        public PolygonSelectionTool()
            : base() {
            CommandName = "Fog_HystemExtran_Extension_Selection_PolygonSelectionTool";
        }

    }

}
///////////////////////////////////////////////////////////////////////////////////////////////////////
