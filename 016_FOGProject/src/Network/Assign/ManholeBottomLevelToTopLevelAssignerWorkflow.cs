/*
 * Sets manhole bottom levels relative to their top levels by a user-entered height, either in the
 * profile editor or on the selected manholes in the map. Unlike the ground-level variant, no
 * terrain raster is needed, only a selection and a valid height.
 */
using System;
using ESRI.ArcGIS.Framework;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Network.Assign
{
    class ManholeBottomLevelToTopLevelAssignerWorkflow : AssignerWorkflow
    {
        public IHeightValidator HeightValidator { get; set; }

        protected override ICommandResult AssignInLongitudalProfile(
            IDockableWindow longitudinalProfileWindow)
        {
            var longitudinalProfileDialog = GetLongitudinalProfileDialog(longitudinalProfileWindow);

            var height = GetHeight();
            if (HeightValidator.IsHeightInvalid(height))
                return null;

            return longitudinalProfileDialog.RunCommandHightManholeByTop(height);
        }

        protected override ICommandResult AssignInMapSelection(string operationCaption)
        {
            var manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            ValidateGeneralManholeAssignment(manholeElement);

            var height = GetHeight();
            // A rejected height returns null, so Assign shows nothing and no edit session is
            // opened.
            if (HeightValidator.IsHeightInvalid(height))
                return null;

            return UpdateLevelsWithinEditSession(
                levelAdjuster => levelAdjuster.AdjustManholeBottomLevelToTopLevel(operationCaption, height),
                Resources.LOWEST_LEVEL_FROM_TOP_LEVEL);
        }

        protected override void Validate()
        {
            // The base checks run first, so a missing Extension or Context is reported before a
            // missing HeightValidator.
            base.Validate();

            if (HeightValidator == null)
                throw new InvalidOperationException("HeightValidator is null");
        }
    }
}
