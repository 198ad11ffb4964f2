/*
 * Shows a modeless dialog of checkable completion options and, when the user closes it with OK,
 * copies the checked options onto a selection completer and runs it against the configured
 * structure and default map context. CompleteSelection first validates Structure and Context and
 * builds the option set lazily through the overridable InitializeCheckingSet. The same option
 * collection instance is passed to each new dialog. If a FOGCheckingForm is already open, it is
 * only brought forward. Subclasses can replace the options, the completer type and the mapping
 * from options to completer flags.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.GUI;
using FOG.Common.Properties;
using FOG.Project.Objects;

namespace FOG.Project.Network.Selection
{
    public class FogSelectionCompletingConfigurator
    {
        /// <summary>
        /// These keys identify options in m_completionOptions, so InitializeCheckingSet and
        /// CollectCompleteSelectionGuiSettings must use the same key for each option.
        /// </summary>
        protected const string MANHOLES_CONNECTED_TO_SELECTED_PIPES = "ManholesConnectedToSelectedPipes";
        protected const string PIPES_BETWEEN_MANHOLES = "PipesBetweenManholes";
        protected const string STRUCTURED_ELEMENTS_CONNECTED_TO_PIPES = "StructuredElementsConnectedToPipes";
        protected const string STRUCTURED_ELEMENTS_CONNECTED_TO_MANHOLES = "StructuredElementsConnectedToManholes";
        protected const string CONNECTION_POINTS_RELATED_TO_SELECTION = "ConnectionPointsRelatedToSelection";

        public ApplicationContext Context { get; set; }
        public IFogStructure Structure { get; set; }

        /// <summary>
        /// Built on the first CompleteSelection call and kept for the life of the configurator.
        /// </summary>
        protected FogCheckableItemsCollection m_completionOptions;

        public void CompleteSelection()
        {
            // Validation runs before the open-dialog check, so a missing Structure or Context
            // throws even when a dialog is already shown.
            Validate();
            // Allows only one completion dialog at a time: an open FOGCheckingForm is activated
            // instead of a second one being created.
            FOGCheckingForm selectionCompletionTypesDialog = CommonUtils.FindOpenedForms<FOGCheckingForm>().FirstOrDefault();

            if (selectionCompletionTypesDialog != null)
            {
                selectionCompletionTypesDialog.Activate();
                return;
            }

            selectionCompletionTypesDialog = new FOGCheckingForm(m_completionOptions) { Text = Resources.CAPTION_COMPLETE_SELECTION_DIALOG };
            selectionCompletionTypesDialog.SetDialogHelpCode(FogHelpCodes.HelpCode_DialogCompleteSelection);
            // The dialog is shown modelessly, so the work runs from the FormClosed handler, and
            // only when the result is OK; any other way of closing does nothing.
            selectionCompletionTypesDialog.FormClosed +=
                (s, e) =>
                {
                    if (selectionCompletionTypesDialog.DialogResult == DialogResult.OK)
                    {
                        DoCompleteSelection();
                    }
                };
            selectionCompletionTypesDialog.Show(Context.ApplicationWnd);
        }

        private void Validate()
        {
            if (Structure == null)
            {
                throw new System.InvalidOperationException("Structure is null");
            }

            if (Context == null)
            {
                throw new System.InvalidOperationException("Context is null");
            }

            // The options are created here on first use.
            if (m_completionOptions == null)
            {
                 InitializeCheckingSet();
            }

            // This second check catches an override of InitializeCheckingSet that leaves the
            // collection unset.
            if (m_completionOptions == null)
            {
                throw new System.InvalidOperationException("Completing options are null");
            }
        }

        /// <summary>
        /// Registers five options. An override must assign m_completionOptions, or Validate throws.
        /// </summary>
        protected virtual void InitializeCheckingSet()
        {
            m_completionOptions = new FogCheckableItemsCollection();
            m_completionOptions.AddRange(new CheckableItem(MANHOLES_CONNECTED_TO_SELECTED_PIPES,
                                                           Resources.MANHOLES_CONNECTED_TO_SELECTED_PIPES),
                                         new CheckableItem(PIPES_BETWEEN_MANHOLES, Resources.PIPES_BETWEEN_MANHOLES),
                                         new CheckableItem(CONNECTION_POINTS_RELATED_TO_SELECTION,
                                                           Resources.CONNECTION_POINTS_RELATED_TO_SELECTION),
                                         new CheckableItem(STRUCTURED_ELEMENTS_CONNECTED_TO_PIPES,
                                                           Resources.STRUCTURED_ELEMENTS_CONNECTED_TO_PIPES),
                                         new CheckableItem(STRUCTURED_ELEMENTS_CONNECTED_TO_MANHOLES,
                                                           Resources.STRUCTURED_ELEMENTS_CONNECTED_TO_MANHOLES));
        }

        private void DoCompleteSelection()
        {
            // A factory method, so subclasses can supply a derived completer.
            FogSelectionCompleter selectionCompleter = InstantiateSelectionCompleter();
        
            // The GUI flags must be copied before the completer runs.
            CollectCompleteSelectionGuiSettings(selectionCompleter);
            selectionCompleter.MapContext = Context.DefaultMapContext;
            selectionCompleter.Structure = this.Structure;


            // The status-bar progress bar is disposed once CompleteSelection returns or throws.
            using (var progressBar = new FOG.Common.ProgressBars.ArcMapStatusBarProgressBar(Context.Application.StatusBar))
            {
                selectionCompleter.ProgressBar = progressBar;
                selectionCompleter.CompleteSelection();
            }
        }

        public virtual FogSelectionCompleter InstantiateSelectionCompleter()
        {
            return new FogSelectionCompleter();
        }

        protected virtual void CollectCompleteSelectionGuiSettings(FogSelectionCompleter selectionCompleter)
        {
            // TryGetValue can yield null when a subclass's option set lacks a key. Such options
            // are treated as unchecked. Only checked options set a flag, and unchecked ones leave
            // the completer's flag at whatever value it already holds.
            var manholesPipesListItem = m_completionOptions.TryGetValue(MANHOLES_CONNECTED_TO_SELECTED_PIPES);

            if (manholesPipesListItem != null && manholesPipesListItem.Checked)
            {
                selectionCompleter.AddManholesConnectedToSelectedPipes = true;
            }

            var pipesBetweenManholes = m_completionOptions.TryGetValue(PIPES_BETWEEN_MANHOLES);

            if (pipesBetweenManholes != null && pipesBetweenManholes.Checked)
            {
                selectionCompleter.AddPipesBetweenManholes = true;
            }

            var connectionPointsRelatedToSelection =
                m_completionOptions.TryGetValue(CONNECTION_POINTS_RELATED_TO_SELECTION);
            if (connectionPointsRelatedToSelection != null && connectionPointsRelatedToSelection.Checked)
            {
                selectionCompleter.AddConnectionPointsRelatedToSelection = true;
            }

            var structuredElementsConnectedToPipes =
                m_completionOptions.TryGetValue(STRUCTURED_ELEMENTS_CONNECTED_TO_PIPES);
            if (structuredElementsConnectedToPipes != null && structuredElementsConnectedToPipes.Checked)
            {
                selectionCompleter.AddPipeStructures = true;
            }

            var structuredElementsConnectedToManholes =
                m_completionOptions.TryGetValue(STRUCTURED_ELEMENTS_CONNECTED_TO_MANHOLES);
            if (structuredElementsConnectedToManholes != null && structuredElementsConnectedToManholes.Checked)
            {
                selectionCompleter.AddManholesStructures = true;
            }
        }
    }
}
