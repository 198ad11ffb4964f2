/*
 * Adds a COM command button that opens the selection manager of the current project's network. The
 * constructor sets the button type, bitmap resource name, category and text, then the command
 * name. The caption comes from one resource string applied to the four listed project types.
 */
using System.Runtime.InteropServices;
using FOG.Interfaces;
using FOG.Common;
using FOG.Extension.Properties;

namespace FOG.Extension.Base
{
    [Guid("A28BA2C4-17B0-42d7-A15C-324E6CF48E1F")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Base.SelectionManagerCommand")]
    [ComVisible(true)]
    public sealed class SelectionManagerCommand : FOG.Common.FOGMxCommand
    {

        #region Constructors

        public SelectionManagerCommand()
            : base()
        {
            ButtonType = FogButtonTypes.Command;
            BitmapName = "FOG.Extension.Selection.res.SelectionManagerCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "FOGDesign_SelectionManagerCommand";
        }

        #endregion Constructors

        #region implementation FogMxCommand

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(
                ProjectTypes.None | ProjectTypes.MouseDesign | ProjectTypes.SewerDesign | ProjectTypes.WaterDesign,
                Resources.SELECTION_MANAGER_COMMAND
            );
        }

        #endregion implementation FogMxCommand

        protected override void OnClicked()
        {
            // Passes no arguments and keeps no state; what appears depends entirely on the network
            // selection object.
            CurrentProject.Structure.Network.Selection.ShowSelectionManager();
        }
    }
}
