namespace CalveNia.HE7Flooding2D.Parameters.Groundclass2D
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project.GUI.RowProviderStrategies;
    using CalveNia.HE7Flooding2D.Properties;
    using CalveNia.HE7Flooding2D.Utilities;
    using FOG.Project.SpecificObjects.Parameters;

    /// <summary>
    /// A He7ParameterControl to edit groundclass2d parameters content.
    /// </summary>
    internal partial class He7Groundclass2DControl :
        FogParameterControl,
        IFogParameterControlHelpCode
    {
        private He7GroundClass2DControlMediator m_mediator;
        private ErrorProvider m_errorProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="He7Groundclass2DControl"/> class.
        /// </summary>
        public He7Groundclass2DControl()
        {
            InitializeComponent();
            // One error provider shared by every validation pass; it is cleared at the start of
            // each pass so stale marks do not remain.
            m_errorProvider = new ErrorProvider();

            m_mediator = new He7GroundClass2DControlMediator(this);
            m_mediator.ListMediator = new DatasetItemListMediator<IHe7Groundclass2D>
            {
                AddButton = this.btnAdd,
                CopyButton = this.btnCopy,
                DeleteButton = this.btnDelete,
                RenameButton = this.btnRename,
                ItemsList = this.lbItems,
                NameManipulationStrategy = new SimpleItemNameManipulationStrategy<IHe7Groundclass2D>
                {
                    NewNameDialogText = Resources.INPUT_NEW_ITEM_NAME
                },
            };

            // New and renamed names are checked by the ground class validator instead of the
            // list's default name rules.
            m_mediator.ListMediator.NameValidator = new GroundClassValidator();


            FogDataItemControlMediator<IHe7Groundclass2D> mediator = new FogDataItemControlMediator<IHe7Groundclass2D>();
            m_mediator.ItemControlsMediator = mediator;

            // The ID is shown read-only in the numeric control and parsed back to a nullable int
            // through its text form.
            mediator.BindNumericControlToProperty(this.numID, (numericControl, item) => numericControl.Value = item.ClassID,
                (numericControl, item) => item.ClassID = numericControl.Value == null ? (int?)null : ConversionTools.ConvertStringToNullable<int>(numericControl.Value.ToString()));

            // Roughness is bound as a nullable double so an empty field stores null rather than 0.
            mediator.BindNumericControlToProperty(this.numManningStrickler, (numericControl, item) => numericControl.Value = item.ManningStricklerValue,
               (numericControl, item) => item.ManningStricklerValue = (double?)numericControl.Value);

            // This text box, despite its name, edits the ground class description.
            mediator.BindTextBoxToProperty(this.textBoxWorkDirectory, (textbox, item) => textbox.Text = item.Description,
               (textbox, item) => item.Description = textbox.Text);
                      
        }

        /// <summary>
        /// Selects the default item.
        /// </summary>
        protected override void SelectDefaultItem()
        {
            // The default id is handed over before selection because the mediator selects by that
            // id.
            m_mediator.DefaultItemId = DefaultItemId;
            m_mediator.SelectDefaultItem();
        }


        /// <summary>
        /// Gets the dataset.
        /// </summary>
        private IFogUniqueIdRowProviderDataset<IHe7Groundclass2D> Dataset
        {
            get
            {
                IHe7Groundclass2DParameterSet parameterSet = (IHe7Groundclass2DParameterSet)ParameterSet;
                return parameterSet.Dataset;
            }
        }

        #region Override FogParameterControl

        /// <summary>
        /// Raises the Load event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                base.OnLoad(e);
                m_mediator.DefaultItemId = DefaultItemId;
                // The dataset is only assigned here, once the parameter set is attached, which is
                // why the mediator is not initialised in the constructor.
                m_mediator.Dataset = Dataset;
                m_mediator.MaxIdLength = base.ParameterSet.MaxIdLength;
                m_mediator.Initialize();
            }
            catch (Exception ex)
            {
                // Load errors are shown to the user rather than propagated, so the control still
                // opens with whatever state it reached.
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }

        }

        /// <summary>
        /// Validates the control.
        /// </summary>
        private void ValidateControl()
        {
            m_errorProvider.Clear();
            IHe7Groundclass2D item = m_mediator.CurrentItem;
            // With no item selected there is nothing to validate, and the error marks have already
            // been cleared.
            if (item == null)
                return;
            // Roughness must lie within 1 to 200 inclusive; for example 0.5 or 250 is flagged, 1
            // and 200 pass.
            ValidateRange(this.numManningStrickler, item.ManningStricklerValue, 1, 200);                    
        }
        
        private bool ValidateRange(Control control, double? value, double min, double max)
        {
            bool isValid = true;
            // A missing value counts as out of range, so an empty roughness field is always
            // marked.
            if ((value == null) || ((double)value < min || (double)value > max))
            {
                isValid = false;
                m_errorProvider.SetError(control, string.Format(Resources.VALUE_MUST_BE_IN_THE_RANGE, min, max));
            }

            return isValid;
        }

        #region IFogParameterControlHelpCode Members

        /// <summary>
        /// Gets the help code.
        /// </summary>
        public FogHelpCodes HelpCode
        {
            get { return FogHelpCodes.Groundclass2D; }
        }

        #endregion
        #endregion       
    }


    internal partial class He7Groundclass2DControl
    {
        /// <summary>
        /// A mediator to connect the groundclass2d control with his specific group control user control
        /// </summary>
        private class He7GroundClass2DControlMediator : FogParametersListToControlMediator<IHe7Groundclass2D>
        {
            private He7Groundclass2DControl m_parent;
            /// <summary>
            /// Initializes a new instance of the <see cref="He7GroundClass2DControlMediator"/> class.
            /// </summary>
            /// <param name="parent">The parent.</param>
            public He7GroundClass2DControlMediator(He7Groundclass2DControl parent)
            {
                m_parent = parent;
            }

            #region FogParametersListToControlMediator<IHe7Groundclass2D> Members

            /// <summary>
            /// Gets called when the current item has changed.
            /// </summary>
            /// <param name="sender">The sender.</param>
            /// <param name="e">A EventArgs that contains the event data.</param>
            protected override void OnItemChanged(object sender, EventArgs e)
            {
                base.OnItemChanged(sender, e);
                // Revalidated after the base handler has loaded the new item, so the check sees
                // the newly selected item's values.
                m_parent.ValidateControl();
            }

            /// <summary>
            /// Gets called when the current item has changed one of its properties.
            /// </summary>
            /// <param name="sender">The sender.</param>
            /// <param name="e">A EventArgs that contains the event data.</param>
            protected override void OnItemPropertyChanged(object sender, EventArgs e)
            {
                base.OnItemPropertyChanged(sender, e);
                // Every property edit re-runs validation, so the error mark follows the value as
                // it changes.
                m_parent.ValidateControl();
            }

            #endregion
        }             
    }    
}
