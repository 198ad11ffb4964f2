/*
 * Exposes the base route selection tool as a COM class of this namespace with its own ProgId and
 * Guid; the constructor only sets the command name, which is the ProgId with underscores for dots.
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
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using System.Windows.Forms;

namespace Fog.HystemExtran.Extension.Selection {
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true), ProgId("Fog.HystemExtran.Extension.Selection.RouteSelectionTool")]
    [Guid("d44cd234-e6c5-45fa-a2ee-b799263527f7")]
    public sealed class RouteSelectionTool : Fog.Extension.Selection.RouteSelectionTool {
        public RouteSelectionTool() {
            CommandName = "Fog_HystemExtran_Extension_Selection_RouteSelectionTool";
        }
    }
}
