/*
 * Adds a COM command that opens a single modeless find-structure dialog for the current extension.
 * It is enabled only when the base class allows it and a project is open. A click brings forward
 * any dialog of that type that is already open instead of creating another.
 */
using System.Linq;
using System.Runtime.InteropServices;
using FOG.Interfaces;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Project;

namespace FOG.Extension.Selection
{
    /// <summary>
    /// Поиск элемента структуры
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Base.FindStructureCommand")]
    [ComVisible(true)]
    [Guid("E91A7B3C-7801-404e-B495-0B576D240092")]
    public sealed class FindStructureCommand : FOG.Common.FOGMxCommand
    {
        public FindStructureCommand() : base() {
            ButtonType = FogButtonTypes.Command;
            BitmapName = "FOG.Extension.Selection.res.FindStructureCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "FOGDesign_FindStructureCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(
                ProjectTypes.None | ProjectTypes.MouseDesign | ProjectTypes.SewerDesign | ProjectTypes.WaterDesign,
                Resources.FIND_STRUCTURE_COMMAND
            );
        }

        protected override void OnClicked()
        {
            var dialog =
                CommonUtils.FindOpenedForms<FogFindStructureDialog>().FirstOrDefault();
            if (dialog !=null)
            {
                dialog.Activate();
                return;
            }
            // The new dialog is shown modeless, owned by the application window, and this command
            // keeps no reference to it; the next click finds it by searching the open forms.
            dialog = new FogFindStructureDialog(Extension);
            dialog.Show(Context.ApplicationWnd);
        }

        protected override bool IsEnabled()
        {
            return base.IsEnabled() && CurrentProject != null;
        }
    }
}
