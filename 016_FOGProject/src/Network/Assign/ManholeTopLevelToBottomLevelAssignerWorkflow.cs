/*
 * Sets manhole top levels from their bottom levels using a user-entered height, either in the
 * profile editor or on the selected manholes in the map. A HeightValidator is required, and a
 * rejected height ends the command with no result.
 */
using System;
using ESRI.ArcGIS.Framework;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Network.Assign
{
    class ManholeTopLevelToBottomLevelAssignerWorkflow : AssignerWorkflow
    {
        public IHeightValidator HeightValidator { get; set; }

        protected override ICommandResult AssignInLongitudalProfile(
            IDockableWindow longitudinalProfileWindow)
        {
            // Here the height is asked for before the profile dialog is looked up.
            var height = GetHeight();
            if (HeightValidator.IsHeightInvalid(height))
                return null;

            var longitudinalProfileDialog = GetLongitudinalProfileDialog(longitudinalProfileWindow);
            return longitudinalProfileDialog.RunCommandHightManholeByBottom(height);
        }

        protected override ICommandResult AssignInMapSelection(string operationCaption)
        {
            var manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            ValidateGeneralManholeAssignment(manholeElement);

            var height = GetHeight();
            if (HeightValidator.IsHeightInvalid(height))
                return null;

            // The adjustment runs inside one workspace edit named by TOP_LEVEL_FROM_BOTTOM_LEVEL
            // and is committed only when it succeeds.
            return UpdateLevelsWithinEditSession(
                levelAdjuster => levelAdjuster.AdjustManholeTopLevelToBottomLevel(operationCaption, height),
                Resources.TOP_LEVEL_FROM_BOTTOM_LEVEL);
        }

        protected override void Validate()
        {
            base.Validate();

            if (HeightValidator == null)
                throw new InvalidOperationException("HeightValidator is null");
        }
    }
}
