/*
 * Defines a COM-visible toolbar for the demand workflow. It lists, by ProgID, catchment
 * construction, the connection point toolbar button, automatic catchment assignment, the demand
 * menu and a help command, in four groups.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Extension.Base;

namespace FOG.Extension.Catchment
{
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId(PROG_ID)]
    [ComVisible(true)]
    [Guid(GUID)]
    public sealed class FOGEpanetDemandToolbar : FogApplicationToolbar
    {
        public const string PROG_ID = "FOG.Extension.Catchment.FOGEpanetDemandToolbar";
        public const string GUID = "4CC73037-1CC3-41cd-8B0E-9912BDEBB64A";

        public FOGEpanetDemandToolbar()
        {   
            this.AddItem("FOG.Extension.Catchment.CatchmentConstructionCommand");
            // This is ConnectionPointToolbarCommand, the collapsed button that docks the
            // connection point construction toolbar.
            this.AddItem("FOG.Extension.Catchment.ConnectionPointToolbarCommand");
            this.BeginGroup();
            this.AddItem("Fog.HystemExtran.Extension.Catchment.AutomaticCatchmentAssignmentCommand");
            this.BeginGroup();
            // EpanetDemandsMenu enables itself only for Pipes projects, so this entry is inactive
            // for other project types.
            this.AddItem("FOG.Extension.Catchment.EpanetDemandsMenu");
            this.BeginGroup();
            this.AddItem("Fog.HystemExtran.Extension.Help.CatchmentHelpCommand");
        }

        public override string Caption
        {
            get { return MakeFullToolbarCaption(FOG.Extension.Properties.Resources.EPANET_DEMAND_TOOLBAR_CAPTION); }
        }

        public override string Name
        {
            get { return "FOG_Epanet_DemandToolbar"; }
        }
    }
}
