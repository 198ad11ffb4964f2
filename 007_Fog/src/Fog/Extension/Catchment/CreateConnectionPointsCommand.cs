/*
 * Creates connection points from the current map selection as one undoable edit on the workspace
 * of the connection-points element. OnClicked starts editing, asks the catchment structure to
 * create the points, then commits and refreshes, or rolls back. IsEnabled allows the command only
 * while the current project is being edited, the connection-points layer exists, and the
 * configured parent element is a feature class with a selection. For Waste projects a pipe
 * selection is also enough.
 */
using System;
using Fog.Extension.Impl;
using FOG.Common;
using FOG.Interfaces;

namespace Fog.Extension.Catchment
{
    /// <summary>
    /// Command to create connection points for demand nodes assigned to source areas or source areas assigned to manholes
    /// </summary>
    public abstract class CreateConnectionPointsCommand : FogMxCommand
    {
        protected CreateConnectionPointsCommand()
            : base()
        {
            this.BitmapName = "Fog.Extension.Catchment.res.CreateConnectionPointsCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "Catchment_CreateConnectionPointsCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(
                (ProjectTypes)(-1),
                Properties.Resources.CREATE_CONNECTION_POINTS_COMMAND);
            // Waste projects get their own caption text, registered after the general text set on
            // the call above.
            SetCaptionMessageTooltip(ProjectTypes.Waste,
                Properties.Resources.CREATE_DEMAND_NODES_COMMAND_CAPTION);
        }

        protected override void OnClicked()
        {
            IFogElement elementEntry = this.CurrentProject.Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
            FogWorkspaceEditingOperation editOperation = FogWorkspaceEditingOperation.Create(elementEntry.Workspace);
            try
            {
                editOperation.StartEditing();

                // A false result is thrown as OperationAbortedException, so the edit is rolled
                // back without an error message.
                if (!CurrentProject.Structure.Catchment.CreateConnectionPointsBySelection())
                    throw new OperationAbortedException();

                editOperation.StopEditing(Properties.Resources.CREATE_CONNECTION_POINTS);

                // The element is refreshed only after StopEditing returns, so that it shows the
                // committed points.
                elementEntry.Refresh();
            }
            catch (OperationAbortedException)
            {
                editOperation.AbortEditing();
            }
            catch (Exception exception)
            {
                // Any other failure also rolls the edit back before the full exception text is
                // shown to the user.
                editOperation.AbortEditing();
                this.Context.ShowErrorMessage(exception.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            bool isenabled = false;
            if (base.IsEnabled())
            {
                isenabled = this.Extension.Editor.IsEditingCurrentProject;
                if (isenabled)
                {
                    IFogElement cppELement = this.CurrentProject.Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
                    // The flag is cleared again here, so the command is enabled only if one of the
                    // checks below sets it.
                    isenabled = false;
                    if (cppELement != null && cppELement.ESRIFeatureLayer != null)
                    {
                        IFogElement cppParentElement = this.CurrentProject.Structure[CurrentProject.Structure.Catchment.ConnectionPointParent];
                        if (cppParentElement != null && cppParentElement.IsFeatureClass)
                        {
                            if (CurrentProject.ProjectType == ProjectTypes.Waste)
                            {
                                IFogElement pipesElement = this.CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME];
                                // Pipes are looked up only for Waste projects, and a missing pipes
                                // element just leaves the parent selection as the only test.
                                isenabled = cppParentElement.IsExistSelection || (pipesElement != null && pipesElement.IsExistSelection);
                            }
                            else
                            {
                                isenabled = cppParentElement.IsExistSelection;
                            }
                        }
                    }
                }
            }
            return isenabled;
        }
    }
}
