/*
 * Adds a COM command of toolbar button type that is linked, for the four listed project types, to
 * a docked toolbar identified by ProgID. It adds no click handling of its own. The constructor
 * registers the toolbar link, bitmap, category, text and command name, and the caption is one
 * resource string for all four types.
 */
using System.Runtime.InteropServices;
using FOG.Interfaces;
using FOG.Common;
using FOG.Extension.Properties;

namespace FOG.Extension.Base
{
    [Guid("711CC56E-C504-43d0-BC4E-CC2EDF8433F8")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Base.SelectionCommand")]
    [ComVisible(true)]
    public sealed class SelectionCommand : FOG.Common.FOGMxCommand
    {
        #region Constructors

        public SelectionCommand()
            : base()
        {
            ButtonType = FogButtonTypes.Toolbar;
            // The ProgID is a plain string, so a renamed toolbar class is not detected at compile
            // time.
            SetDockedToolBarProgIDs(ProjectTypes.None | ProjectTypes.MouseDesign | ProjectTypes.SewerDesign | ProjectTypes.WaterDesign,
                "Fog.HystemExtran.Extension.Selection.SelectionToolbar");
            BitmapName = "FOG.Extension.Base.res.SelectionCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "Base_SelectionCommand";
        }

        #endregion Constructors

        #region implementation FogMxCommand

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(
                ProjectTypes.None | ProjectTypes.MouseDesign | ProjectTypes.SewerDesign | ProjectTypes.WaterDesign,
                Resources.SELECTION_COMMAND
            );
        }

        #endregion implementation FogMxCommand
    }
}
