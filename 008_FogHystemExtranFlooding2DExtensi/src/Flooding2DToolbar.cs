/*
 * Builds the COM-visible Flooding 2D toolbar. The constructor registers four menus, the inlet
 * creation tool and the help command by type, and two BeginGroup calls split them into three runs.
 * The properties supply a caption built from resources, a fixed name and the class GUID as a
 * string.
 */
using System;

using Fog.HystemExtran.Extension.Catchment;
using Fog.HystemExtran.Extension.Network.Identify;
using Fog.HystemExtran.Flooding2D.Extension.Help;
using Fog.HystemExtran.Flooding2D.Extension.Model;
using Fog.HystemExtran.Flooding2D.Extension.Results;
using Fog.HystemExtran.Flooding2D.Extension.Simulation;
using Fog.HystemExtran.Flooding2D.Extension.Tools;
using FOG.Common;
using FOG.Common.Controls;
using Fog.Extension.Impl;
using FOG.Interfaces;
using FOG.Project.Structure;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Display;
using FOG.Common.ArcGisSystem;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using Fog.Application;


namespace Fog.HystemExtran.Flooding2D.Extension
{
    [Guid("2aeec159-9622-43ab-b55d-3801bb7a5763")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Flooding2D.Extension.Flooding2DToolbar")]
    [ComVisible(true)]
    public sealed class Flooding2DToolbar : FogToolbar
    {
        public Flooding2DToolbar()
        {
            AddItem(typeof(ModelMenu));
            AddItem(typeof(SimulationMenu));
            AddItem(typeof(ResultsMenu));
            AddItem(typeof(ToolsMenu));
            // Each BeginGroup sits between AddItem calls, so moving one moves the group break. As
            // written, the inlet tool and the help command each open a new group.
            BeginGroup();
            AddItem(typeof(CreateInletTool));
            BeginGroup();
            AddItem(typeof(Flooding2DHelpCommand));
        }

        #region IFogExtensionItem Members

        public override string Caption
        {
            get
            {
                // The resource text is trimmed and joined to the application name with exactly one
                // space, so a resource of " Flooding " yields ApplicationName + " Flooding".
                String feature = Properties.Resources.FLOODING_2D_TOOLBAR_CAPTION;
                return AbstractApplicationDescription.ApplicationName + " " + feature.Trim();
            }
        }


        public override string Name
        {
            get { return "Flooding2DToolbar"; }
        }

        #endregion


        /// <summary>
        /// Type.GUID returns the value of the Guid attribute on this class, and format "B" wraps it
        /// in braces, giving "{2aeec159-9622-43ab-b55d-3801bb7a5763}".
        /// </summary>
        public String Toolbar_GUID
        {
            get { return GetType().GUID.ToString("B"); }
        }
    }



}
