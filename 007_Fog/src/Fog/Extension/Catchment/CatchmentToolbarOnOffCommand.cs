/*
 * A check-button command that shows or hides a docked toolbar. It maps project types to the
 * toolbar ProgID to dock and to caption texts. EpanetWasserVersorger projects get a demand toolbar
 * and a demand-zone caption, and HystemExtran projects get their own area wording.
 */
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Extension.Catchment
{
    /// <summary>Implements <see cref="FogCommand"/> object which shows/hides the catchment toolbar.</summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Catchment.CatchmentToolbarOnOffCommand")]
    [Guid("F125F769-048F-4550-9375-32B93155BE88")]
    public sealed class CatchmentToolbarOnOffCommand : Common.FOGMxCommand
    {
        /// <summary>Creates the command itself.</summary>
        public CatchmentToolbarOnOffCommand()
            : base()
        {
            ButtonType = FogButtonTypes.CheckButton;
            // One ProgID is given for all project types and a separate one for
            // EpanetWasserVersorger projects.
            SetDockedToolBarProgIDs(ProjectTypes.Any, "Fog.HystemExtran.Extension.Catchment.CatchmentToolbar");
            SetDockedToolBarProgIDs(ProjectTypes.EpanetWasserVersorger,
                "FOG.Extension.Catchment.FOGEpanetDemandToolbar");
            BitmapName = "FOG.Extension.Catchment.res.CatchmentToolbarOnOffCommand.bmp";
            // ResetCaptionMessageTooltip is virtual, so the override below runs here, during
            // construction.
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "Catchment_CatchmentToolbarOnOffCommand";
        }

        /// <summary>
        /// Reapplies the per-project-type captions. The constructor calls it, and it can be called
        /// again to restore them.
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Any, Properties.Resources.CATCHMENT_TOOLBAR_COMMAND_CAPTION);
            SetCaptionMessageTooltip(ProjectTypes.EpanetWasserVersorger,
                Properties.Resources.DEMAND_ZONE_TOOLBAR_COMMAND_CAPTION);
            // Translations for HDE
            SetHystemExtranCaptionMessageTooltip(Properties.Resources.AREA_TOOLBAR_COMMAND_CAPTION);
        }
    }
}
