/*
 * Runs a level-assignment command on the current project's network in one of two places: the
 * longitudinal profile editor when its dockable window exists and is visible, or else the features
 * selected in the map. Assign validates the configuration, picks the path and shows any non-null
 * command result on the application window. Derived classes implement both paths with the shared
 * helpers here. These check for a terrain raster and a non-empty selection, ask the user for a
 * height, and run map-side level adjustments inside one workspace edit that is committed or
 * aborted as a unit.
 */
using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Network.Assign
{
    abstract class AssignerWorkflow
    {
        public IFogExtension Extension { get; set; }
        public ApplicationContext Context { get; set; }

        protected ICalveNia CurrentProject
        {
            get { return Extension.ProjectRepository.CurrentProject; }
        }

        protected IFogStructure Structure
        {
            get { return CurrentProject.Structure; }
        }

        public void Assign(string operationCaption)
        {
            // Validate runs before anything touches Extension or Context, so a missing dependency
            // surfaces as InvalidOperationException.
            Validate();

            var longitudinalProfileWindow = Structure.LongitudinalSections.EditorDockableWindow;
            ICommandResult commandResult;

            if (IsProfileWindowVisible(longitudinalProfileWindow))
                commandResult = AssignInLongitudalProfile(longitudinalProfileWindow);
            else
                commandResult = AssignInMapSelection(operationCaption);

            // Derived classes return null when the entered height is rejected, and then nothing is
            // shown.
            if (commandResult != null)
                commandResult.Show(Context.ApplicationWnd);
        }

        protected abstract ICommandResult AssignInLongitudalProfile(
            IDockableWindow longitudinalProfileWindow);

        protected virtual void Validate()
        {
            if (Extension == null)
                throw new InvalidOperationException("Extension is null");
            if (Context == null)
                throw new InvalidOperationException("Context is null");
        }

        protected static bool IsProfileWindowVisible(IDockableWindow longitudinalProfileWindow)
        {
            return longitudinalProfileWindow != null && longitudinalProfileWindow.IsVisible();
        }

        protected abstract ICommandResult AssignInMapSelection(string operationCaption);

        protected void ValidateTerrainModelAvailability()
        {
            if (Structure.RasterLayer == null)
                throw new NotApplicableDataException(Resources.WARNING_NO_TERRAIN_LEVEL_IN_MODEL);
        }

        protected ILongitudalProfileDialogCommands GetLongitudinalProfileDialog(
            IDockableWindow dockableWindow)
        {
            return dockableWindow.GetUserData<ILongitudalProfileDialogCommands>();
        }

        protected void ValidateManholeToTerrainAssignment(IFogElement manholeElement)
        {
            // The selection is checked before the terrain model, so when neither is present the
            // selection message is the one reported.
            ValidateGeneralManholeAssignment(manholeElement);
            ValidateTerrainModelAvailability();
        }

        protected void ValidateGeneralManholeAssignment(IFogElement manholeElement)
        {
            if (!manholeElement.ESRIFeatureLayer.HasNotEmptySelection())
                throw new NotApplicableDataException(Resources.NO_PROFILE_OR_SELECTION);
        }

        protected double GetHeight()
        {
            using (var dlg = new FormAssignHeght())
            {
                dlg.Precision = Extension.Options.ProjectSettings.NetworkLevelPrecision;
                // Cancel is reported as double.NaN rather than a number, and callers hand the
                // value to their HeightValidator.
                if (dlg.ShowDialog(Context.ApplicationWnd) == System.Windows.Forms.DialogResult.Cancel)
                    return double.NaN;

                return dlg.Value;
            }
        }

        protected void ValidateGeneralPipeAssignment(IFogElement pipeElement)
        {
            if (!pipeElement.ESRIFeatureLayer.HasNotEmptySelection())
                throw new NotApplicableDataException(Resources.NO_PROFILE_OR_SELECTION);
        }

        protected ICommandResult UpdateLevelsWithinEditSession(
            Func<IAdjustLevels, ICommandResult> adjustLevels, string editOperationName)
        {
            // The level adjuster runs inside a workspace edit that is committed under
            // editOperationName only when the result reports Success. A failed result or any
            // exception aborts the edit, and the exception is rethrown to Assign's caller.
            var workspaceEditingOperation = FogWorkspaceEditingOperation.Create(Structure.Workspace);

            workspaceEditingOperation.StartEditing();
            try
            {
                var levelAdjuster = Structure.Network.LevelAdjuster;
                var adjustmentResult = adjustLevels(levelAdjuster);

                if (adjustmentResult.Success)
                    workspaceEditingOperation.StopEditing(editOperationName);
                else
                    workspaceEditingOperation.AbortEditing();

                return adjustmentResult;
            }
            catch (Exception)
            {
                workspaceEditingOperation.AbortEditing();
                throw;
            }
        }
    }
}
