/*
 * Builds and manages the target-element radio buttons for the plugin import, and turns the user's
 * choice into import associations, relying on HeImportWizardMediator for shared state such as
 * panel tags, tooltips and the error provider. CreatePluginControls stores the original spatial
 * reference in the panel's tag, then adds one disabled radio button per element name, each tagged
 * with a new association. When a button is checked, its handler maps fields against the workspace
 * rules and leaves error text on the button, which PluginImportControl later reads. The
 * field-mapping dialog updates the association's mapped fields and defaults, and
 * GetAssociationsForFeatureClasses converts the selected association into an ImportInfo keyed by
 * element name.
 */
namespace FOG.Project.DorneTia.DataTransfer.Wizard
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;

    using FOG.Common;
    using FOG.Common.Utilities;
    using FOG.Interfaces;
    using FOG.Project.DataTransfer;
    using FOG.Project.DataTransfer.Workspaces;

    using Properties;

    using Structure;

    /// <summary>
    /// The dialog mediator.
    /// </summary>
    /// <remarks>
    ///     http://en.wikipedia.org/wiki/Mediator_pattern
    /// </remarks>
    internal class PluginImportWizardMediator
    {
        /// <summary>
        /// The import wizard mediator
        /// </summary>
        private readonly HeImportWizardMediator m_importDialogMediator;

        /// <summary>
        /// Родительский контрол плагина для загрузки
        /// </summary>
        private readonly PluginImportControl m_pluginImportControl;

        /// <summary>
        /// The CalveNia.
        /// </summary>
        protected ICalveNia m_project;

        public PluginImportWizardMediator(HeImportWizardMediator importDialogMediator, PluginImportControl pluginImportControl)
        {
            this.m_importDialogMediator = importDialogMediator;
            this.m_pluginImportControl = pluginImportControl;
            // Cached element store, used to look up the target's spatial reference when judging
            // coordinate-system compatibility.
            this.m_project = m_importDialogMediator.GetCalveNia();
        }

        public void CreatePluginControls(Panel container, ISpatialReference originalSpatialReference, List<string> pluginElementNames)
        {
            // The panel tag must hold the spatial reference before any button can be checked,
            // because SelectedTargetFeatureClassChanged reads it back from the tag and stops when
            // it is missing.
            this.m_importDialogMediator.InitPanelTagWithPanelPropertyObject(container, originalSpatialReference);
            this.CreateControls(container, pluginElementNames);
        }

        /// <summary>
        /// Создает RadioButton для каждого плагина
        /// </summary>
        private void CreateControls(Panel container, IEnumerable<string> fogElementNames)
        {
            // Buttons are stacked from y = 5 with a 10-pixel gap. For buttons of height h, the
            // tops are 5, 15 + h, 25 + 2h, and so on.
            int yLocation = 5;
            container.SuspendLayout();

            // Create RadioButtons for all available feature classes
            foreach (var fogElementName in fogElementNames)
            {
                // Each element gets its own new association instance, so mapped fields and
                // defaults are not shared between targets.
                IDataTransferDatasetAssociation dataTransferDatasetAssociation = m_importDialogMediator.InstantiateHeAssociation();
                IFogElement fogElement = m_importDialogMediator.GetCalveNia().Structure[fogElementName];
                dataTransferDatasetAssociation.Checked = false;
                dataTransferDatasetAssociation.FogElementName = fogElementName;
                RadioButton radioButtonFogElement = CreateRadioButtonForFogElement(
                            fogElement, 
                            dataTransferDatasetAssociation, 
                            yLocation);
                container.Controls.Add(radioButtonFogElement);
                yLocation += radioButtonFogElement.Size.Height + 10;
            }

            container.ResumeLayout(false);
            container.PerformLayout();
        }

        /// <summary>
        /// The create rb for fog element.
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        /// <param name="yLocation">
        /// The y location.
        /// </param>
        /// <returns>
        /// The <see cref="RadioButton"/>.
        /// </returns>
        private RadioButton CreateRadioButtonForFogElement(IFogElement element, IDataTransferDatasetAssociation associationInfo, int yLocation)
        {
            int spacer = 5;
            var radioButtonFogElement = new RadioButton();
            radioButtonFogElement.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // The caller has just set Checked to false, so every button starts unchecked.
            radioButtonFogElement.Checked = associationInfo.Checked;
            radioButtonFogElement.Location = new Point(spacer, yLocation);
            radioButtonFogElement.Text = m_importDialogMediator.GetElementAliasForImport(element);
            radioButtonFogElement.AutoSize = true;
            radioButtonFogElement.AutoEllipsis = true;
            m_importDialogMediator.DialogTooltip.SetToolTip(
                radioButtonFogElement, 
                string.Format(Common.Properties.Resources.SELECT_FEATURE_CLASS_TEMPLATE, radioButtonFogElement.Text));
            // The association travels in Tag, and every later reader casts Tag back to
            // IDataTransferDatasetAssociation.
            radioButtonFogElement.Tag = associationInfo;

            // Initially import is not allowed, until target button is selected
            radioButtonFogElement.Enabled = false;
            // Attached before PluginImportControl adds its own handler in ControlAdded, so this
            // handler runs first.
            radioButtonFogElement.CheckedChanged += SelectedTargetFeatureClassChanged;

            return radioButtonFogElement;
        }

        /// <summary>
        /// Обработчик выбора сущности для импорта
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void SelectedTargetFeatureClassChanged(object sender, EventArgs e)
        {
            // Validates a newly checked target against the workspace currently held in the panel's
            // tag, and stores the outcome as error text on the button; unchecking clears that
            // text.
            RadioButton rbTarget = sender as RadioButton;
            if (rbTarget == null)
            {
                return;
            }

            if (!rbTarget.Checked)
            {
                m_importDialogMediator.DialogErrorProvider.SetError(rbTarget, string.Empty);
                return;
            }

            // Returns quietly when the button is not inside a Panel, or when the panel tag lacks a
            // workspace layer or spatial reference, for example after ResetControls has detached
            // the layer.
            var container = rbTarget.Parent;
            if (container == null || ! (container is Panel))
            {
                return;
            }

            ImportedWorkspaceLayer importWorkspaceLayer = m_importDialogMediator.TryGetImportedWorkspaceLayerFromPanelTag(container as Panel);
            if (importWorkspaceLayer == null)
            {
                return;
            }

            ISpatialReference originalSpatialReference = m_importDialogMediator.TryGetOriginalSpatialRaferenceFromPanelTag(container as Panel);
            if (originalSpatialReference == null)
            {
                return;
            }

            IDataTransferDatasetAssociation dataTransferInfo = (IDataTransferDatasetAssociation)rbTarget.Tag;

            var attributesFClass = default(ITable);
            // When IsFeatureClassMapped is false, MapFields receives a null table.
            if (dataTransferInfo.IsFeatureClassMapped)
            {
                attributesFClass = importWorkspaceLayer.TryGetTable(dataTransferInfo.ExternalFeatureClassName);
            }

            // Rules are looked up by element name, and the result is cast to TableAssociations.
            TableAssociations currentSession = (TableAssociations)importWorkspaceLayer.Workspace.Rules[dataTransferInfo.FogElementName];
            MappingResult result = currentSession.MapFields(attributesFClass, dataTransferInfo.MappedFields);
            string fogElementErrorMessage = string.Empty;

            // FCL includes lines, polygons or points (or depends on the surface-feature set)
            if ((result & MappingResult.NotСompatibleShapeType) == MappingResult.NotСompatibleShapeType
                && !(importWorkspaceLayer.Workspace.WorkspaceType == ImportWorkspaceType.DataBase
                    && SpatialReferenceUtils.AreSpatialReferencesCompatible(
                        ((IFogDataLayerSet)m_project.Structure[dataTransferInfo.FogElementName]).ESRISpatialReference,
                        originalSpatialReference)))
            {
                // The coordinate-system message is set for a shape-type mismatch, unless the
                // workspace is a database and the original spatial reference is compatible with
                // the target layer set's; that lookup casts the element to IFogDataLayerSet.
                fogElementErrorMessage = Common.Properties.Resources.NOT_COMPATIBLE_COORDINATE_SYSTEM;
            }

            // Attributes is not fully mapped
            if ((result & MappingResult.IncompleteAssociationTable) == MappingResult.IncompleteAssociationTable)
            {
                int mappedFieldsCount = 0;

                foreach (var mappedField in dataTransferInfo.MappedFields)
                {
                    if (!string.IsNullOrEmpty(mappedField.Value))
                    {
                        mappedFieldsCount++;
                    }
                }

                // Example: 3 of 4 mapped fields give 75. With no fields, 0.0 is divided by 0 in
                // floating point, which yields NaN, and the tooltip then shows 0.
                double fieldMatchingPercent = (double)(mappedFieldsCount * 100) / dataTransferInfo.MappedFields.Count;
                UpdateToolTips(rbTarget, double.IsNaN(fieldMatchingPercent) ? 0 : (int)fieldMatchingPercent);
                // Appended with a leading space so that it can follow the coordinate-system
                // message; readers match each message by substring.
                fogElementErrorMessage += $" {Common.Properties.Resources.SOME_FIELDS_ARE_NOT_ASSOCIATED}";
            }

            // An empty string here clears the error icon on the button.
            m_importDialogMediator.DialogErrorProvider.SetError(rbTarget, fogElementErrorMessage);
        }

        /// <summary>
        /// The reset controls.
        /// </summary>
        /// <param name="controlsContainer">
        /// The host panel with children. Tags are cleared.
        /// </param>
        public void ResetControls(Panel controlsContainer)
        {
            // Detaches the workspace layer from the panel tag, so the checked handler stops
            // validating, and then empties every radio button's association. Each RadioButton's
            // Tag is cast directly, so the panel must hold only buttons created by CreateControls.
            m_importDialogMediator.SetPanelTagWorkspaceLayer(controlsContainer, null);
            foreach (var control in controlsContainer.Controls)
            {
                if (control is RadioButton)
                {
                    IDataTransferDatasetAssociation dataTransferInfo 
                        = (IDataTransferDatasetAssociation)((Control)control).Tag;
                    dataTransferInfo.ExternalFeatureClassName = null;
                    dataTransferInfo.ButtonEnabled = false;
                    dataTransferInfo.MappedFields.Clear();
                }
            }
            // Clears every error on the shared provider, not only those on this panel's controls.
            m_importDialogMediator.DialogErrorProvider.Clear();
        }

        /// <summary>
        /// The change associated dataset.
        /// </summary>
        /// <param name="controlsContainer">
        ///     The controls container.
        /// </param>
        /// <param name="importWorkspaceLayer">
        /// The import Workspace Layer.
        /// </param>
        public void ChangeAssociatedDataset(Panel controlsContainer, ImportedWorkspaceLayer importWorkspaceLayer)
        {
            if (importWorkspaceLayer == null)
            {
                // Both arguments are checked before the panel tag is replaced, so a throwing call
                // leaves the previous layer attached.
                throw new ArgumentNullException("importWorkspaceLayer");
            }

            if (controlsContainer == null)
            {
                throw new ArgumentNullException("controlsContainer");
            }

            m_importDialogMediator.SetPanelTagWorkspaceLayer(controlsContainer, importWorkspaceLayer);
        }

        /// <summary>
        /// The show fields mapping dialog.
        /// </summary>
        /// <param name="associationInfo">
        /// The association info.
        /// </param>
        /// <param name="workspaceLayer">
        /// The workspace Layer.
        /// </param>
        /// <param name="radioButton">
        /// The radio button.
        /// </param>
        internal void ShowFieldsMappingDialog(IDataTransferDatasetAssociation associationInfo, HeImportWorkspaceLayer workspaceLayer, RadioButton radioButton)
        {
            // Does nothing without an association; otherwise it shows a modal dialog seeded with
            // the current mapping and copies results back only on OK.
            if (associationInfo == null)
            {
                return;
            }

            IFogElement element = m_importDialogMediator.GetCalveNia().Structure[associationInfo.FogElementName];
            // The using block disposes the dialog once it has closed.
            using (var fieldsMappingDialog = CreateFieldsMappingDialog(element, workspaceLayer, associationInfo))
            {
                fieldsMappingDialog.AssociatedFields = associationInfo.MappedFields;
                if (fieldsMappingDialog.ShowDialog(m_importDialogMediator.ParentWindow) == DialogResult.OK)
                {
                    associationInfo.MappedFields = fieldsMappingDialog.AssociatedFields;
                    associationInfo.DefaultValues = fieldsMappingDialog.DefaultValues;
                    UpdateToolTips(radioButton, fieldsMappingDialog.MatchCount);
                    // This replaces any earlier error text on the button, such as the
                    // coordinate-system message set when the button was checked.
                    m_importDialogMediator.DialogErrorProvider.SetError(radioButton, fieldsMappingDialog.AreRequiredFieldsAssociated ? string.Empty : Common.Properties.Resources.SOME_REQUIRED_FIELDS_ARE_NOT_MAPPED);
                }
            }
        }

        /// <summary>
        /// The create fields mapping dialog.
        /// </summary>
        /// <param name="fogElement">
        /// The FOG element.
        /// </param>
        /// <param name="workspaceLayer">
        /// The workspace layer.
        /// </param>
        /// <param name="associationInfo">
        /// The association info.
        /// </param>
        /// <returns>
        /// The <see cref="IDataTransferWizardFieldmappingDialog"/>.
        /// </returns>
        internal IDataTransferWizardFieldmappingDialog CreateFieldsMappingDialog(IFogElement fogElement, ImportedWorkspaceLayer workspaceLayer, IDataTransferDatasetAssociation associationInfo)
        {
            // Rules come from the workspace, keyed by element name, and the table is looked up by
            // the association's external name. The caller owns the returned dialog and disposes
            // it.
            string featureClassName = associationInfo.ExternalFeatureClassName;
            TableAssociations currentSession = (TableAssociations)workspaceLayer.Workspace.Rules[associationInfo.FogElementName];
            IDictionary<string, SpecialFieldValueBase> specialAssociationTypes = currentSession.SpecialValues;
            IDataTransferWizardFieldmappingDialog dialog 
                = new HeImportWizardFieldMappingDialog(
                    fogElement, 
                    workspaceLayer.TryGetTable(featureClassName), 
                    specialAssociationTypes, 
                    associationInfo.DefaultValues);

            return dialog;
        }

        /// <summary>
        /// The update tool tips.
        /// </summary>
        /// <param name="radiobutton">
        /// The radiobutton.
        /// </param>
        /// <param name="matchCount">
        /// The match count.
        /// </param>
        internal void UpdateToolTips(Control radiobutton, int matchCount)
        {
            // Keeps only the first line of the current tooltip and appends the match count, so
            // repeated calls replace the count instead of stacking lines. Splitting on both
            // newline characters with RemoveEmptyEntries also copes with "\r\n" separators.
            string labelText = Environment.NewLine
                               + string.Format(Common.Properties.Resources.IMPORT_WIZARD_FIELD_MAPPING_NUMBER_OF_MATCHING, matchCount);
           string toolTipText = m_importDialogMediator.DialogTooltip.GetToolTip(radiobutton)
                .Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0];

            m_importDialogMediator.DialogTooltip.SetToolTip(radiobutton, toolTipText + labelText);
        }

        /// <summary>
        /// Создает ассоциации для импорта и возвращает количество строк для импорта
        /// </summary>
        /// <param name="importWorkspaceLayer">
        /// The import workspace layer.
        /// </param>
        /// <param name="maxRange">
        /// The max range.
        /// </param>
        /// <returns>
        /// The <see cref="Dictionary"/>.
        /// </returns>
        /// <remarks>
        /// WorkspaceLayer содержит необходимый FCL плагина
        /// </remarks>
        internal Dictionary<string, ICalveNiaTableImportInfo> GetAssociationsForFeatureClasses(ImportedWorkspaceLayer importWorkspaceLayer, ref int maxRange)
        {
            // Only the selected association becomes an ImportInfo, so the dictionary holds at most
            // one entry, keyed by element name. It stays empty when the layer is null or any check
            // below fails.
            var result = new Dictionary<string, ICalveNiaTableImportInfo>();
            if (importWorkspaceLayer == null)
            {
                return result;
            }

            IDataTransferDatasetAssociation info = m_pluginImportControl.GetSelectedDataTransferDatasetAssociation();
            ImportedDataset dataset;
            if (!string.IsNullOrEmpty(info.FogElementName)
                && !string.IsNullOrEmpty(info.ExternalFeatureClassName)
                && importWorkspaceLayer.ExternalFeatureClasses.TryGetValue(info.ExternalFeatureClassName, out dataset)
                && dataset.Data != null)
            {
                // Adds to maxRange rather than assigning it, so the caller's starting value is
                // kept; DoImport starts from 0.
                maxRange += GdbUtils.GetRowCount(dataset.Data);
                ImportInfo classAssociations = new ImportInfo(
                    m_importDialogMediator.GetCalveNia().Structure[info.FogElementName],
                    dataset.Data,
                    info.MappedFields,
                    null,
                    null,
                    info.DefaultValues);
                result.Add(info.FogElementName, classAssociations);
            }

            return result;
        }
    }
}
