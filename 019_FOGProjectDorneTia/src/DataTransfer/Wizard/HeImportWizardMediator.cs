/*
 * Extends the generic import wizard mediator so that each dataset association also carries CAD
 * layer information, and so that the pipe dataset row controls whether the area-values checkbox is
 * enabled. Combo box items come from the workspace's CAD layer datasets when it has any, and
 * otherwise from plain dataset names. When a choice is mapped, EstablishDatasetMapping copies the
 * item's layer info into the association built by InstantiateAssociation, and CreateImportInfo
 * later reads the layer field name and layer name from it. Each panel keeps a PanelProperties
 * object in its Tag, holding the original spatial reference and the workspace layer.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using FOG.Project.DataTransfer.Wizard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FOG.Project.DataTransfer.Workspaces;
using FOG.Project.DorneTia.DataTransferWizard.Importers;
using FOG.Project.DorneTia.DataTransferWizard.PrefixManagement;

namespace FOG.Project.DorneTia.DataTransfer.Wizard
{
    internal class HeImportWizardMediator : ImportWizardMediator
    {
        /// <summary>
        /// Combo box entry that pairs a table name with CAD layer info, so the chosen layer can
        /// travel into the association when the mapping is established.
        /// </summary>
        protected class HeDatasetComboBoxItem : DatasetComboBoxItem
        {
            public IHeCadLayerDatasetInfo LayerInfo { get; private set; }

            public HeDatasetComboBoxItem(string tableName, IHeCadLayerDatasetInfo layer)
                : base(tableName)
            {
                LayerInfo = layer;
            }

            /// <summary>
            /// Plain datasets get the shared CadLayerDatasetInfo.Empty instance, which ToString
            /// recognizes by reference so that it falls back to the table name.
            /// </summary>
            public HeDatasetComboBoxItem(string tableName)
                : this(tableName, CadLayerDatasetInfo.Empty) { }

            public override string ToString()
            {
                // The check is by reference against the Empty instance, so only real layer
                // datasets show their layer name in the combo box.
                if (LayerInfo != null && !object.ReferenceEquals(LayerInfo, CadLayerDatasetInfo.Empty))
                    return LayerInfo.LayerName;

                return base.ToString();
            }
        }

        /// <summary>
        /// Implements the He association interface so that EstablishDatasetMapping and
        /// CreateImportInfo can cast any association made by InstantiateAssociation and reach
        /// LayerInfo.
        /// </summary>
        protected class HeAssociationInfo : AssociationInfo, IHeDataTransferDatasetAssociation
        {
            public IHeCadLayerDatasetInfo LayerInfo { get; set; }
        }


        #region constructor
        public HeImportWizardMediator(ICalveNia project) : base(project) { }
        #endregion


        /// <summary>
        /// While this is null, both pipe handlers disable the area-values checkbox.
        /// </summary>
        public HeImportWorkspaceLayer NetworkWorkspaceSubset { get; set; }

        /// <summary>
        /// The pipe handlers write to this without a null check, so it must be assigned before the
        /// pipe controls raise events.
        /// </summary>
        public CheckBox ImportAreaValuesCheckbox { get; set; }

        #region methods
        internal ICalveNia GetCalveNia()
        {
            return m_project;
        }

        internal String GetElementAliasForImport(IFogElement element)
        {
            return base.GetElementAliasForImport(element);
        }

        /// <summary>
        /// Exposes the protected factory to internal callers; through the override below it yields
        /// an HeAssociationInfo.
        /// </summary>
        internal IDataTransferDatasetAssociation InstantiateHeAssociation()
        {
            return InstantiateAssociation();
        }

        /// <summary>
        /// Replaces whatever the Tag held. It must run before SetPanelTagWorkspaceLayer, whose
        /// direct cast of the Tag would throw otherwise.
        /// </summary>
        internal void InitPanelTagWithPanelPropertyObject(Panel container,
            ISpatialReference originalSpatialReference)
        {
            container.Tag = new PanelProperties
            {
                OriginalSpatialReference = originalSpatialReference
            };
        }

        internal void SetPanelTagWorkspaceLayer(Panel container, ImportedWorkspaceLayer importWorkspaceLayer)
        {
            ((PanelProperties)container.Tag).WorkspaceLayer = importWorkspaceLayer;
        }

        /// <summary>
        /// Returns null when the Tag is not a PanelProperties, including when the Tag is null.
        /// </summary>
        internal ImportedWorkspaceLayer TryGetImportedWorkspaceLayerFromPanelTag(Panel container)
        {
            ImportedWorkspaceLayer importedWorkspaceLayer = null;

            if (container.Tag is PanelProperties)
            {
                importedWorkspaceLayer = (container.Tag as PanelProperties).WorkspaceLayer;
            }

            return importedWorkspaceLayer;
        }

        /// <summary>
        /// Same pattern as above: null unless the Tag holds a PanelProperties.
        /// </summary>
        internal ISpatialReference TryGetOriginalSpatialRaferenceFromPanelTag(Panel container)
        {
            ISpatialReference originalSpatialReference = null;

            if (container.Tag is PanelProperties)
            {
                originalSpatialReference = (container.Tag as PanelProperties).OriginalSpatialReference;
            }

            return originalSpatialReference;
        }
        #endregion

        #region Special Synonym Handling

        /// <summary>
        /// Only the pipe row is hooked, on both controls, so the area-values checkbox follows
        /// either a check change or a selection change.
        /// </summary>
        protected override void OnDatasetControlsCreated(
            string fogElementName, CheckBox checkBox, ComboBox comboBox)
        {
            if (fogElementName == StructureConstants.Pipes.ELEMENT_NAME)
            {
                checkBox.CheckedChanged += OnPipeCheckBoxCheckedChanged;
                comboBox.SelectedIndexChanged += OnPipeComboBoxSelectedIndexChanged;
            }
        }

        /// <summary>
        /// The checkbox is enabled only for an IEXPORT workspace with a pipe dataset selected and
        /// the row checkbox checked. The row checkbox is taken as the first child of the combo
        /// box's parent. If there is a workspace and a selection but the workspace is not IEXPORT,
        /// the checkbox keeps its current state.
        /// </summary>
        private void OnPipeComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;

            if (NetworkWorkspaceSubset != null && comboBox.SelectedItem != null)
            {
                Control container = comboBox.Parent;

                if (NetworkWorkspaceSubset.Workspace.WorkspaceType == ImportWorkspaceType.IEXPORT)
                {
                    ImportAreaValuesCheckbox.Enabled = ((CheckBox)container.Controls.Child(0)).Checked;
                    return;
                }
            }
            else
            {
                ImportAreaValuesCheckbox.Enabled = false;
            }
        }

        /// <summary>
        /// Mirrors the combo box handler. Unchecking the row disables the checkbox; checking it in
        /// an IEXPORT workspace enables the checkbox only if the sibling combo box at child index 1
        /// has a selection.
        /// </summary>
        private void OnPipeCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkbox = (CheckBox)sender;

            if (NetworkWorkspaceSubset != null && checkbox.Checked)
            {
                Control container = checkbox.Parent;

                if (NetworkWorkspaceSubset.Workspace.WorkspaceType == ImportWorkspaceType.IEXPORT)
                {
                    ImportAreaValuesCheckbox.Enabled = (((ComboBox)container.Controls.Child(1)).SelectedItem != null);
                    return;
                }
            }
            else
            {
                ImportAreaValuesCheckbox.Enabled = false;
            }
        }
        #endregion

        #region overridden implementation of ImportWizardMediator
        protected override IDataTransferDatasetAssociation InstantiateAssociation()
        {
            return new HeAssociationInfo();
        }

        /// <summary>
        /// The base mapping runs first, then the layer info is copied. Both casts rely on the
        /// association coming from InstantiateAssociation and the item coming from
        /// GetContentCollection.
        /// </summary>
        protected override void EstablishDatasetMapping(IDataTransferDatasetAssociation associationInfo,
                                                        DatasetComboBoxItem selectedDatasetItem)
        {
            base.EstablishDatasetMapping(associationInfo, selectedDatasetItem);
            ((IHeDataTransferDatasetAssociation)associationInfo).LayerInfo = ((HeDatasetComboBoxItem)selectedDatasetItem).LayerInfo;
        }

        protected override IDataTransferWizardFieldmappingDialog CreateFieldsMappingDialog(
            IFogElement fogElement, ImportedWorkspaceLayer workspaceLayer, IDataTransferDatasetAssociation associationInfo)
        {
            #region code
            // The dialog uses the external table named by the association and the special field
            // values of the workspace rule for the target element. That rule is cast to
            // TableAssociations.
            String datasetName = associationInfo.ExternalFeatureClassName;
            TableAssociations tableAssociations =
            (TableAssociations)workspaceLayer.Workspace.Rules[associationInfo.FogElementName];

            IDictionary<string, SpecialFieldValueBase> specialValues = tableAssociations.SpecialValues;
            return new HeImportWizardFieldMappingDialog(fogElement,
                                                        workspaceLayer.TryGetTable(datasetName),
                                                        specialValues,
                                                        associationInfo.DefaultValues);
            #endregion 
        }

        /// <summary>
        /// The workspace layer passed in must be an HeImportWorkspaceLayer, because the cast below
        /// is unchecked.
        /// </summary>
        protected override DatasetComboBoxItem[] GetContentCollection(ImportedWorkspaceLayer workspaceLayer,
                                                                      ImportContentType contentType)
        {
            #region code
            DatasetComboBoxItem[] contentCollection;
            HeImportWorkspaceLayer importWorkspaceLayer = (HeImportWorkspaceLayer)workspaceLayer;
            // if we have extracted cadLayerDatasets from the IexportWorkspace fill the comboBox with them:
            if (importWorkspaceLayer.HasCadLayerDatasets)
            {
                // The array is sized to the dictionary count and filled in the order its Values
                // enumerate, one item per CAD layer dataset.
                contentCollection = new DatasetComboBoxItem[importWorkspaceLayer.CadLayerDatasets.Count];
                int i = 0;
                foreach (IHeCadLayerDatasetInfo cadLayerDataset in importWorkspaceLayer.CadLayerDatasets.Values)
                {
                    contentCollection[i++] = new HeDatasetComboBoxItem(cadLayerDataset.TableName, cadLayerDataset);
                }
            }
            else
            {
                // Each dataset name becomes an item with Empty layer info. Cast produces a true
                // base-typed array rather than an HeDatasetComboBoxItem array seen through
                // covariance.
                contentCollection = workspaceLayer.GetDatasetNamesByType(contentType).Select((name) =>
                {
                    return new HeDatasetComboBoxItem(name);
                }).Cast<DatasetComboBoxItem>().ToArray();
            }
            
            return contentCollection;
            #endregion
        }

        protected override ImportInfo CreateImportInfo(IDataTransferDatasetAssociation associationInfo,
                                                       FOG.Project.DataTransfer.ImportedDataset externalData)
        {
            IHeDataTransferDatasetAssociation HeAssociationInfo =
                (IHeDataTransferDatasetAssociation)associationInfo;

            // For plain datasets the Empty layer info supplies the layer field name and layer name
            // passed here.
            return new ImportInfo(m_project.Structure[associationInfo.FogElementName],
                                  externalData.Data,
                                  associationInfo.MappedFields,
                                  HeAssociationInfo.LayerInfo.LayerFieldName,
                                  HeAssociationInfo.LayerInfo.LayerName,
                                  associationInfo.DefaultValues);
        }
        #endregion

        /// <summary>
        /// Hands this mediator, the panel and the plugin element names to the plugin control, which
        /// builds its own controls.
        /// </summary>
        public void CreatePluginControls(PluginImportControl pluginImportControl, 
            System.Windows.Forms.Panel container, ISpatialReference originalSpatialReference, List<string> pluginElementNames)
        {
            pluginImportControl.Init(this, container, originalSpatialReference, pluginElementNames);
        }


    }
}
