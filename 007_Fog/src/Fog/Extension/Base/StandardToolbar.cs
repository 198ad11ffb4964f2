/*
 * Defines the COM-visible standard toolbar. Its constructor adds ten commands by ProgID, covering
 * project management, import and export, network, catchment, computation, results, selection,
 * identify, curves and longitudinal profile. Then comes the mode menu, and finally the help
 * command, with a group break before each of the last two.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Extension.LongitudinalProfile;

namespace FOG.Extension.Base
{
    [Guid("e675815b-6cdb-4d99-8fd5-e57aca7426cb")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Base.StandardToolbar")]
    public sealed class StandardToolbar : FogApplicationToolbar
    {
        /// <summary>
        /// Repeats the Guid attribute value and must be kept in step with it.
        /// </summary>
        public const string GUID = "e675815b-6cdb-4d99-8fd5-e57aca7426cb";
        public const string PROG_ID = "FOG.Extension.Base.StandardToolbar";

        public override string Caption
        {
            get
            {
                // The caption resource is passed through MakeFullToolbarCaption, like the
                // selection toolbar's caption.
                return MakeFullToolbarCaption(Properties.Resources.STANDARD_TOOLBAR_NAME);
            }
        }

        public override string Name
        {
            get
            {
                return "StandardToolbar";
            }
        }
        public StandardToolbar()
        {
            // Items appear in the order they are added.
            base.AddItem("FOG.Extension.ProjectManagement.ProjectManagementToolbarCommand");
            base.AddItem("FOG.Extension.ImportExport.ImportExportToolbarCommand");
            base.AddItem("FOG.Extension.Network.NetworkToolbarOnOffCommand");
            base.AddItem("FOG.Extension.Catchment.CatchmentToolbarOnOffCommand");
            base.AddItem("FOG.Extension.Simulation.ComputationToolbarOnOffCommand");
            base.AddItem("Fog.HystemExtran.Extension.Results.ResultsToolbarCommand");
            base.AddItem("FOG.Extension.Base.SelectionCommand");
            base.AddItem("Fog.HystemExtran.Extension.Network.Identify.IdentityToolbarCommand");
            base.AddItem("FOG.Extension.Curves.CurvesToolbarCommand");
            base.AddItem("FOG.Extension.LongitudinalProfile.LongitudinalProfileToolbarCommand");
            base.BeginGroup();

            // The mode menu is alone in its group between the toolbar commands and help.
            base.AddItem("FOG.Extension.Base.ModeMenu");
            base.BeginGroup();

            base.AddItem("Fog.HystemExtran.Extension.Help.ToolsHelpCommand");
        }
    }
}
