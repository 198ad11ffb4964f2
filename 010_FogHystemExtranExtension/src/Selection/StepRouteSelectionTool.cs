/*
 * Exposes the base step route selection tool as a COM class of this namespace with its own ProgId
 * and Guid, and the SelectionToolbar adds it; the constructor only sets the command name, and all
 * stepping behaviour is inherited.
 */
using System;
using Fog.HystemExtran.Extension.Base;
using Fog.HystemExtran.Extension.Properties;
using Fog.Extension.Impl;
using FOG.Interfaces;
using Microsoft.Win32;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;
using System.Runtime.InteropServices;
using System.Windows.Forms;

///////////////////////////////////////////////////////////////////////////////////////////////////////
namespace Fog.HystemExtran.Extension.Selection {
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Extension.Selection.StepRouteSelectionTool")]
    [Guid("2379b3a4-a7f2-4b1c-9bdd-46a53f77f997")]
    public sealed class StepRouteSelectionTool : Fog.Extension.Selection.StepRouteSelectionTool {
        public StepRouteSelectionTool() {
            CommandName = "Fog_HystemExtran_Extension_Selection_StepRouteSelectionTool";
        }

    }

}
///////////////////////////////////////////////////////////////////////////////////////////////////////
