/*
 * Command that calls AdjustManholeTopLevelToGroundLevel on the current project's network level
 * assigner, passing its caption. Unlike the manhole-pipe commands it is not restricted by project
 * type: it is enabled whenever the base checks pass and the current project is being edited.
 * Failures become information messages for inapplicable data or error messages with full details
 * for anything else.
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
    /// The ProgId and Guid give the class a stable COM identity; ClassInterfaceType.None exposes it
    /// only through its implemented interfaces.
    /// </summary>
    [System.Runtime.InteropServices.ProgId("FOG.Extension.Network.TopLevelEqualToTerrainLevelCommand")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("6EA40F74-3F43-4db7-95EC-6831FD236236")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class TopLevelEqualToTerrainLevelCommand : FOGMxCommand
    {
        public TopLevelEqualToTerrainLevelCommand()
        {
            // The bitmap is given as a dotted resource path under the command's namespace.
            base.BitmapName = "FOG.Extension.Network.AssignValues.res.TopLevelEqualToTerrainLevelCommand.bmp";
            base.ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "Network_TopLevelEqualToTerrainLevelCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            // Only the NotDefined caption is registered for this command.
            SetCaptionMessageTooltip(ProjectTypes.NotDefined,
                Resources.TOP_LEVEL_EQUAL_TO_TERRAIN_LEVEL_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                ILevelAssignerWithGui levelAssigner = CurrentProject.Structure.Network.LevelAssignerGui;
                // The assigner receives the caption obtained through the ICommand interface.
                levelAssigner.AdjustManholeTopLevelToGroundLevel(((ICommand)this).Caption);
            }
            catch (NotApplicableDataException ex)
            {
                // Inapplicable data is reported as information showing only the exception message;
                // this clause precedes the general one as C# requires.
                Context.ShowInfoMessage(ex.Message);
            }
            catch (Exception ex)
            {
                // Other exceptions are shown as errors with ToString(), which carries the type and
                // stack trace.
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            // EPANET projects are not excluded here; base.IsEnabled() is evaluated first, and the
            // editor is queried only when it returns true.
            return base.IsEnabled() &&
                Extension.Editor.IsEditingCurrentProject;
        }
    }
}
