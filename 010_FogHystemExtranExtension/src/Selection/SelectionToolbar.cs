/*
 * Defines the selection toolbar: the constructor fills it with items in display order, and the two
 * properties give its localized caption and fixed name.
 */
using System;
using System.Runtime.InteropServices;
using Fog.HystemExtran.Extension.Base;
using Fog.HystemExtran.Extension.Properties;
using Fog.Extension.Impl;
using FOG.Interfaces;
using Microsoft.Win32;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;
using System.Windows.Forms;
using ESRI.ArcGIS.SystemUI;


namespace Fog.HystemExtran.Extension.Selection {
//------------------------------------------------------------------------////
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("ee94e505-f0fa-4ef1-978e-b46e7e109dca")]
    [ComVisible(true), ProgId("Fog.HystemExtran.Extension.Selection.SelectionToolbar")]
    public sealed class SelectionToolbar : FogApplicationToolbar {
       
        public SelectionToolbar()
            : base() {
            AddItem(typeof(SelectionMenue));
            AddItem(typeof(SelectableLayersCombobox));
            AddItem(typeof(RectSelectionTool));
            AddItem(typeof(PolygonSelectionTool));
            // Starts a new group, so the route and step tools below appear apart from the layer
            // choice and area selection tools.
            BeginGroup();
            AddItem(typeof(RouteSelectionTool));
            AddItem(typeof(StepRouteSelectionTool));
            AddItem(typeof(SelectAboveBelowCommand));
        }

        public override string Caption {
            get {
                // The localized title goes through MakeFullToolbarCaption rather than being used
                // as is.
                return MakeFullToolbarCaption(Resources.SELECTION_TOOLBAR);
            }
        }

        public override string Name {
            get {
                // The name stays a fixed, untranslated string while the caption comes from
                // resources.
                return "SelectionToolbar"; //$NON-NLS-1$   
            }
        }

    }
}
