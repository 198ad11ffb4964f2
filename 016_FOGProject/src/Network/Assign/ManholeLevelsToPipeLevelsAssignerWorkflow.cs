/*
 * Assigns manhole levels from pipe levels, either in the profile editor or on the selected
 * manholes in the map, without asking for a height.
 */
using ESRI.ArcGIS.Framework;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Network.Assign
{
    class ManholeLevelsToPipeLevelsAssignerWorkflow : AssignerWorkflow
    {
        protected override ICommandResult AssignInLongitudalProfile(
            IDockableWindow longitudinalProfileWindow)
        {
            var longitudinalProfileDialog = GetLongitudinalProfileDialog(longitudinalProfileWindow);
            return longitudinalProfileDialog.RunCommandBottomManholeToPipes();
        }

        protected override ICommandResult AssignInMapSelection(string operationCaption)
        {
            var manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            // Only a non-empty manhole selection is required; no terrain raster or height is
            // involved, so the base Validate is enough.
            ValidateGeneralManholeAssignment(manholeElement);

            return UpdateLevelsWithinEditSession(
                levelAdjuster => levelAdjuster.AdjustManholeLevelsToPipeLevels(operationCaption),
                Resources.MANHOLE_LEVEL_EQUAL_TO_PIPE_LEVEL);
        }
    }
}
