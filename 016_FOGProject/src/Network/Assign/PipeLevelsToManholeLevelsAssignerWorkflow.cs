/*
 * Sets pipe levels equal to manhole levels, either in the profile editor or on the selected pipes
 * in the map.
 */
using ESRI.ArcGIS.Framework;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Network.Assign
{
    class PipeLevelsToManholeLevelsAssignerWorkflow : AssignerWorkflow
    {
        protected override ICommandResult AssignInLongitudalProfile(
            IDockableWindow longitudinalProfileWindow)
        {
            var longitudinalProfileDialog = GetLongitudinalProfileDialog(longitudinalProfileWindow);
            return longitudinalProfileDialog.RunCommandPipesToBottomManhole();
        }

        protected override ICommandResult AssignInMapSelection(string operationCaption)
        {
            var pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            // This variant checks the pipe layer's selection rather than the manhole layer's, and
            // it needs no terrain or height.
            ValidateGeneralPipeAssignment(pipeElement);

            return UpdateLevelsWithinEditSession(
                levelAdjuster => levelAdjuster.AdjustPipeLevelsToManholeLevels(operationCaption),
                Resources.PIPE_LEVEL_EQUAL_TO_MANHOLE_LEVEL);
        }
    }
}
