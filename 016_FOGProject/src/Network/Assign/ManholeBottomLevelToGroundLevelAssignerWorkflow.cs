/*
 * Sets manhole bottom levels from the terrain using a height entered by the user, either in the
 * profile editor or on the selected manholes in the map. Both paths require a terrain raster and a
 * HeightValidator, and both stop with no result when the validator rejects the height.
 */
using System;
using ESRI.ArcGIS.Framework;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Network.Assign
{
    class ManholeBottomLevelToGroundLevelAssignerWorkflow : AssignerWorkflow
    {
        public IHeightValidator HeightValidator { get; set; }

        protected override ICommandResult AssignInLongitudalProfile(
            IDockableWindow longitudinalProfileWindow)
        {
            // Terrain is checked before the height dialog opens, so the user is not asked for a
            // value that cannot be applied.
            ValidateTerrainModelAvailability();

            var height = GetHeight();
            if (HeightValidator.IsHeightInvalid(height))
                return null;

            var longitudinalProfileDialog = GetLongitudinalProfileDialog(longitudinalProfileWindow);
            return longitudinalProfileDialog.RunCommandBottomManholeToGroundLevel(height);
        }

        protected override ICommandResult AssignInMapSelection(string operationCaption)
        {
            var manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            ValidateManholeToTerrainAssignment(manholeElement);

            var height = GetHeight();
            if (HeightValidator.IsHeightInvalid(height))
                return null;

            return UpdateLevelsWithinEditSession(
                levelAdjuster => levelAdjuster.AdjustManholeBottomLevelToGroundLevel(operationCaption, height),
                Resources.LOWEST_LEVEL_FROM_TERRAIN);
        }

        protected override void Validate()
        {
            base.Validate();

            if (HeightValidator == null)
                throw new InvalidOperationException("HeightValidator is null");
        }
    }
}
