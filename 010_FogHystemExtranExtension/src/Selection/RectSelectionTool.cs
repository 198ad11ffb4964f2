/*
 * Exposes the base rectangle selection tool as a COM class of this namespace with its own ProgId
 * and Guid; only the command name is set here. SelectableLayersCombobox looks this class up by its
 * Guid to make it the default current tool.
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
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true), ProgId("Fog.HystemExtran.Extension.Selection.RectSelectionTool")]
    [Guid("73ef8c41-48c7-4758-8784-56d829861696")]
    public sealed class RectSelectionTool : Fog.Extension.Selection.RectSelectionTool {

        public RectSelectionTool()
            : base() {
            CommandName = "Fog_HystemExtran_Extension_Selection_RectSelectionTool";
        }

    }

}
///////////////////////////////////////////////////////////////////////////////////////////////////////
