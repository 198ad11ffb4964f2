/*
 * Base for network selection commands tied to the current project of an IFogExtension. The
 * constructor hooks project changes and builds an ApplicationContext that later supplies the owner
 * window, error messages and the map refresh. Each command opens a dialog to collect parameters,
 * then runs a selector against the project's structure. ShowSelectionManager and ShowFindDialog
 * reuse a form that is already open instead of opening a second one. Derived classes can replace
 * the above/below selector, the end pipes command, the selection manager and the search
 * strategies.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.GUI;
using FOG.Project.Network.Find;
using StructureConstants = FOG.Interfaces.StructureConstants;
using System.ComponentModel;

namespace FOG.Project.Network.Selection
{
    public abstract class FogNetworkSelection : IFogNetworkSelection
    {
        protected IFogExtension m_extension;
        protected FogCheckableItemsCollection m_checkableItems;
        protected ApplicationContext m_appContext;

        protected FogNetworkSelection(IFogExtension extension)
        {
            m_extension = extension;
            m_extension.ProjectRepository.OnCurrentProjectChanged += OnCurrentProjectChanged;
            m_appContext = new ApplicationContext(m_extension.Application);
            SelectionCompletingConfigurator = new FogSelectionCompletingConfigurator();
        }

        public ICalveNia CurrentProject
        {
            // May be null when no project is open; CompleteSelection and ShowSelectionManager
            // check for that case.
            get { return m_extension.ProjectRepository.CurrentProject; }
        }

        public IFogStructure Structure
        {
            get
            {
                return CurrentProject.Structure;
            }
        }

        protected FogSelectionCompletingConfigurator SelectionCompletingConfigurator { get; set; }

        /// <summary>
        /// Cancels and closes any open FOGCheckingForm, then unsubscribes itself, so only the first
        /// project change after construction reaches this handler.
        /// </summary>
        private void OnCurrentProjectChanged()
        {
            var frm = Common.CommonUtils.FindOpenedForms<FOGCheckingForm>().FirstOrDefault();
            if (frm != null)
            {
                frm.DialogResult = DialogResult.Cancel;
                frm.Close();
            }
            m_extension.ProjectRepository.OnCurrentProjectChanged -= OnCurrentProjectChanged;
        }

        public void CompleteSelection()
        {
            if (CurrentProject == null)
            {
                return;
            }

            // Context and structure must be set on the configurator before it completes the
            // selection.
            SelectionCompletingConfigurator.Context = m_appContext;
            SelectionCompletingConfigurator.Structure = CurrentProject.Structure;

            SelectionCompletingConfigurator.CompleteSelection();
        }

        public FogSelectionCompleter InstantiateSelectionCompleter()
        {
            return SelectionCompletingConfigurator.InstantiateSelectionCompleter();
        }

        /// <summary>
        /// A negative oid means no pipe is selected, and only an error message is shown.
        /// </summary>
        public void SelectAboveBelow(int pipeOid)
        {
            if (pipeOid < 0)
            {
                m_appContext.ShowErrorMessage(Resources.ERROR_PIPE_IS_NOT_SELECTED);
                return;
            }

            var selectAboveBelowParameters = new FogAboveBelowSelectionParameters
                                                 {
                                                     StartPipeOid = pipeOid,

                                                 };
            // The same parameters object given to the dialog is passed on to the selector, and
            // cancelling stops before any selection.
            using (var dlg = new FogSelectAboveBelowDialog { Parameters = selectAboveBelowParameters })
            {
                if (dlg.ShowDialog(m_appContext.ApplicationWnd) != DialogResult.OK)
                {
                    return;
                }
            }
            FogAboveBelowSelector selector = CreateAboveBelowSelector();
            selector.Parameters = selectAboveBelowParameters;
            selector.Structure = Structure;
            // Follows the application's current selection combination method.
            selector.SelectionCombinationMethod = m_appContext.MxApplication.SelectionEnvironment.CombinationMethod;
            try
            {
                selector.Select();

            }
            catch (FogValidationException ex)
            {
                // Validation failures are shown as messages; other exceptions propagate to the
                // caller.
                m_appContext.ShowErrorMessage(ex.Message);
            }
        }

        public virtual FogAboveBelowSelector CreateAboveBelowSelector()
        {
            return new FogAboveBelowSelector();
        }

        public virtual void SelectEndPipesAndManholes()
        {
            // CanUsePipeSelection is true only when the pipes element already has a selection.
            IFogElement pipesElement = CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME];
            var parameters = new SelectEndPipesParameters
            {
                CanUsePipeSelection = pipesElement.IsExistSelection
            };
            using (var dlg = new SelectEndPipesAndManholesDialog { Parameters = parameters })
            {
                if (dlg.ShowDialog(CurrentProject.OwnerHWnd) != DialogResult.OK)
                {
                    return;
                }

                // The selector takes dlg.Parameters after the dialog closes with OK, and it runs
                // while the dialog is still inside its using block.
                var selector = new FogEndPipesAndManholesSelector
                {
                    Parameters = dlg.Parameters,
                    ManholeElement = CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME],
                    PipeElement = pipesElement
                };
                selector.Select();
            }
            // Runs only after a confirmed selection, since cancelling returns earlier.
            m_appContext.DefaultMapContext.Refresh();
        }

        /// <summary>
        /// Throws InvalidOperationException when there is no current project. Otherwise it
        /// activates an open selection manager or shows a new modeless one owned by the application
        /// window.
        /// </summary>
        public virtual void ShowSelectionManager()
        {
            if (CurrentProject == null)
            {
                throw new InvalidOperationException(@"Current project is not specified");
            }
            FogSelectionManagerDialog frm = Common.CommonUtils.FindOpenedForms<FogSelectionManagerDialog>().FirstOrDefault();
            if (frm != null)
            {
                frm.Activate();
            }
            else
            {
                frm = new FogSelectionManagerDialog(m_extension);
                frm.Show(m_appContext.ApplicationWnd);
            }
        }

        /// <summary>
        /// Follows the same reuse pattern as ShowSelectionManager but without a project check; a
        /// new dialog gets its strategies from CreateSearchStrategies.
        /// </summary>
        public void ShowFindDialog()
        {
            var frm = Common.CommonUtils.FindOpenedForms<FogFindNetworkItemDialog>().FirstOrDefault();

            if (frm != null)
            {
                frm.Activate();
            }
            else
            {
                frm = new FogFindNetworkItemDialog(m_extension, CreateSearchStrategies());
                frm.Show(m_appContext.ApplicationWnd);
            }
        }

        /// <summary>
        /// The default strategies search by id, first among pipes and then among manholes.
        /// </summary>
        protected virtual BindingList<FogSearchStrategy> CreateSearchStrategies()
        {
            return new BindingList<FogSearchStrategy>
                      {
                          new FindByIdSearchStrategy(Structure, StructureConstants.Pipes.ELEMENT_NAME),
                          new FindByIdSearchStrategy(Structure, StructureConstants.Manholes.ELEMENT_NAME)
                      };
        }
    }
}
