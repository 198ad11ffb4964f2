/*
 * Runs a dialog where the user picks a source in one combo box and an assignment strategy in a
 * second, with a checkbox tree of assignments and a read-only warnings box. The constructor hands
 * each control to a small helper object. When the source helper sees the selected index really
 * change, it raises CurrentChanged; the dialog then clicks Clear and refills the strategy combo
 * from the new source, keeping the previous choice by display name if it can. The Assign, Clear
 * and Cancel buttons only call delegates the caller supplies. The tree helper is built in OnLoad,
 * so NodeClick must be set before the form loads. Closing or disposing the form drops all helpers
 * and delegates.
 */
using FOG.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FOG.Project.Catchment.Assignment.Manual.Ui
{
    internal partial class FogManualAssignmentDialog : StandardApplicationDialog
    {
        /*------------------------------------------------------------------------------------------
		 *  Constructors
		 * ---------------------------------------------------------------------------------------*/
        #region Constructors
        public FogManualAssignmentDialog(IManualAssignmentSourceComponentCollection assignmentGroups)
        {

            // InitializeComponent has to run first, because every helper below is given controls
            // that it creates. Assign and Clear are wired here, while Help and Cancel are wired in
            // the designer code.
            InitializeComponent();
            btnAssign.Click += Assign_Click;
            btnClear.Click += Clear_Click;

            // The target helper only reads cmbType. Its items are filled later from whatever
            // source the source helper currently has selected.
            m_assignmentTargetStrategy = new AssignmentTargetStrategy
                                             {
                                                 Selector = cmbType
                                             };
            m_assignmentSourceStrategy = new AssignmentSourceStrategy
                                             {
                                                 Selector = cmbFeature
                                             };
            // Initialize subscribes to cmbFeature's SelectedIndexChanged through Selector, so it
            // must come after Selector is set.
            m_assignmentSourceStrategy.Initialize();
            m_assignmentSourceStrategy.CurrentChanged += OnCurrentAssignmentSourceChanged;
            // The warning helper is created before the tree helper so the tree helper can be given
            // it and report into txtWarnings.
            m_warningStrategy = new WarningReportingStrategy
                                    {
                                        WarningTextBox = txtWarnings
                                    };
            m_assignmentTreeStrategy = new AssignmentTreeViewStrategy
                                           {
                                               AssignmentGroupCollection = assignmentGroups,
                                               Tree = trvAssignments,
                                               WarningStrategy = m_warningStrategy
                                           };
            // The Assign button is enabled only while the tree helper holds something. This is
            // checked again each time the tree helper reports a change.
            m_assignmentTreeStrategy.TreeViewModified +=
                (sender, args) => { btnAssign.Enabled = !m_assignmentTreeStrategy.IsEmpty; };

            DialogHelpCode = FogHelpCodes.ManualAssignment;
            m_warningStrategy.ResetWarningControl();
        }

        #endregion Constructors

        /*------------------------------------------------------------------------------------------
		 *  Methods : Protected
		 * ---------------------------------------------------------------------------------------*/
        #region Methods - Protected

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Load"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Load subscribers run first, and then the tree is built. NodeClick is copied into the
            // helper at this moment, so giving NodeClick a new value after load does not reach the
            // tree.
            base.OnLoad(e);
            m_assignmentTreeStrategy.NodeClick = NodeClick;
            m_assignmentTreeStrategy.Initialize();
        }

        #endregion Methods - Protected

        /*------------------------------------------------------------------------------------------
		 *  Methods : Public
		 * ---------------------------------------------------------------------------------------*/
        #region Methods - Public

        public void UpdateAllWarnings()
        {
            // Hands the call to the tree helper, which owns the warning state for each node.
            m_assignmentTreeStrategy.UpdateAllWarnings();
        }

        #endregion Methods - Public

        /*------------------------------------------------------------------------------------------
		 *  Properties : Public
		 * ---------------------------------------------------------------------------------------*/
        #region Properties - Public

        public MethodInvoker AssignClick { get; set; }
        /// <summary>
        /// These callbacks are called when their button is clicked, and nothing happens while one
        /// is null. CancelClick is also called on every close of the form, not only when Cancel is
        /// clicked.
        /// </summary>
        public MethodInvoker ClearClick { get; set; }
        public MethodInvoker CancelClick { get; set; }

        /// <summary>
        /// Read once in OnLoad and passed to the tree helper.
        /// </summary>
        public Action<IManualAssignmentComponent> NodeClick { get; set; }

        /// <summary>
        /// Passes straight through to the source helper. Setting it rebinds cmbFeature to the new
        /// list.
        /// </summary>
        public IList<IFogManualAssignmentGroupBySource> Assignments
        {
            get
            {
                return m_assignmentSourceStrategy.Assignments;
            }
            set
            {
                m_assignmentSourceStrategy.Assignments = value;
            }
        }

        /// <summary>
        /// Is null before cmbType has a handle, after cmbType is disposed, or when nothing is
        /// selected.
        /// </summary>
        public IFogManualAssignmentStrategy CurrentAssignmentStrategy
        {
            get
            {
                return m_assignmentTargetStrategy.CurrentAssignmentStrategy;
            }
        }


        #endregion Properties - Public
        /*------------------------------------------------------------------------------------------
		 *  Methods : Private
		 * ---------------------------------------------------------------------------------------*/
        #region Methods - Private

        private void NullifyMembers()
        {
            // Called from both OnFormClosed and Dispose. On the second call everything is already
            // null, so the null check skips a second Dispose of the tree helper.
            if (m_assignmentTreeStrategy != null)
            {
                m_assignmentTreeStrategy.Dispose();
            }
            m_assignmentTreeStrategy = null;
            m_warningStrategy = null;
            m_assignmentTargetStrategy = null;
            m_assignmentSourceStrategy = null;
            AssignClick = null;
            CancelClick = null;
            ClearClick = null;
            NodeClick = null;

        }

        /// <summary>
        /// Members and components are released only on the disposing path. A finalizer call goes
        /// straight to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                NullifyMembers();
                if (components != null)
                {
                    components.Dispose();
                }

            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.FormClosed"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.FormClosedEventArgs"/> that contains the event data.</param>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // CancelClick runs on every close, whatever DialogResult is set. NullifyMembers then
            // drops it, so it fires once.
            base.OnFormClosed(e);

            if (CancelClick != null)
            {
                CancelClick();
            }

            NullifyMembers();

        }

        /// <summary>
        /// Does nothing once NullifyMembers has cleared ClearClick.
        /// </summary>
        private void Clear_Click(object sender, EventArgs e)
        {
            if (ClearClick != null)
            {
                ClearClick();
            }
        }

        private void Assign_Click(object sender, EventArgs e)
        {
            if (AssignClick != null) AssignClick();
        }

        private void Help_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }



        /// <summary>
        /// The designer code already sets DialogResult.Cancel on this button. Setting it here again
        /// and calling Close ends the dialog at once.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Clear is done first, through the button so it reaches ClearClick. Only then is the
        /// strategy combo refilled for the new source.
        /// </summary>
        private void OnCurrentAssignmentSourceChanged(object sender, EventArgs eventArgs)
        {
            btnClear.PerformClick();
            m_assignmentTargetStrategy.SetCurrentAssignmentSource(m_assignmentSourceStrategy.CurrentAssignmentFeatureClass);
        }

        #endregion Methods - Private

        #region Assignment Type Strategy
        /// <summary>
        /// Wraps cmbType. It gives the selected strategy to the dialog and rebinds the combo when
        /// the source changes.
        /// </summary>
        private class AssignmentTargetStrategy
        {
            #region Properties
            public ComboBox Selector { get; set; }

            public IFogManualAssignmentStrategy CurrentAssignmentStrategy
            {
                get
                {
                    // Returns null when the combo is being disposed, is disposed, or has no handle
                    // yet. Otherwise it returns the selected item if that item is a strategy.
                    if (Selector.Disposing || Selector.IsDisposed || !Selector.IsHandleCreated)
                    {
                        return null;
                    }
                    return Selector.SelectedItem as IFogManualAssignmentStrategy;
                }
            }
            #endregion Properties

            #region Methods

            /// <summary>
            /// Example: "Area" is selected and the new source lists "area" and "Line". The names
            /// match case-insensitively, so "area" is selected again. If nothing matches, the combo
            /// keeps the item that binding picks by default. If the source is null or has no
            /// strategies, the combo stays unbound and empty.
            /// </summary>
            public void SetCurrentAssignmentSource(IFogManualAssignmentGroupBySource assignmentSource)
            {
                var prevAssignment = (IFogManualAssignmentStrategy) Selector.SelectedItem;
                // The binding is cleared before anything is checked, so the combo also empties
                // when the new source has nothing to offer.
                Selector.DataSource = null;

                var assignments = assignmentSource?.AssignmentStrategies;
                if (assignments == null || assignments.Count <= 0) return;

                // DisplayMember is set before DataSource so the bound items show their
                // DisplayName.
                Selector.DisplayMember = nameof(IFogManualAssignmentStrategy.DisplayName);
                Selector.DataSource = assignments;

                if (prevAssignment == null) return;
                string prevAssignmentName = prevAssignment.DisplayName;
                var newAssignment = assignments.FirstOrDefault(assignment =>
                                                               string.Equals(assignment.DisplayName, prevAssignmentName,
                                                                             StringComparison.CurrentCultureIgnoreCase));
                if (newAssignment != null)
                {
                    Selector.SelectedItem = newAssignment;
                }
            }
            #endregion Methods
        }
        #endregion

        #region AssignmentSourceStrategy
        /// <summary>
        /// Wraps cmbFeature. It holds the list of sources and raises CurrentChanged when the
        /// selection moves.
        /// </summary>
        private class AssignmentSourceStrategy
        {
            #region Properties
            public ComboBox Selector { get; set; }

            public IList<IFogManualAssignmentGroupBySource> Assignments
            {
                get
                {
                    return m_assignmentFeatures;
                }

                set
                {
                    // The list is stored even when the combo is gone, so the getter still returns
                    // the last value that was set.
                    m_assignmentFeatures = value;
                    if (Selector.Disposing || Selector.IsDisposed)
                    {
                        return;
                    }
                    // The binding is dropped and then rebound. A null list leaves the combo empty
                    // with no DisplayMember.
                    Selector.DataSource = null;
                    Selector.DisplayMember = m_assignmentFeatures != null
                                                 ? "DisplayName"
                                                 : string.Empty;
                    Selector.DataSource = m_assignmentFeatures;
                }
            }

            /// <summary>
            /// Unlike the target helper, this does not check IsHandleCreated.
            /// </summary>
            public IFogManualAssignmentGroupBySource CurrentAssignmentFeatureClass
            {
                get
                {
                    if (Selector.Disposing || Selector.IsDisposed)
                    {
                        return null;
                    }
                    return Selector.SelectedItem as IFogManualAssignmentGroupBySource;
                }
            }
            #endregion Properties

            #region Methods

            public void Initialize()
            {
                Selector.SelectedIndexChanged += Feature_SelectedIndexChanged;
            }

            #endregion Methods

            #region Events
            public event EventHandler CurrentChanged;

            void OnCurrentChanged()
            {
                var handler = CurrentChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
            #endregion Events

            #region Event Handler
            /// <summary>
            /// Starts at -1, so the first real selection counts as a change. An event that reports
            /// the index already seen (for example 2, then 2 again) is dropped, so CurrentChanged
            /// fires once for each new index.
            /// </summary>
            private int m_lastSelectedIndex = -1;
            private void Feature_SelectedIndexChanged(object sender, EventArgs e)
            {
                if (m_lastSelectedIndex == Selector.SelectedIndex) return;
                m_lastSelectedIndex = Selector.SelectedIndex;
                OnCurrentChanged();
            }

            #endregion Event Handler
            #region Members
            private IList<IFogManualAssignmentGroupBySource> m_assignmentFeatures;
            #endregion Members
        }
        #endregion
        #region Members

        private IWarningReportingStrategy m_warningStrategy;
        private AssignmentTreeViewStrategy m_assignmentTreeStrategy;
        private AssignmentSourceStrategy m_assignmentSourceStrategy;
        private AssignmentTargetStrategy m_assignmentTargetStrategy;

        #endregion Members

    }
}
