/*
 * Adds a COM-visible command button that asks the current project's network selection to complete
 * itself. The constructor sets the button type and the embedded bitmap resource name, then the
 * category and text, and finally the command name. The caption comes from a single resource string
 * shared by all four listed project types.
 */
using System.Runtime.InteropServices;
using FOG.Interfaces;
using FOG.Common;
using FOG.Extension.Properties;

namespace FOG.Extension.Base
{
    [Guid("3E139ECC-B2AD-4416-894A-FDC6D8DFD481")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Base.CompleteSelectionCommand")]
    [ComVisible(true)]
    public sealed class CompleteSelectionCommand : FOG.Common.FOGMxCommand
    {
        #region Constructors

        public CompleteSelectionCommand()
            : base()
        {
            ButtonType = FogButtonTypes.Command;
            BitmapName = "FOG.Extension.Selection.res.CompleteSelectionCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "FOGDesign_CompleteSelectionCommand";
        }

        #endregion Constructors

        #region implementation FogMxCommand

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(
                ProjectTypes.None | ProjectTypes.MouseDesign | ProjectTypes.SewerDesign | ProjectTypes.WaterDesign,
                Resources.COMPLETE_SELECTION_COMMAND
            );
        }

        #endregion implementation FogMxCommand

        #region event handlers

        protected override void OnClicked()
        {
            // All the work is passed to the selection object reached through the project
            // structure; this class keeps no state of its own.
            CurrentProject.Structure.Network.Selection.CompleteSelection();
        }

        #endregion event handlers
    }
}
