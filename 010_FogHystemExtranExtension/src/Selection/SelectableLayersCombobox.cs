/*
 * Exposes the base selectable layers combobox as a COM class of this namespace and chooses which
 * tool becomes current when the base asks for a default selection tool.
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
////////////////////////////////////

    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true), ProgId("Fog.HystemExtran.Extension.Selection.SelectableLayersCombobox")]
    [Guid("523d2926-222e-4f11-bad7-dc881c97ec13")]
    public sealed class SelectableLayersCombobox : Fog.Extension.Selection.SelectableLayersCombobox {

        public SelectableLayersCombobox()
            : base() {
            CommandName = "Fog_HystemExtran_Extension_Selection_SelectableLayersCombobox";
        }

        protected override void ActivateDefaultSelectionTool() {
            // typeof resolves to the RectSelectionTool of this namespace, and Guid format B gives
            // the braced string under which its command item is looked up.
            Context.CurrentTool = Context.GetCommandItem(typeof(RectSelectionTool).GUID.ToString("B"));
        }

    }

}
///////////////////////////////////////////////////////////////////////////////////////////////////////
