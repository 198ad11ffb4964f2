/*
 * COM-visible toolbar that collects the value-assignment commands of the network extension. Its
 * constructor adds six commands by ProgID in display order, then a BeginGroup and the help
 * command. Caption and Name identify the toolbar to the host.
 */
using System;
using System.Runtime.InteropServices;

using System.Windows.Forms;

using FOG.Common;
using FOG.Extension.Base;
using FOG.Extension.Properties;
using FOG.Interfaces;

using stdole;

namespace FOG.Extension.Network.AssignValues
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId(PROG_ID)]
    [Guid(GUID)]
    public class AssignToolbar : FogApplicationToolbar
    {
        /// <summary>
        /// These constants feed the ProgId and Guid attributes above, so changing them changes the
        /// toolbar's COM identity and any lookup made by these values.
        /// </summary>
        public const String PROG_ID = "FOG.Extension.Network.AssignToolbar";
        public const String GUID = "E4B82ACE-8A26-48fc-BF92-3997097645BF";

        /// <summary>
        /// Constructor.
        /// </summary>
        public AssignToolbar() : base()
        {
            this.AddItem("Fog.HystemExtran.Extension.Network.AssignValues.TopLevelEqualToTerrainLevelCommand");
            this.AddItem("Fog.HystemExtran.Extension.Network.AssignValues.LowestLevelFromTerrainCommand");
            this.AddItem("Fog.HystemExtran.Extension.Network.AssignValues.TopLevelFromLowestLevelCommand");
            this.AddItem("Fog.HystemExtran.Extension.Network.AssignValues.LowestLevelFromTopLevelCommand");
            this.AddItem("Fog.HystemExtran.Extension.Network.AssignValues.ManholeLevelEqualToPipeLevelCommand");
            this.AddItem("Fog.HystemExtran.Extension.Network.AssignValues.PipeLevelEqualToManholeLevelCommand");
            BeginGroup();
            this.AddItem("Fog.HystemExtran.Extension.Help.AssignHelpCommand");
        }

        public override string Caption
        {
            get
            {
                // The caption is built from a localized resource through the base helper.
                return MakeFullToolbarCaption(Resources.ASSIGN_TOOLBAR_CAPTION);
            }
        }

        public override string Name
        {
            get
            {
                // Fixed identifier, unlike the localized Caption.
                return "FOGAssignToolbar";
            }
        }
    }
}
