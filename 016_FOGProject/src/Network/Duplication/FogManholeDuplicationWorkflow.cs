/*
 * Runs manhole duplication on the current selection. CanPerform tells whether the structure has
 * manhole and pipe feature classes with layers while the current project is being edited. Perform
 * checks the selection, turns it into a network path and hands it to
 * Structure.Network.DuplicateManholes, then updates and redraws the map. A selection that is too
 * small, or a failure while collecting the path, is shown as a message and ends the call without
 * an exception.
 */
using System;

using FOG.Common;
using FOG.Common.Controls;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Network.Duplication
{
	/// <summary>
	/// Workflow for duplication of the manhole items
	/// </summary>
	public class FogManholeDuplicationWorkflow
	{
        /// <summary>
        /// Gets or sets Structure
        /// </summary>
        public IFogStructure Structure { get; set; }
		
        /// Checks if workflow can be performed by given extensions or not
		public bool CanPerform(IFogExtension extension)
		{
            if(extension == null || Structure == null)
			{
				return false;
			}

			IFogElement manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
			IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];

			if(manholeElement == null || pipeElement == null)
			{
				return false;
			}

			return manholeElement.IsFeatureClass && manholeElement.ESRIFeatureLayer != null && 
				pipeElement.IsFeatureClass && pipeElement.ESRIFeatureLayer != null &&
				extension.Editor.IsEditingCurrentProject;
		}

        /// Performs workflow
		public void Perform(FOG.Common.ApplicationContext context)
		{
			if(context == null)
			{
                throw new System.ArgumentNullException("context");
			}
			if(Structure == null)
			{
				throw new System.InvalidOperationException("Structure is not initialized");
			}

			IFogElement manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
			IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];

			// Quick check on the raw selection counts before the path is built; the minimum is
			// three manholes joined by two pipes.
			if(manholeElement.SelectedFeatureCount < 3 ||
				pipeElement.SelectedFeatureCount < 2)
			{
				context.ShowInfoMessage(Resources.NOT_ENOUGH_SELECTION_TO_COPY_MANHOLES);

				return;
			}

            Structure.ObjectGroupFactory.DisposeAllFogObjects();

			IFogNetworkPath pathSelection;

			try
			{
				// Validation problems become a warning with their message. Any other exception is
				// shown as an error with its full text, stack trace included.
				pathSelection = Structure.Network.CollectSelectionToNetworkPath(null, false);
			}
			catch(FogValidationException validationException)
			{
				context.ShowWarningMessage(validationException.Message);

				return;
			}
			catch(Exception exception)
			{
                context.ShowErrorMessage(exception.ToString());

                return;
			}

			// The same minimum is checked again on the collected path itself.
			if(pathSelection.Pipes.Count < 2 || pathSelection.Manholes.Count < 3)
			{
				context.ShowInfoMessage(Resources.NOT_ENOUGH_SELECTION_TO_COPY_MANHOLES);

				return;
			}

            Structure.Network.DuplicateManholes(pathSelection);

			// The map cache is updated before the redraw.
			context.DefaultMapContext.UpdateMapCacheIfRequired();
            context.DefaultMapContext.Refresh();
		}
	}
}
