/*
 * Registers a collapsed-toolbar button that docks the connection point construction toolbar for
 * every project type. It finds that toolbar through its PROG_ID constant, uses an embedded bitmap,
 * and sets captions per project type.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Extension.Catchment
{
    [Guid("1A3486C4-EBDA-427d-8213-310F3D839770")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Catchment.ConnectionPointToolbarCommand")]
    [ComVisible(true)]
    public sealed class ConnectionPointToolbarCommand : FOGMxCommand
    {
        public ConnectionPointToolbarCommand() 
            : base()
        {
            this.ButtonType = FogButtonTypes.CollapsedToolbar;
			// The ProgID comes from the toolbar's own constant rather than a copied string, so
			// renaming the toolbar's ProgID keeps this docking link intact.
			this.SetDockedToolBarProgIDs(
                ProjectTypes.All, 
                ConnectionPointConstructionToolbar.PROG_ID
            );
            this.BitmapName = "FOG.Extension.Catchment.res.ConnectionPointToolbarCommand.bmp";
			this.ResetCategory();
			ResetCaptionMessageTooltip();
            m_commandName = "Catchment_ConnectionPointToolbarCommand";
        }

		public override void ResetCaptionMessageTooltip()
        {
        	this.SetCaptionMessageTooltip(ProjectTypes.All, new string[] { 
                FOG.Extension.Properties.Resources.CONNECTION_POINT_TOOLBAR_COMMAND_CAPTION });
            // Pipes projects register their own caption, which uses the demand-node wording from
            // the resources.
            this.SetCaptionMessageTooltip(ProjectTypes.Pipes, new string[] { 
                FOG.Extension.Properties.Resources.DEMAND_NODES_TOOLBAR_COMMAND_CAPTION });
        }
    }
}
