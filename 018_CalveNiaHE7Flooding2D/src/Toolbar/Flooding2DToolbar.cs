/*
 * Defines the COM-visible toolbar for the flooding 2D extension. The constructor adds four menus,
 * then the inlet creation tool, then the help command, with BeginGroup calls between them. Each
 * item is named by its ProgID string, so a renamed ProgID must be updated in this list too.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common.ArcGisSystem.MxDocumentUtils;
using FOG.Common;
using CalveNia.HE7Flooding2D.Structure;


namespace CalveNia.HE7Flooding2D.Toolbar
{
    [ClassInterface(ClassInterfaceType.None), ProgId(PROG_ID)]
    [Guid(GUID)]
    [ComVisible(true)]
    public sealed class Flooding2DToolbar : FogToolbar
    {
        public const string PROG_ID = "CalveNia.HE7Flooding2D.Toolbar.Flooding2DToolbar";
        public const string GUID = "617cdcba-0722-48cb-9124-59f866a10cbd";

        public Flooding2DToolbar()
            : base()
        {
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Model.ModelMenu");
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Simulation.SimulationMenu");
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Results.ResultsMenu");
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Tools.ToolsMenu");

            // Each BeginGroup call comes before the item it separates, so the inlet tool and the
            // help command each start their own group after the menus.
            BeginGroup();    
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Model.CreateInletTool");

            BeginGroup();
            AddItem("FOG.Extension.Help.Flooding2DHelpCommand");
        }

        /// <summary>
        /// Gets the caption.
        /// </summary>
        public override string Caption
        {
            get
            {
                var ext = Properties.Resources.FLOODING_2D_TOOLBAR_CAPTION;
                // The caption joins the application name and the trimmed resource text with one
                // space; for example, name "App" and resource " Flooding 2D " give "App Flooding
                // 2D".
                return FOG.Project.ApplicationManagement.AbstractApplicationDescription.ApplicationName + " " + ext.Trim();
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public override string Name
        {
            get
            {
                // A fixed internal name, kept apart from the localized caption.
                return "Flooding2DToolbar";
            }
        }

        public string Toolbar_GUID
        {
            get
            {
                // Exposes the same GUID constant used in the Guid attribute, read through an
                // instance.
                return Flooding2DToolbar.GUID;
            }
        }
    }
}
