/*
 * Command that calls AdjustManholeBottomLevelToTopLevel on the current project's network level
 * assigner when clicked. The constructor sets the bitmap resource, category, captions and command
 * name. OnClicked fetches the assigner from the project structure, hands it the command caption,
 * and reports any failure to the user through the context instead of letting it escape. EPANET
 * projects get their own caption wording.
 */
using System;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Project;
using FOG.Interfaces;

namespace FOG.Extension.Network.AssignValues
{
    /// <summary>
    /// The fixed Guid and ProgId identify the class to COM; ClassInterfaceType.None means no class
    /// interface is generated, so COM clients reach it only through the interfaces it implements.
    /// </summary>
    [System.Runtime.InteropServices.ProgId("FOG.Extension.Network.LowestLevelFromTopLevelCommand")]
    [System.Runtime.InteropServices.Guid("9DFBA81B-BFCF-4d72-933F-D12317998FC2")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public sealed class LowestLevelFromTopLevelCommand : FOGMxCommand
    {
        public LowestLevelFromTopLevelCommand()
        {
            // The bitmap is named by a dotted resource path under this command's namespace.
            base.BitmapName = "FOG.Extension.Network.AssignValues.res.LowestLevelFromTopLevelCommand.bmp";
            base.ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "Network_LowestLevelFromTopLevelCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            // Two captions are registered, one keyed by NotDefined and one keyed by EPANET, so an
            // EPANET project shows elevation wording instead.
            SetCaptionMessageTooltip(ProjectTypes.NotDefined,
                Resources.LOWEST_LEVEL_FROM_TOP_LEVEL_COMMAND);
            SetCaptionMessageTooltip(ProjectTypes.EPANET,
                Resources.ELEVATION_FROM_TOP_LEVEL_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                ILevelAssignerWithGui levelAssigner = CurrentProject.Structure.Network.LevelAssignerGui;
                // The caption is read through the ICommand interface and passed to the assigner.
                levelAssigner.AdjustManholeBottomLevelToTopLevel(((ICommand)this).Caption);
            }
            catch (NotApplicableDataException ex)
            {
                // Inapplicable data is reported as information showing only its message; this
                // clause must precede the general Exception clause, which C# would otherwise
                // reject as unreachable.
                Context.ShowInfoMessage(ex.Message);
            }
            catch (Exception ex)
            {
                // Any other failure is shown as an error using ToString(), which includes the
                // exception type and stack trace.
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            // Enabled exactly when the editor is editing the current project; base.IsEnabled() is
            // not consulted here.
            return Extension.Editor.IsEditingCurrentProject;
        }
    }
}
