using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.SpecificObjects.Parameters
{
    /// <summary>
    /// Manages a set of disparate parameters, usually together with the UI that allows to edit the parameters.
    /// </summary>
    public abstract class FogParameterSetManager : IFogParameterSetManager
    {
        /// <summary>
        /// Derived managers must assign this before ParameterSets or either Show method is used.
        /// </summary>
        protected ParameterSetsContainer m_parameterSetsContainer;

        protected FogParameterSetManager(IFogStructure structure)
        {
            Structure = structure;
        }

        private IFogStructure Structure { get; set; }

        /// <summary>
        /// Shows the specified owner.
        /// </summary>
        /// <param name="owner">The owner window.</param>
        public void Show(IWin32Window owner)
        {
            //Since this method is called overloaded with the filter parameter,
            //we need to make sure that the filter is reseted when we call this overload
            Show(owner, null);
        }

        public IFogParameterSets ParameterSets
        {
            // Reading this creates, initializes and loads the sets on first access.
            get { return m_parameterSetsContainer.ParameterSets; }
        }

        public void Show(IWin32Window owner, IFogItemEditorFilter filter)
        {
            ShowMultipleParameterSets(owner, filter);
        }


        protected void ShowMultipleParameterSets(IWin32Window owner, IFogItemEditorFilter filter)
        {
            // Only one settings window is kept open; a second request reuses it.
            var window = CommonUtils.FindOpenedForms<FogMultipleParameterSetsDialog>().FirstOrDefault();
            // Sets are reloaded on every show, even when reusing an open window, so it reflects
            // stored values.
            m_parameterSetsContainer.InitializeOrReloadParameterSets();
            if (window == null)
            {
                window = new FogMultipleParameterSetsDialog
                             {
                                 ParameterSets = m_parameterSetsContainer.ParameterSets, 
                                 Extension = Structure.Extension,
                                 SelectedElementName = filter == null ? null : filter.ElementName,
                                 SelectedItemId = filter == null ? null : filter.Id
                             };
                window.Show(owner);
            }
            else
            {
                // A null filter clears any earlier selection request.
                window.SelectedElementName = filter == null ? null : filter.ElementName;
                window.SelectedItemId = filter == null ? null : filter.Id;

                // Activate raises OnActivated, which applies the new selection.
                window.Activate();
            }
        }

        protected void ShowSingleParameterSet(IWin32Window owner, IFogParameterSet parameterSet, IFogItemEditorFilter filter)
        {
            var window = CommonUtils.FindOpenedForms<FogSingleParameterSetDialog>().FirstOrDefault();
            m_parameterSetsContainer.InitializeOrReloadParameterSets();
            if (window == null)
            {
                window = new FogSingleParameterSetDialog
                             {
                                 ParameterSet = parameterSet, 
                                 Extension = Structure.Extension,
                                 SelectedElementName = filter == null ? null : filter.ElementName,
                                 SelectedItemId = filter == null ? null : filter.Id
                             };
                window.Show(owner);
            }
            else
            {
                // An already open single-set window is only activated; the new set and filter are
                // ignored.
                window.Activate();
            }
        }

        /// <summary>
        /// Creates the parameter sets lazily and keeps a single instance for the manager's
        /// lifetime.
        /// </summary>
        protected abstract class ParameterSetsContainer
        {
            protected IFogParameterSets m_parameterSets;

            /// <summary>
            /// Instantiates the parameter sets.
            /// </summary>
            protected abstract IFogParameterSets InstantiateParameterSets();

            /// <summary>
            /// Default constructor
            /// </summary>
            /// <param name="structure">Structure from which database environment is acquired</param>
            protected ParameterSetsContainer(IFogStructure structure)
            {
                Structure = structure;
            }

            /// <summary>
            /// Gets or sets the structure.
            /// </summary>
            /// <value>
            /// The structure.
            /// </value>
            public IFogStructure Structure { get; set; }

            /// <summary>
            /// Represents actual parameter sets.
            /// </summary>
            public IFogParameterSets ParameterSets
            {
                get
                {
                    // The first access also initializes and loads, so callers never see an
                    // unloaded collection.
                    if (IsParameterSetUninitialized)
                    {
                        InitializeParameterSetsIfRequired();
                    }

                    return m_parameterSets;
                }
                private set { m_parameterSets = value; }
            }

            /// <summary>
            /// Gets a value indicating whether this instance is parameter set uninitialized.
            /// </summary>
            /// <value>
            /// <c>true</c> if this instance is parameter set uninitialized; otherwise, <c>false</c>.
            /// </value>
            private bool IsParameterSetUninitialized
            {
                get { return m_parameterSets == null; }
            }

            /// <summary>
            /// Initializes the parameter sets if required.
            /// </summary>
            private void InitializeParameterSetsIfRequired()
            {
                // Order matters: Initialize must add and prepare the sets before Load reads their
                // values.
                ParameterSets = InstantiateParameterSets();
                ParameterSets.Initialize(Structure);
                ParameterSets.Load();
            }

            /// <summary>
            /// Initializes the or reload parameter sets.
            /// </summary>
            public void InitializeOrReloadParameterSets()
            {
                // A first call initializes and loads once; later calls only reload.
                if (IsParameterSetUninitialized)
                {
                    //if they have not been initialized yet initialize them
                    InitializeParameterSetsIfRequired();
                    //return so they are not loaded again
                    return;
                }

                //If they have been already loaded, reload the parameters anyways
                ParameterSets.Load();
            }
        }
    }
}
