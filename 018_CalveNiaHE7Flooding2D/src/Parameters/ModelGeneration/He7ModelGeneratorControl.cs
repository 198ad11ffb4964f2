/*
 * A parameter page for editing a list of model-generation parameter items and starting model
 * generation for the selected one. The constructor connects the list buttons to a list mediator
 * and binds each text, combo and numeric control to a property of the current item through pairs
 * of lambdas. OnLoad gives the mediator the dataset, default id and maximum id length, then
 * initializes it. Whenever the current item or one of its properties changes, the nested mediator
 * calls ValidateControl, which marks failing controls and enables the generate button only if
 * every check passes. The generate button passes the current item to
 * ModelGenerationManager.BuildModel.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.CatalogUI;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.GUI;
using FOG.Project.GUI.RowProviderStrategies;
using FOG.Project.SpecificObjects.Parameters;
using CalveNia.HE7Flooding2D.CommonControls;
using CalveNia.HE7Flooding2D.Properties;
using ESRI.ArcGIS.Catalog;
using CalveNia.HE7Flooding2D.Utilities;
using CalveNia.HE7Flooding2D.ModelGeneration;

namespace CalveNia.HE7Flooding2D.Parameters.ModelGeneration
{
    internal partial class He7ModelGeneratorControl : FogParameterControl, IFogParameterControlHelpCode
    {
        /// <summary>
        /// Created in the constructor, before OnLoad runs; holds both the list mediator and the
        /// item-controls mediator, and its overridden change hooks drive validation.
        /// </summary>
        private He7ModelGeneratorControlMediator m_mediator;

        /// <summary>
        /// Shared by ValidateControl and ValidateRange; the error markers it shows are cleared at
        /// the start of each validation pass.
        /// </summary>
        private ErrorProvider m_errorProvider;

        public He7ModelGeneratorControl()
        {
            // Must run first so the buttons, list and input controls exist when they are handed to
            // the mediators below.
            InitializeComponent();
            m_errorProvider = new ErrorProvider();

            // The mediator keeps a reference to this control so its change hooks can call
            // ValidateControl.
            m_mediator = new He7ModelGeneratorControlMediator(this);
            m_mediator.ListMediator = new DatasetItemListMediator<IHe7ModelGeneratorParameters>
            {
                AddButton = btnAdd,
                DeleteButton = btnDelete,
                RenameButton = btnRename,
                CopyButton = btnCopy,
                ItemsList = lbItems,
                NameManipulationStrategy = new SimpleItemNameManipulationStrategy<IHe7ModelGeneratorParameters>() { NewNameDialogText = Resources.INPUT_NEW_ITEM_NAME }
            };
                
            var itemMediator = new FogDataItemControlMediator<IHe7ModelGeneratorParameters>();
            m_mediator.ItemControlsMediator = itemMediator;

            // In each binding the first lambda copies the item's value into the control, and the
            // second writes the control's value back to the item.
            itemMediator.BindTextBoxToProperty(textBoxName, (textbox, item) => textbox.Text = item.Name, (textbox, item) => item.Name = textbox.Text);

            // When the combo already lists the item's ModelInputName, that entry is selected.
            // Otherwise the combo is re-initialized with that name, unless the name is null or
            // empty, in which case the combo is left as it is.
            itemMediator.BindKeyValueComboboxToProperty(cmbModelDefinition,
                (combo, item) =>
                {
                    if (cmbModelDefinition.Contains(item.ModelInputName))
                    {
                        combo.SelectItemByValue(item.ModelInputName);
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(item.ModelInputName))
                        {
                            cmbModelDefinition.Initialize(item.ModelInputName);    
                        }
                        
                    }
                },
                (combo, item) => item.ModelInputName = (string)(combo.GetSelectedValue()));


            itemMediator.BindTextBoxToProperty(textBoxModelOutputName, (textbox, item) => textbox.Text = item.ModelOutputName, (textbox, item) => item.ModelOutputName = textbox.Text);
            itemMediator.BindTextBoxToProperty(textBoxElevationDataDirectory, (textbox, item) => textbox.Text = item.ElevationDataDirectory, (textbox, item) => item.ElevationDataDirectory = textbox.Text);

            // An empty numeric control (null Value) stores null in the item, which ValidateRange
            // then reports as out of range.
            itemMediator.BindNumericControlToProperty(numSuperbinSpacing, (numericControl, item) => numericControl.Value = item.SuperbinSpacing, (numericControl, item) => item.SuperbinSpacing = (double?)numericControl.Value);
            itemMediator.BindNumericControlToProperty(numGeneralizationDistance, (numericControl, item) => numericControl.Value = item.GeneralizationDistance, (numericControl, item) => item.GeneralizationDistance = (double?)numericControl.Value);
            itemMediator.BindNumericControlToProperty(numGeneralizationDistanceCurbs, (numericControl, item) => numericControl.Value = item.GeneralizationDistanceCurbs, (numericControl, item) => item.GeneralizationDistanceCurbs = (double?)numericControl.Value);
            itemMediator.BindNumericControlToProperty(numInterpolationSpacing, (numericControl, item) => numericControl.Value = item.InterpolationSpacing, (numericControl, item) => item.InterpolationSpacing = (double?)numericControl.Value);
            itemMediator.BindNumericControlToProperty(numTargetTriangleArea, (numericControl, item) => numericControl.Value = item.TargetTriangleArea, (numericControl, item) => item.TargetTriangleArea = (double?)numericControl.Value);
            itemMediator.BindNumericControlToProperty(numSmoothingLength, (numericControl, item) => numericControl.Value = item.SmoothingLength, (numericControl, item) => item.SmoothingLength = (double?)numericControl.Value);
            itemMediator.BindNumericControlToProperty(numSmoothingStretch, (numericControl, item) => numericControl.Value = item.SmoothingStretch, (numericControl, item) => item.SmoothingStretch = (double?)numericControl.Value);
            itemMediator.BindNumericControlToProperty(numCurbUncertainty, (numericControl, item) => numericControl.Value = item.CurbUncertainty, (numericControl, item) => item.CurbUncertainty = (double?)numericControl.Value);
            itemMediator.BindNumericControlToProperty(numDeletePeaksValue, (numericControl, item) => numericControl.Value = item.DeletePeaksValue, (numericControl, item) => item.DeletePeaksValue = (double?)numericControl.Value);
            itemMediator.BindNumericControlToProperty(numSinkSmoothDepth, (numericControl, item) => numericControl.Value = item.SinkSmoothDepth, (numericControl, item) => item.SinkSmoothDepth = (double?)numericControl.Value);
        }

        /// <summary>
        /// Copies the current DefaultItemId into the mediator before asking it to select, so the
        /// selection uses this control's value.
        /// </summary>
        protected override void SelectDefaultItem()
        {
            m_mediator.DefaultItemId = DefaultItemId;
            m_mediator.SelectDefaultItem();
        }

        #region Dataset

        /// <summary>
        /// Casts ParameterSet to the model-generation parameter set; any other parameter set type
        /// throws here, and OnLoad's catch reports that.
        /// </summary>
        private IFogUniqueIdRowProviderDataset<IHe7ModelGeneratorParameters> Dataset
        {
            get
            {
                var ps = (IHe7ModelGeneratorParameterSet)ParameterSet;
                return ps.Dataset;
            }
        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            try
            {
                base.OnLoad(e);

                // Dataset, default id and maximum id length must all be set before Initialize,
                // which uses them.
                m_mediator.DefaultItemId = DefaultItemId;
                m_mediator.Dataset = Dataset;
                m_mediator.MaxIdLength = ParameterSet.MaxIdLength;
                m_mediator.Initialize();

                // Stays null when no item is current, and the combo is initialized with null in
                // that case.
                string modelDefinitionName = null;
                if (m_mediator.CurrentItem != null)
                {
                    modelDefinitionName = m_mediator.CurrentItem.ModelInputName;
                }

                cmbModelDefinition.Initialize(modelDefinitionName);
            }
            catch (Exception ex)
            {

                // Any failure while loading is shown to the user as the full exception text
                // instead of propagating out of OnLoad.
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Rebuilds the model-definition combo with the current item's input name every time the
        /// page is activated, as at the end of OnLoad.
        /// </summary>
        public override void OnActivated()
        {
            base.OnActivated();

            string modelDefinitionName = null;
            if (m_mediator.CurrentItem != null)
            {
                modelDefinitionName = m_mediator.CurrentItem.ModelInputName;
            }

            cmbModelDefinition.Initialize(modelDefinitionName);
        }

        private void buttonGenerateModel_Click(object sender, EventArgs e)
        {
            // ValidateControl disables this button when there is no current item or any check
            // fails, so in normal use it is only clickable with a validated item.
            ModelGenerationManager generatorManager = new ModelGenerationManager();
            generatorManager.BuildModel(m_mediator.CurrentItem);
        }

        /// <summary>
        /// Setting a control's Text from code is passed to the item-controls mediator so the value
        /// is written back to the current item; the null check covers calls made before the
        /// mediator exists.
        /// </summary>
        private void OnControlUpdatedFromCode(Control control)
        {
            if (m_mediator != null)
            {
                m_mediator.ItemControlsMediator.OnControlUpdated(control);
            }
        }

        private void btnBrowseElevation_Click(object sender, EventArgs e)
        {
            // The dialog opens at the 2D workspace folder.
            folderBrowserDialog.SelectedPath = Fog2DStructureContext.Instance.Workspace2D;

            // After Cancel the text box and the current item keep the previously chosen directory.
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The full path returned by the dialog is stored, so the rooted-path branch of
            // ValidateControl applies to it.
            textBoxElevationDataDirectory.Text = folderBrowserDialog.SelectedPath;
            OnControlUpdatedFromCode(textBoxElevationDataDirectory);
        }

        private void ValidateControl()
        {
            // Removes markers from the previous pass so that only the failures found now are
            // shown.
            m_errorProvider.Clear();

            // With no current item there is nothing to check; the button is just disabled.
            if (m_mediator.CurrentItem == null)
            {
                buttonGenerateModel.Enabled = false;
                return;
            }

            bool isControlValid = true;

            var currentItem = m_mediator.CurrentItem;

            // Verify that the model definition exists
            string modelDefinitionRootPath = Path.Combine(Fog2DStructureContext.Instance.Workspace2D, currentItem.ModelInputName + Resources.MODEL_DEFINITION_EXTENSION);
            // The expected folder is the workspace path joined with the input name plus the
            // model-definition extension. A null ModelInputName concatenates as empty, so only the
            // extension is joined.
            if (!Directory.Exists(modelDefinitionRootPath))
            {
                isControlValid = false;
                m_errorProvider.SetError(cmbModelDefinition, String.Format(Resources.MODEL_DEFINTION_DIRECTORY_DOES_NOT_EXIST, modelDefinitionRootPath));
            }

            // Verify that the Elevation data directory exists
            if (String.IsNullOrEmpty(currentItem.ElevationDataDirectory))
            {
                isControlValid = false;
                // The "does not exist" message is formatted with an empty path when no directory
                // is set.
                m_errorProvider.SetError(textBoxElevationDataDirectory, String.Format(Resources.DIRECTORY_DOES_NOT_EXIST, String.Empty));
            }
            else
            {
                string elevDataDir;
                // A relative directory is resolved against the workspace: for example "elev" is
                // checked as Workspace2D\elev, while a rooted path is checked as given.
                if (Path.IsPathRooted(currentItem.ElevationDataDirectory))
                {
                    elevDataDir = currentItem.ElevationDataDirectory;
                }
                else
                {
                    elevDataDir = Path.Combine(Fog2DStructureContext.Instance.Workspace2D, currentItem.ElevationDataDirectory);
                }

                if (!Directory.Exists(elevDataDir))
                {
                    isControlValid = false;
                    m_errorProvider.SetError(textBoxElevationDataDirectory, String.Format(Resources.DIRECTORY_DOES_NOT_EXIST, elevDataDir));
                }
            }

            // Check to see if the ModelOutputName is empty
            if (String.IsNullOrEmpty(currentItem.ModelOutputName))
            {
                isControlValid = false;
                m_errorProvider.SetError(textBoxModelOutputName, Resources.MODEL_NAME_MUST_BE_SPECIFIED);
            }

            // This check also runs when the directory is empty. Because SetError replaces a
            // control's earlier message, an invalid-character message hides a "does not exist"
            // message set above.
            var unacceptable2DPathChars = FileNameChecker.NotAllowed2dPathCharacters(currentItem.ElevationDataDirectory);
            if (unacceptable2DPathChars.Count > 0)
            {
                isControlValid = false;
                m_errorProvider.SetError(textBoxElevationDataDirectory, Resources.PATH_NAME_CONTAINS_INVALID_CHARACTERS + " " + String.Join(", ", unacceptable2DPathChars.ToArray()));
            }

            var unacceptable2DModelNameChars = FileNameChecker.NotAllowed2dNameCharacters(currentItem.ModelOutputName);
            if (unacceptable2DModelNameChars.Count > 0)
            {
                isControlValid = false;
                m_errorProvider.SetError(textBoxModelOutputName, Resources.NAME_CONTAINS_INVALID_CHARACTERS + " " + String.Join(", ", unacceptable2DModelNameChars.ToArray()));
            }

            // Validate all the numeric values
            isControlValid = isControlValid && (ValidateRange(numSuperbinSpacing, currentItem.SuperbinSpacing, 10.0, 1000.0));
            // The && chain, including the SuperbinSpacing check before it, short-circuits. Once
            // any earlier check has failed, the remaining ranges are not checked and get no
            // marker. For example, an empty output name stops every range check, and only the
            // first out-of-range numeric control is marked.
            isControlValid = isControlValid && (ValidateRange(numGeneralizationDistance, currentItem.GeneralizationDistance, 0.0, 10.0));
            isControlValid = isControlValid && (ValidateRange(numGeneralizationDistanceCurbs, currentItem.GeneralizationDistanceCurbs, 0.0, 10.0));
            isControlValid = isControlValid && (ValidateRange(numInterpolationSpacing, currentItem.InterpolationSpacing, 0.1, 100));
            isControlValid = isControlValid && (ValidateRange(numTargetTriangleArea, currentItem.TargetTriangleArea, 0.1, 1000.0));
            isControlValid = isControlValid && (ValidateRange(numSmoothingLength, currentItem.SmoothingLength, 0.1, 100.0));
            isControlValid = isControlValid && (ValidateRange(numSmoothingStretch, currentItem.SmoothingStretch, 1.0, 10.0));
            isControlValid = isControlValid && (ValidateRange(numCurbUncertainty, currentItem.CurbUncertainty, 0.0, 10.0));
            isControlValid = isControlValid && (ValidateRange(numDeletePeaksValue, currentItem.DeletePeaksValue, 0.0, 100.0));
            isControlValid = isControlValid && (ValidateRange(numSinkSmoothDepth, currentItem.SinkSmoothDepth, 0.0, 10.0));

            // Enabled only when every check above passed.
            buttonGenerateModel.Enabled = isControlValid;
        }

        /// <summary>
        /// Perform parameter range validation, return true if valid and false otherwise
        /// </summary>
        /// <param name="control">control on which the error is shown</param>
        /// <param name="value">value checked</param>
        /// <param name="min">min value in the range</param>
        /// <param name="max">max value in the range</param>
        /// <returns>boolean value indicating if the value is in the given range</returns>
        private bool ValidateRange(Control control, double? value, double min, double max)
        {
            bool isContorlValid = true;

            // A null value fails, and both bounds are inclusive. With a range of 10 to 1000, 10.0
            // and 1000.0 pass, while 9.99 fails. The HasValue test is needed because comparisons
            // with a null nullable return false, so null would otherwise pass.
            if (!value.HasValue || value < min || value > max)
            {
                isContorlValid = false;
                m_errorProvider.SetError(control, String.Format(Resources.VALUE_MUST_BE_IN_THE_RANGE, min, max));
            }

            return isContorlValid;
        }

        public FogHelpCodes HelpCode
        {
            // The same help topic is returned for every state of the page.
            get { return FogHelpCodes.Topic80; }
        }

        /// <summary>
        /// Adds validation to the base list-to-control mediator: each item change and each property
        /// change of the item re-runs the parent's ValidateControl.
        /// </summary>
        private class He7ModelGeneratorControlMediator : FogParametersListToControlMediator<IHe7ModelGeneratorParameters>
        {
            private He7ModelGeneratorControl m_parent;

            public He7ModelGeneratorControlMediator(He7ModelGeneratorControl parent)
            {
                m_parent = parent;
            }

            protected override void OnItemChanged(object sender, EventArgs e)
            {
                // Validation runs after the base handling, so it reads whatever state the base
                // left.
                base.OnItemChanged(sender, e);
                m_parent.ValidateControl();
            }

            protected override void OnItemPropertyChanged(object sender, EventArgs e)
            {
                base.OnItemPropertyChanged(sender, e);
                // Runs after each edited property is handled, so error markers and the button
                // state follow the user's edits.
                m_parent.ValidateControl();
            }
        }
    }
}
