/*
 * Creates connection points from the current map selection inside one workspace edit operation, so
 * a declined or failed creation is discarded as a unit. The click handler opens editing on the
 * workspace of the connection point container and hands the creation to the project's catchment
 * object. It then stops editing and refreshes the container. IsEnabled decides availability from
 * the editing state, the layers and the selection, and reports its result back to the catchment
 * object.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Extension.Catchment
{
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Catchment.CreateConnectionPointsCommand")]
    [ComVisible(true)]
    [Guid("61C4F350-4954-4643-984D-C860EB649A0C")]
    public sealed class CreateConnectionPointsCommand : FOGMxCommand    
    {
        public CreateConnectionPointsCommand()
            : base()
        {
            this.BitmapName = "FOG.Extension.Catchment.res.CreateConnectionPointsCommand.bmp";
			this.ResetCategory();
			ResetCaptionMessageTooltip();
            m_commandName = "Catchment_CreateConnectionPointsCommand";
        }

		public override void ResetCaptionMessageTooltip()
        {
        	this.SetCaptionMessageTooltip(ProjectTypes.All, new string[] { 
                FOG.Extension.Properties.Resources.CREATE_CONNECTION_POINTS_COMMAND });
            this.SetCaptionMessageTooltip(ProjectTypes.Pipes, new string[] { 
                FOG.Extension.Properties.Resources.CREATE_DEMAND_NODES_COMMAND_CAPTION });
        }

        protected override void OnClicked()
        {
            // This container is used for its Workspace and is refreshed later. IsEnabled only
            // returns true when this element exists and has a feature layer.
            IFogElement fogConnectionPointContainer = this.CurrentProject.Structure[
                StructureConstants.ConnectionPoints.ELEMENT_NAME];
           
            FogWorkspaceEditingOperation fogEditing = FogWorkspaceEditingOperation.Create(fogConnectionPointContainer.Workspace);
            try 
            {
                fogEditing.StartEditing();

                // A false result is turned into OperationAbortedException. That sends it down the
                // same abort path as a cancel: the edit is discarded and no error is shown.
                if (!this.CurrentProject.Structure.Catchment.CreateConnectionPointsBySelection())
                {
                    throw new OperationAbortedException();
                }
                fogEditing.StopEditing(FOG.Extension.Properties.Resources.CREATE_CONNECTION_POINTS);
                // The refresh runs only after StopEditing has committed, so the redraw shows the
                // new points.
                fogConnectionPointContainer.Refresh();
            }
            catch (OperationAbortedException) { fogEditing.AbortEditing(); }
            catch (Exception ex) { fogEditing.AbortEditing(); this.Context.ShowErrorMessage(ex.ToString()); }
        }

        /// <summary>
        /// Enabled only when all of these hold: the base check passes, the current project is being
        /// edited, the connection point element has a feature layer, the parent element named by
        /// the catchment is a feature class, and something is selected.
        /// </summary>
        protected override bool IsEnabled()
        {
            bool isEnabled = false;
            if (base.IsEnabled())
            {
                isEnabled = this.Extension.Editor.IsEditingCurrentProject;
                if (isEnabled)
                {
                    // Reset here so the command stays disabled unless every later check succeeds.
                    isEnabled = false;
                    IFogElement fogNodeContainer = this.CurrentProject.Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
                    if (fogNodeContainer != null && fogNodeContainer.ESRIFeatureLayer != null)
                    {
                        IFogElement fogPipeContainer = this.CurrentProject.Structure[this.CurrentProject.Structure.Catchment.ConnectionPointParent];
                        if (fogPipeContainer != null && fogPipeContainer.IsFeatureClass)
                        {
                            // For Pipes projects, a selection in the Pipes element also enables
                            // the command. For example, a parent with nothing selected plus one
                            // selected pipe gives true.
                            if (this.CurrentProject.ProjectType == ProjectTypes.Pipes)
                            {
                                IFogElement fogPipesElement = this.CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME];
                                isEnabled = fogPipeContainer.IsExistSelection || (fogPipesElement != null && fogPipesElement.IsExistSelection); 
                            }
                            else
                            {
                                isEnabled = fogPipeContainer.IsExistSelection; 
                            }
                        }
                    }
                }
                // The final value is reported even when it is false. It is not reported when the
                // base check fails, because this line is skipped then.
                this.CurrentProject.Structure.Catchment.RequestsCreateConnectionEnabled(isEnabled);
            }
            return isEnabled;
        }
    }
}
