/*
 * Sets manhole top levels equal to the terrain level, either in the profile editor or on the
 * selected manholes in the map, with no height prompt.
 */
using ESRI.ArcGIS.Framework;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Network.Assign
{
    class ManholeTopLevelToGroundLevelAssignerWorkflow : AssignerWorkflow
    {
        protected override ICommandResult AssignInLongitudalProfile(
            IDockableWindow longitudinalProfileWindow)
        {
            // Both paths require a terrain raster; the map path also requires a non-empty manhole
            // selection, which is checked first.
            ValidateTerrainModelAvailability();

            var longitudinalProfileDialog = GetLongitudinalProfileDialog(longitudinalProfileWindow);
            return longitudinalProfileDialog.RunCommandTopManholeToGroundLevel();
        }

        protected override ICommandResult AssignInMapSelection(string operationCaption)
        {
            var manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            ValidateManholeToTerrainAssignment(manholeElement);

            return UpdateLevelsWithinEditSession(
                levelAdjuster => levelAdjuster.AdjustManholeTopLevelToGroundLevel(operationCaption),
                Resources.TOP_LEVEL_EQUAL_TO_TERRAIN_LEVEL);
        }
    }
}
