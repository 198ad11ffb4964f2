/*
 * Builds and drives the rows of an import wizard page, each linking a project element (looked up
 * by name in the project's Structure) to a table of an external workspace. InitializePageControls
 * stores the element names, and a Create*Controls call then fills a container panel with one row
 * panel per name: a checkbox, a combobox and a fields button, all sharing one association object
 * through their Tag. The container's own Tag holds a PanelProperties with the attached workspace
 * layer and the original spatial reference; ChangeAssociatedDataset sets that layer and fills the
 * comboboxes, and ResetControls clears it. Selection and button handlers update the association
 * and record problems in DialogErrorProvider. CheckPanelErrors and
 * GetAssociationsForFeatureClasses later read those error strings and associations to decide what
 * gets imported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using FOG.Common;
using FOG.Common.Properties;
using FOG.Common.Utilities;
using FOG.Interfaces;
using FOG.Project.DataTransfer.Workspaces;

namespace FOG.Project.DataTransfer.Wizard
{
    /// <summary>
    /// Класс, определяющий общую оболочку для страниц импорта геоданных в базу проекта.
    /// </summary>
    public class ImportWizardMediator
    {
        #region Private classes

        /// <summary>
        /// Реализован интерфейс информации об установленном соответствии.
        /// </summary>
        protected class AssociationInfo : IDataTransferDatasetAssociation
        {
            #region IDataTransferDatasetAssociation Members

            /// <summary>
            /// Mirrors the row checkbox: set to true when the row is created and updated by
            /// DatasetCheckboxCheckedChanged; it is half of HasActiveAssociation.
            /// </summary>
            public bool Checked { get; set; }
            
            /// <summary>
            /// Kept in step with the fields button's Enabled state; it is written together with
            /// that state in the handlers and in ResetControls.
            /// </summary>
            public bool ButtonEnabled { get; set; }
            
            /// <summary>
            /// Key used both in the project's Structure and in the workspace's Rules; the row
            /// panel's Name carries the same string.
            /// </summary>
            public string FogElementName { get; set; }

            /// <summary>
            /// Filled from the selected combobox item by EstablishDatasetMapping and set to null by
            /// ResetControls; null or empty means the row is unmapped.
            /// </summary>
            public string ExternalFeatureClassName { get; set; }

            /// <summary>
            /// Filled only from the field mapping dialog, so it stays null until that dialog has
            /// run; it is passed unchanged into ImportInfo.
            /// </summary>
            public IDictionary<string, object> DefaultValues { get; set; }

            /// <summary>
            /// Keys are project field names and values are external field names, as
            /// UpdateMappingByExternalFile fills them; an empty value counts as an unassociated
            /// field in the percentage computed by the combobox handler.
            /// </summary>
            public IDictionary<string, string> MappedFields { get; set; }
            #endregion

            public AssociationInfo()
            {
                // The current-culture case-insensitive comparer makes keys such as "Name" and
                // "NAME" one entry, so a later write replaces the earlier value.
                MappedFields = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            }

            #region Public properties

            /// <summary>
            /// Определяет, является ли текущий класс пространственных объектов спопоставленным некоторому
            /// классу пространственных объектов из внешнего набора данных.
            /// </summary>
            public bool IsFeatureClassMapped
            {
                get
                {
                    return !string.IsNullOrEmpty(ExternalFeatureClassName);
                }
            }

            /// <summary>
            /// Определяет, корректно ли текущий класс пространственных объектов сопоставлен
            /// некоторому классу пространственных объектов из внешнего набора данных:
            /// флажок установлен, а имя внешнего класса пространственных объектов не пустое.
            /// </summary>
            public bool HasActiveAssociation
            {
                get
                {
                    return Checked && IsFeatureClassMapped;
                }
            }

            #endregion
        }

        /// <summary>
        /// Представляет множество свойств, назначенных контейнеру данных.
        /// </summary>
        protected class PanelProperties
        {
            #region Public properties

            /// <summary>
            /// Импортированное рабочее пространство.
            /// </summary>
            public ImportedWorkspaceLayer WorkspaceLayer { get; set; }

            /// <summary>
            /// Пространственная привязка в формате внешнего контейнера с данными.
            /// </summary>
            public ISpatialReference OriginalSpatialReference { get; set; } 

            #endregion
        }

        #endregion

        /// <summary>
        /// Resolves element names to IFogElement through Structure; it is assigned only in the
        /// constructor.
        /// </summary>
        protected ICalveNia m_project;

        #region Public properties

        /// <summary>
        /// Окно-владелец диалогов импорта.
        /// </summary>
        public System.Windows.Forms.IWin32Window ParentWindow { get; set; }

        /// <summary>
        /// Null until InitializePageControls runs; it is the name list CreateNetworkControls builds
        /// rows from.
        /// </summary>
        public List<string> StructureNames { get; private set; }

        /// <summary>
        /// Null until InitializePageControls runs; it is the name list CreateSiteControls builds
        /// rows from.
        /// </summary>
        public List<string> SiteNames { get; private set; }

        /// <summary>
        /// Left empty by the two-argument InitializePageControls and filled only by the
        /// three-argument overload.
        /// </summary>
        public List<string> AuxiliaryImportTableNames { get; private set; }

        #endregion

        /// <summary>
        /// Null until InitializeImportModeCombo runs, and SelectedMode reads through it.
        /// </summary>
        private ImportModeComboboxStrategy ImportModeCombo { get; set; }

        public void InitializeImportModeCombo(ComboBox comboBox)
        {
            // DialogTooltip is handed to the strategy here, so it must be assigned before this
            // call.
            ImportModeCombo = new ImportModeComboboxStrategy(comboBox, DialogTooltip);
            ImportModeCombo.Initialize();
        }

        public ImportDataTransferMode SelectedMode 
        {
            get
            {
                // Valid only after InitializeImportModeCombo has created the strategy.
                return ImportModeCombo.SelectedMode;
            }
        }

        /// <summary>
        /// Every Create*ForFogElement method and UpdateToolTips call this tooltip, so it must be
        /// set before any rows are created.
        /// </summary>
        public ToolTip DialogTooltip { get; set; }

        /// <summary>
        /// Error strings set here act as the row validation state: CheckPanelErrors and
        /// GetAssociationsForFeatureClasses read them back with GetError.
        /// </summary>
        public ErrorProvider DialogErrorProvider { get; set; }

        public ImportWizardMediator(ICalveNia project)
        {
            m_project = project;
        }

        /// <summary>
        /// Инициализирует контролы страницы.
        /// </summary>
        /// <param name="structureNames">Полные имена веток структуры-источника.</param>
        /// <param name="siteNames">Полные имена веток объекта строительства-источника.</param>
        public void InitializePageControls(IEnumerable<string> structureNames, IEnumerable<string> siteNames)
        {
            // Each call replaces the lists rather than appending, and a null argument yields an
            // empty list.
            StructureNames = new List<string>();
            if (structureNames != null)
                StructureNames.AddRange(structureNames);

            SiteNames = new List<string>();
            if (siteNames != null)
                SiteNames.AddRange(siteNames);

            AuxiliaryImportTableNames = new List<string>();
        }

        public void InitializePageControls(IEnumerable<string> structureNames, IEnumerable<string> siteNames, IEnumerable<string> auxiliaryImportTableNames)
        {
            // The base overload has just recreated AuxiliaryImportTableNames as an empty list, so
            // the auxiliary names are added to a fresh list.
            InitializePageControls(structureNames, siteNames);

            if (auxiliaryImportTableNames != null)
                AuxiliaryImportTableNames.AddRange(auxiliaryImportTableNames);
        }

        public void CreateNetworkControls(Panel container, ISpatialReference originalSpatialReference)
        {
			// The container Tag is replaced by a new PanelProperties whose WorkspaceLayer is null
			// until ChangeAssociatedDataset sets it; the combobox handler does nothing while it is
			// null.
			container.Tag = new PanelProperties { OriginalSpatialReference = originalSpatialReference };
			CreateControls(container, StructureNames);
        }

        public void CreateSiteControls(Panel container, ISpatialReference originalSpatialReference)
        {
			container.Tag = new PanelProperties { OriginalSpatialReference = originalSpatialReference };
			CreateControls(container, SiteNames);
        }

        public void CreateAuxiliaryImportTableControls(Panel container)
        {
            // Auxiliary rows get no original spatial reference, so in the combobox handler the
            // Excel exemption from the coordinate error cannot apply to them.
            container.Tag = new PanelProperties();
            CreateControls(container, AuxiliaryImportTableNames);
        }

        private void CreateControls(Panel container, IEnumerable<string> fogElementNames)
        {
            // Running top offset of each row panel; rows are 26 px high with a 5 px gap, so they
            // sit at 0, 31, 62 and so on.
            int currentPanelYPosition = 0;

            // Button width is the measured caption plus 15 px, and the same value is used when
            // sizing each combobox.
            int associateButtonWidth = TextRenderer.MeasureText(Resources.TEXT_FIELDS, Control.DefaultFont).Width + 15;
            int widthOfWidestText    = 0;

            //  вычисляем текст наибольшей ширины для подгонки под него ширины чекбоксов
            foreach (string fogElementName in fogElementNames)
            {
                IFogElement fogElement  = m_project.Structure[fogElementName];
                // The first pass finds the widest alias plus 27 px so that every checkbox gets the
                // same width and the comboboxes line up; a 120 px alias gives 147.
                int currentLength       = TextRenderer.MeasureText(GetElementAliasForImport(fogElement), Control.DefaultFont).Width + 27;
                if (currentLength > widthOfWidestText)
                    widthOfWidestText = currentLength;
            }

            // Layout is suspended while all rows are added and resumed once at the end.
            container.SuspendLayout();

            //  для каждой сети создаём контролы
            foreach (string fogElementName in fogElementNames)
            {
                // Virtual factory, so a subclass can supply its own association type for every
                // row.
                IDataTransferDatasetAssociation associationInfo     = InstantiateAssociation();

                IFogElement fogElement      = m_project.Structure[fogElementName];
                // Every row starts included in the import.
                associationInfo.Checked     = true;
                associationInfo.FogElementName = fogElementName;
                Panel currentPanel          = CreatePanelForFogElement(container, associationInfo, fogElementName, currentPanelYPosition);
                currentPanel.SuspendLayout();

                CheckBox currentCheckbox    = CreateCheckBoxForFogElement(widthOfWidestText, fogElement, currentPanel, associationInfo);
                // The handler is attached after CreateCheckBoxForFogElement has already set
                // Checked, so that initial assignment does not run it.
                currentCheckbox.CheckedChanged += DatasetCheckboxCheckedChanged;

                ComboBox currentComboBox    = CreateComboBoxForFogElement(associationInfo, associateButtonWidth, currentCheckbox, currentPanel);
                // The hook runs after the checkbox and combobox exist but before the button is
                // created and before any of them is added to the row panel, so their Parent is
                // still unset at that point.
                OnDatasetControlsCreated(fogElementName, currentCheckbox, currentComboBox);

                Button currentButton        = CreateButtonForFogElement(associationInfo, currentPanel, currentComboBox, associateButtonWidth);

                //  смежные элементы добавляем
                currentPanel.Controls.AddRange(new Control[] { currentCheckbox, currentComboBox, currentButton });
                
                currentPanel.ResumeLayout(false);
                currentPanel.PerformLayout();

                container.Controls.Add(currentPanel);
                // Advances by the 26 px panel height plus a 5 px gap.
                currentPanelYPosition += currentPanel.Size.Height + 5;
            }
 
            container.ResumeLayout(false);
            container.PerformLayout();
        }

        /// <summary>
        /// Настраивает кнопку выбора связи полей для определённой ветви структуры.
        /// </summary>
        private Button CreateButtonForFogElement(IDataTransferDatasetAssociation associationInfo, Panel panel, ComboBox comboBox, int buttonWidth)
        {
            Button currentButton    = new Button();
            currentButton.Anchor    = AnchorStyles.Top | AnchorStyles.Right;
            currentButton.AutoSize  = false;
            // Matches the combobox height so that both controls line up in the row.
            currentButton.Size      = new System.Drawing.Size(buttonWidth, comboBox.Size.Height);
            // Placed 10 px right of the combobox and centred vertically; in a 26 px panel a 21 px
            // button gets y = 13 - 10 = 3.
            currentButton.Location  = new System.Drawing.Point(comboBox.Right + 10, panel.Size.Height / 2 - currentButton.Size.Height / 2);
            currentButton.Text      = Resources.TEXT_FIELDS;
            // Both the button and the association flag start disabled, and the button is only
            // enabled later by the handlers once a table is selected.
            currentButton.Enabled   = associationInfo.ButtonEnabled = false;

            DialogTooltip.SetToolTip(currentButton, Resources.SET_FIELD_ASSOCIATIONS);
            currentButton.Click += DatasetButtonClick;

            // The button shares the row's association object through its Tag, just as the checkbox
            // and combobox do.
            currentButton.Tag = associationInfo;

            return currentButton;
        }

        /// <summary>
        /// Настраивает комбобокс выбора класса пространственных объектов для определённой
        /// ветви структуры.
        /// </summary>
        private ComboBox CreateComboBoxForFogElement(IDataTransferDatasetAssociation associationInfo, int buttonWidth, CheckBox checkBox, Panel panel)
        {
            ComboBox currentComboBox    = new ComboBox();
			currentComboBox.Anchor      = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            currentComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // Takes the panel width left after the checkbox, the button and 30 px of spacing; with
            // a 590 px panel, a 147 px checkbox and a 60 px button the combobox is 353 px wide.
            currentComboBox.Size        = new System.Drawing.Size(panel.Width - 30 - checkBox.Width - buttonWidth, currentComboBox.PreferredHeight);
            currentComboBox.Location    = new System.Drawing.Point(checkBox.Right + 10, panel.Size.Height / 2 - currentComboBox.Size.Height / 2);
            currentComboBox.MaxDropDownItems = 8;
            // Starts equal to the combobox width; ChangeAssociatedDataset widens it to fit the
            // items through SetDropDownWidthToFitAll.
            currentComboBox.DropDownWidth    = currentComboBox.Size.Width;
            // Unsorted items keep the order of the content collection, so indices computed on the
            // matching name lists line up with combobox indices.
            currentComboBox.Sorted      = false;
            DialogTooltip.SetToolTip(currentComboBox, Resources.SELECT_ASSOCIATED_FEATURE_CLASS);
            // Every selection change goes through DatasetComboboxSelectedIndexChanged, including
            // selections made in code by ChangeAssociatedDataset and UpdateMappingByExternalFile.
            currentComboBox.SelectedIndexChanged += DatasetComboboxSelectedIndexChanged;

            currentComboBox.Tag = associationInfo;

            return currentComboBox;
        }

        /// <summary>
        /// Создаёт флажок, отвечающий за включение определённой ветви структуры в импорт.
        /// </summary>
        private CheckBox CreateCheckBoxForFogElement(int textLength, IFogElement element, Panel panel, IDataTransferDatasetAssociation associationInfo)
        {
            CheckBox currentCheckbox        = new CheckBox();
			currentCheckbox.Anchor          = AnchorStyles.Top | AnchorStyles.Left;
            // The initial state comes from the association, which CreateControls has set to true.
            currentCheckbox.Checked         = associationInfo.Checked;
            currentCheckbox.Location        = new System.Drawing.Point(5, panel.Size.Height / 2 - currentCheckbox.Size.Height / 2);
            currentCheckbox.Text            = GetElementAliasForImport(element);
            // The width is fixed to the shared widest-text value, and AutoEllipsis shortens any
            // text that does not fit.
            currentCheckbox.Size            = new System.Drawing.Size(textLength, currentCheckbox.Size.Height);
            currentCheckbox.AutoEllipsis    = true;
            DialogTooltip.SetToolTip(currentCheckbox, string.Format(Resources.SELECT_UNSELECT_FEATURE_CLASS_TEMPLATE, currentCheckbox.Text));

            currentCheckbox.Tag             = associationInfo;
            
            return currentCheckbox;
        }

        /// <summary>
        /// Row panels are 26 px high and 10 px narrower than the container, offset 5 px from its
        /// left edge.
        /// </summary>
        private static Panel CreatePanelForFogElement(Panel container, IDataTransferDatasetAssociation associationInfo, string fogElementName, int yLocation)
        {
            Panel currentPanel      = new Panel();
            currentPanel.Anchor     = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            currentPanel.AutoScroll = false;
            currentPanel.BorderStyle = BorderStyle.None;
            currentPanel.Location   = new System.Drawing.Point(5, yLocation);
            currentPanel.Size       = new System.Drawing.Size(container.Width - 10, 26);
            // The association in the row Tag is what the checkbox handler,
            // CheckAssiciationsForButton and GetDatasetAssociationPanels look for.
            currentPanel.Tag        = associationInfo;
            currentPanel.Name       = fogElementName;
            currentPanel.Tag        = associationInfo;
            return currentPanel;
        }

        protected virtual IDataTransferDatasetAssociation InstantiateAssociation()
        {
            // Base rows use AssociationInfo, whose MappedFields starts empty.
            return new AssociationInfo();
        }

        /// <summary>
        /// Метод срабатывает, когда закончено создание контролов, отвечающих за связку
        /// редакции в структуре и класса пространственных объектов внешних данных.
        /// </summary>
        /// <param name="fogElementName">Имя ветви структуры.</param>
        /// <param name="checkBox">Контрол включения ветви структуры в импорт.</param>
        /// <param name="comboBox">Контрол выбора класса пространственных объектов источника.</param>
        protected virtual void OnDatasetControlsCreated(string fogElementName, CheckBox checkBox, ComboBox comboBox)
        {
        }

        /// <summary>
        /// Обрабатывает нажатие на чекбокс "импортировать или нет определённую ветвь структуры";
        /// включает или выключает контролы соответствующей строки в диалоге импорта в зависимости
        /// от состояния чекбокса.
        /// </summary>
        private void DatasetCheckboxCheckedChanged(object sender, EventArgs e)
        {
            // The sender is always a row checkbox, because this handler is attached only in
            // CreateControls.
            CheckBox currentCheckbox = (CheckBox)sender;

            Panel container = currentCheckbox.Parent as Panel;
            if (container == null)
                return;

            // The association is read from the row panel, which carries the same object as the
            // checkbox.
            IDataTransferDatasetAssociation associationInfo = container.Tag as IDataTransferDatasetAssociation;
            if (associationInfo == null)
                return;

            associationInfo.Checked = currentCheckbox.Checked;

            if (container.Controls.Count > 2)
            {
                //  строка соответствия должна содержать все три контрола: чекбокс, комбобокс и кнопку
                ((ComboBox) container.Controls.Child(1)).Enabled  = associationInfo.Checked;
                
                // The button is enabled only when the row is checked and the combobox has a
                // selection; a checked row with no selection keeps it disabled.
                associationInfo.ButtonEnabled               = ((Button) container.Controls.Child(2)).Enabled 
                                    = ((ComboBox) container.Controls.Child(1)).SelectedItem != null 
                                        && associationInfo.Checked;
            }
        }

        /// <summary>
        /// Обрабатывает события, возникающие при выборе определённого класса пространственных
        /// объектов, присутствующего в источнике, соответствующему ветви структуры.
        /// </summary>
        private void DatasetComboboxSelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox currentComboBox                    = (ComboBox)sender;
            Control container                           = currentComboBox.Parent;
            // Every row combobox carries the row association in its Tag.
            IDataTransferDatasetAssociation associationInfo     =  (IDataTransferDatasetAssociation)currentComboBox.Tag;
            
            //  проверка на грубые ошибки
            if (container == null || container.Parent == null)
                return;
            
            // The grandparent of the combobox is the container, whose Tag holds the
            // PanelProperties set by a Create*Controls call.
            PanelProperties panelProperties = (PanelProperties)container.Parent.Tag;
            ImportedWorkspaceLayer layer                = panelProperties.WorkspaceLayer;
            if (layer == null)
                return;

            // The selection is null after the items are cleared, in which case nothing is
            // remapped.
            DatasetComboBoxItem targetDataset           = (DatasetComboBoxItem)currentComboBox.SelectedItem;
            if (layer == null || targetDataset == null)
                return;

            #region Сопоставление и проверки

            #region Сопоставление датасетов и очистка мэппинга при смене класса связки
            // The base implementation only copies the selected TableName into the association;
            // subclasses may do more.
            EstablishDatasetMapping(associationInfo, targetDataset);
            #endregion

            #region Получение контрола кнопки "Назначить поля" и проверка на возможность сменить пользователю
            // The control before the combobox in tab order is taken as button and the one after it
            // as checkbox; only the latter has Enabled changed here, while button only receives
            // the coordinate error.
            Control button                              = container.GetNextControl(currentComboBox, false);
            Control checkbox                            = container.GetNextControl(currentComboBox, true);
            // Both values become true only when the row is checked and now has an external table
            // name.
            checkbox.Enabled = associationInfo.ButtonEnabled = associationInfo.HasActiveAssociation;
            #endregion

            #region Проверка соответствия полей

            ITable workspaceTable                       = null;
            
            // An unmapped row passes a null table to MapFields.
            if (associationInfo.IsFeatureClassMapped)
                workspaceTable                          = layer.TryGetTable(associationInfo.ExternalFeatureClassName);

            // The rule for this element comes from the attached workspace and is cast to
            // TableAssociations to reach MapFields.
            TableAssociations tableAssociations         = (TableAssociations)layer.Workspace.Rules[associationInfo.FogElementName];
            // MapFields works on the current MappedFields and returns flags, which are tested
            // bitwise below.
            MappingResult result                        = tableAssociations.MapFields(workspaceTable, associationInfo.MappedFields);

            // The coordinate error is cleared only when MapFields reports no incompatibility, or
            // when an Excel workspace has an original reference that is compatible with the
            // element's reference; any other workspace type with the flag set gets the error.
            if ((result & MappingResult.NotCompatibleCoordinateSystemExists) == MappingResult.NotCompatibleCoordinateSystemExists &&
                (layer.Workspace.WorkspaceType != ImportWorkspaceType.Excel || panelProperties.OriginalSpatialReference == null ||
                    !SpatialReferenceUtils.AreSpatialReferencesCompatible(m_project.Structure[associationInfo.FogElementName].ESRISpatialReference, panelProperties.OriginalSpatialReference)))
                DialogErrorProvider.SetError(button, Resources.NOT_COMPATIBLE_COORDINATE_SYSTEM);
            else
                DialogErrorProvider.SetError(button, string.Empty);

            if ((result & MappingResult.NotFullMapping) == MappingResult.NotFullMapping)
            {
                // Counts map entries whose external field is non-empty.
                int countOfAssociatedFields = 0;
                foreach (var pair in associationInfo.MappedFields)
                {
                    if (!string.IsNullOrEmpty(pair.Value))
                        countOfAssociatedFields++;
                }

                // With 3 of 4 entries filled this gives 75; an empty map gives 0 * 100 / 0 = NaN,
                // which is shown as 0.
                double countOfAssociatedFieldsPercentage = ((double) countOfAssociatedFields * 100) / associationInfo.MappedFields.Count;

                UpdateToolTips(currentComboBox, checkbox, double.IsNaN(countOfAssociatedFieldsPercentage) ? 0 : (int) countOfAssociatedFieldsPercentage);
                DialogErrorProvider.SetError(currentComboBox, Resources.SOME_FIELDS_ARE_NOT_ASSOCIATED);
            }
            else
                DialogErrorProvider.SetError(currentComboBox, string.Empty);

            #endregion
            #endregion
        }

        /// <summary>
        /// Метод срабатывает, когда пользователь устанавливает соответствие пространственных классов
        /// определённой ветке структуры и определённому внешнему пространственному классу. В базовой
        /// реализации полученное из связки отображения копируется в назначенный актив.
        /// </summary>
        protected virtual void EstablishDatasetMapping(IDataTransferDatasetAssociation associationInfo, DatasetComboBoxItem selectedDatasetItem)
        {
            // The combobox item's TableName becomes the external feature class name, which
            // ExternalFeatureClasses and TryGetTable are later looked up by.
            associationInfo.ExternalFeatureClassName = selectedDatasetItem.TableName;
        }

        /// <summary>
        /// Метод срабатывает, когда пользователь нажимает кнопку соответствия полей пространственного
        /// класса структуры и ветви структуры.
        /// </summary>
        private void CheckAssiciationsForButton(Control button, bool showDialog)
        {
            // Nothing happens until the container has a workspace layer, which means
            // ChangeAssociatedDataset must have run.
            Control container = button.Parent;
            if (container == null || container.Parent == null || ((PanelProperties)container.Parent.Tag).WorkspaceLayer == null)
                return;

            ImportedWorkspaceLayer workspaceLayer = ((PanelProperties)container.Parent.Tag).WorkspaceLayer;
            // The combobox is the control before the button in tab order.
            ComboBox currentComboBox = container.GetNextControl(button, false) as ComboBox;
            
            if (currentComboBox == null)
                return;

            IDataTransferDatasetAssociation associationInfo = container.Tag as IDataTransferDatasetAssociation;
            if (associationInfo == null)
                return;

            // Rows without a selected external table, or whose table is missing from the layer's
            // ExternalFeatureClasses, are left unchanged.
            string externalFeatureClass = associationInfo.ExternalFeatureClassName;

            if (string.IsNullOrEmpty(externalFeatureClass))
                return;

            if (!workspaceLayer.ExternalFeatureClasses.ContainsKey(externalFeatureClass))
                return;

            //  инстанцируем диалог сопоставления полей и назначаем текущему классу структуры
            //  предыдущие соответствующие поля и пользовательские значения по умолчанию
            IFogElement currentFogElement                               = m_project.Structure[associationInfo.FogElementName];
            // The dialog is disposed when the using block ends, after its results have been copied
            // out.
            using (IDataTransferWizardFieldmappingDialog currentFieldmappingForm = CreateFieldsMappingDialog(currentFogElement, workspaceLayer, associationInfo))
            {
                // Seeds the dialog with the current map, which may already hold entries applied
                // from an external mapping file.
                currentFieldmappingForm.AssociatedFields                = associationInfo.MappedFields;

                //  показываем диалог и записываем результат обратно в класс связки
                if (showDialog && currentFieldmappingForm.ShowDialog(ParentWindow) != DialogResult.OK)
                    return;

                // Without showing the dialog, the match count and required-field state are
                // recomputed from the seeded map.
                if (!showDialog)
                    currentFieldmappingForm.UpdateMatchCountAndRequiredFieldsAssociated();

                // The association takes the dialog's dictionaries as they are after the dialog
                // closes.
                associationInfo.MappedFields      = currentFieldmappingForm.AssociatedFields;
                associationInfo.DefaultValues     = currentFieldmappingForm.DefaultValues;
                UpdateToolTips(currentComboBox, button, currentFieldmappingForm.MatchCount);
                // A required-field error on the combobox later excludes this row in
                // GetAssociationsForFeatureClasses and counts as unmapped in CheckPanelErrors.
                DialogErrorProvider.SetError(currentComboBox, currentFieldmappingForm.AreRequiredFieldsAssociated ? string.Empty : Resources.SOME_REQUIRED_FIELDS_ARE_NOT_MAPPED);
            }
        }

        private void DatasetButtonClick(object sender, EventArgs e)
        {
            Control button   = (Control)sender;
            // A click always opens the dialog, and a result other than OK leaves the association
            // unchanged.
            CheckAssiciationsForButton(button, true);
        }

        /// <summary>
        /// Метод доставляет объект-диалог соответствия полей. Внутри этого метода
        /// передеться связка и все найденные в соответствии сожержимому таблицы
        /// менеджеры маппинга.
        /// </summary>
        protected virtual IDataTransferWizardFieldmappingDialog CreateFieldsMappingDialog(IFogElement fogElement, ImportedWorkspaceLayer workspaceLayer, IDataTransferDatasetAssociation associationInfo)
        {
            string featureClassName = associationInfo.ExternalFeatureClassName;

            // The dialog is built with the element and the external table that TryGetTable returns
            // for the mapped name.
            ImportWizardFieldMappingDialog importWizardFieldmappingDialog = new ImportWizardFieldMappingDialog(fogElement, workspaceLayer.TryGetTable(featureClassName));
            return importWizardFieldmappingDialog;
        }

        /// <summary>
        /// Обновляет текст подсказок контролов. Текст совпадений для каждого класса пространственных
        /// объектов выводится в комбобокс выбора класса и кнопку назначения полей.
        /// </summary>
        private void UpdateToolTips(Control combobox, Control button, int matchCount)
        {
            // The match-count line starts with NewLine so that the first line of the tooltip can
            // be split back off.
            string currentNumbersOfMatches = System.Environment.NewLine + String.Format(Resources.IMPORT_WIZARD_FIELD_MAPPING_NUMBER_OF_MATCHING, matchCount);

            // Only the text before the first line break is kept, so repeated calls replace the
            // match-count line instead of stacking it: "Select class\nMatches: 3" becomes "Select
            // class\nMatches: 5".
            string currentTooltip = DialogTooltip.GetToolTip(combobox).Split(System.Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0];
            DialogTooltip.SetToolTip(combobox, currentTooltip + currentNumbersOfMatches);

            currentTooltip = DialogTooltip.GetToolTip(button).Split(System.Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0];
            DialogTooltip.SetToolTip(button, currentTooltip + currentNumbersOfMatches);
        }

        protected string GetElementAliasForImport(IFogElement element)
        {
            // An element without a layer name is shown by its database name.
            if (string.IsNullOrEmpty(element.LayerName))
                return element.DBName;
            return element.LayerName;
        }

        /// <summary>
        /// Подгоняет ширину выпадающего списка комбобокса под наибольшую длину текста его строк.
        /// </summary>
        public void SetDropDownWidthToFitAll(ComboBox cmb)
        {
            // Starts from the control width, so the drop-down never becomes narrower than the
            // combobox.
            int maxWidth = cmb.Width;

            for (int i = 0, count = cmb.Items.Count; i < count; i++)
            {
                string item = cmb.Items[i].ToString();
                // The scrollbar width is added only when the items exceed MaxDropDownItems; with
                // 10 items, a widest text of 200 px and a 17 px scrollbar the width becomes 217 if
                // that is wider than the combobox.
                if (!string.IsNullOrEmpty(item))
                    maxWidth = Math.Max(TextRenderer.MeasureText(item, cmb.Font).Width +
                        ((count > cmb.MaxDropDownItems ? SystemInformation.VerticalScrollBarWidth : 0)),
                        maxWidth);
            }

            cmb.DropDownWidth = maxWidth;
        }

        private void UpdateErrorCheck(Panel panel)
        {
            // Each child of the container is cast to Panel, and every button found in it is
            // re-validated without showing the dialog.
            foreach (object panelObj in panel.Controls)
            {
                Control.ControlCollection controls = ((Panel) panelObj).Controls;
                if (controls == null)
                    continue;

                foreach (object controlObject in controls)
                {
                    Button button = controlObject as Button;
                    if (button == null)
                        continue;

                    // Passing false recomputes match counts, tooltips and required-field errors
                    // silently.
                    CheckAssiciationsForButton(button, false);
                }
            }
        }

        /// <summary>
        /// Установка соответствий пространственных классов и атрибутов в окне импорта на основании
        /// данных из внешнего листа Exсel или файла FAM.
        /// </summary>
        public void UpdateMappingByExternalFile(
            Panel controlsContainer,
            ImportedWorkspaceLayer importWorkspaceLayer,
            WorkspaceMappingInfo externalMappingInfo)
        {
            //  если импорт-рабочее_пространство не инициализировано
            if (importWorkspaceLayer == null)
                throw new FogImportFromWorkspaceException(Resources.CANT_APPLY_MAPPING_WITHOUT_DATASET);

            // A missing workspace layer throws the project's import exception, while the other
            // missing arguments throw ArgumentNullException.
            if (externalMappingInfo == null)
                throw new ArgumentNullException(@"externalMappingInfo");

            if (controlsContainer == null)
                throw new ArgumentNullException(@"controlsContainer");

            //  перечисляем контролы в контейнере данных
            foreach (Control panel in GetDatasetAssociationPanels(controlsContainer))
            {
                // Only panels that pass GetDatasetAssociationPanels are visited, so the Tag cast
                // holds.
                IDataTransferDatasetAssociation associationInfo = (IDataTransferDatasetAssociation)panel.Tag;

                foreach (Control control in panel.Controls)
                {
                    //  если это комбобокс со списком классов пространственных объектов в общем рабочем пространстве
                    if (control is ComboBox)
                    {
                        ComboBox comboBox = (ComboBox)control;

                        // Items must be DatasetComboBoxItem, which holds for combobox items filled
                        // by ChangeAssociatedDataset.
                        IEnumerable<DatasetComboBoxItem> workspaceModelNamesCollection = comboBox.Items.Cast<DatasetComboBoxItem>();
                        // The real table names keep the combobox item order, so an index into this
                        // list is also a combobox index.
                        List<string> featureClassNamesList = workspaceModelNamesCollection.Select(item => importWorkspaceLayer.Workspace.GetRealMdbTableName(item.ToString())).ToList();

                        if (!string.IsNullOrEmpty(associationInfo.FogElementName))
                        {
                            //  подбираем имя модели в структуре по имени модели в файле обмена
                            string structureDatasetName = m_project.Structure[associationInfo.FogElementName].DBName;

                            // The external dataset is matched on the element's DBName, and the
                            // first match wins.
                            DatasetMappingInfo externalDataset = externalMappingInfo.DatasetMappingInfoList.FirstOrDefault(dataset => dataset.Name == structureDatasetName);

                            if (externalDataset != null)
                            {
                                //  для найденных ранее имён находим соответствующее имя в файле обмена
                                string featureClassName = featureClassNamesList.FirstOrDefault(name => name == externalDataset.ExternalName);

                                // Rows whose external name matches no combobox item keep their
                                // current field map and selection.
                                if (!string.IsNullOrEmpty(featureClassName))
                                {
                                    //  по имени фич-класса в комбобоксе устанавливаем выбранным класс из файла обмена
                                    int indexOfAppropriateFeatureClass = featureClassNamesList.IndexOf(featureClassName);

                                    //  о смене соответствия фич-классов, полей и типов полей узнаём из
                                    //  события изменения выбранного фич-класса в комбобоксе
                                    //  (переустанавливаются соответствия фич-классов и пр., так что обработчик
                                    //  по большей части может быть переиспользован)

                                    //  ничего не меняем: по большому счёту, обработчик выбора соответствия класса
                                    //  (к сожалению) предусматривает только выбор пользователем из комбобокса

                                    //  очищаем предыдущие соответствия полей
                                    associationInfo.MappedFields.Clear();

                                    //  устанавливаем соответствия полей; связка на этом шаге может ещё и не содержать
                                    //  соответствия классов, но ключевики она активно использует
                                    foreach (FieldMappingInfo fieldMapping in externalDataset.FieldMappingList)
                                    {
                                        // Each entry maps a project field to an external field,
                                        // and a repeated field name overwrites the earlier one.
                                        associationInfo.MappedFields[fieldMapping.Field] = fieldMapping.ExternalField;
                                    }

                                    //  устанавливаем соответствие класса
                                    if (indexOfAppropriateFeatureClass > -1)
                                        comboBox.SelectedIndex = indexOfAppropriateFeatureClass;
                                }
                            }
                        }
                    }
                }
            }

            //  проверяем контролы по ошибкам
            UpdateErrorCheck(controlsContainer);
        }

        /// <summary>
        /// Изменение внешних фич-классов для дополнительных квадратов в окне импорта после подключения нового
        /// рабочего пространства источника данных.
        /// </summary>
        public void ChangeAssociatedDataset(Panel controlsContainer, ImportedWorkspaceLayer importWorkspaceLayer)
        {
            // The container must already carry PanelProperties from a Create*Controls call,
            // because its layer is set before the rows are visited.
            if (importWorkspaceLayer == null)
                throw new ArgumentNullException(@"importWorkspaceLayer");

            if (controlsContainer == null)
                throw new ArgumentNullException(@"controlsContainer");

            ((PanelProperties)controlsContainer.Tag).WorkspaceLayer = importWorkspaceLayer;

            //  перечисляем контролы в контейнере данных
            foreach (Control panel in GetDatasetAssociationPanels(controlsContainer))
            {
                // Each row gets the workspace rule for its element name, and the rule's content
                // type chooses which tables its combobox offers.
                IDataTransferDatasetAssociation associationInfo = (IDataTransferDatasetAssociation)panel.Tag;
                ITableAssociations rule                         = importWorkspaceLayer.Workspace.Rules[associationInfo.FogElementName];
                DatasetComboBoxItem[] contentCollection         = GetContentCollection(importWorkspaceLayer, (ImportContentType)rule.ContentType);
                // Real table names in the same order as contentCollection, so the rule's returned
                // index addresses the combobox items directly.
                List<string> workspaceModelNamesCollection      = new List<string>(contentCollection.Select(item => importWorkspaceLayer.Workspace.GetRealMdbTableName(item.ToString())));

                // A row with no matching tables is disabled as a whole, and
                // GetAssociationsForFeatureClasses skips disabled rows.
                panel.Enabled = contentCollection.Length > 0;
                
                foreach (Control control in panel.Controls)
                {
                    //  если это комбобокс со списком классов пространственных объектов в общем рабочем пространстве
                    if (control is ComboBox)
                    {
                        ComboBox comboBox   = (ComboBox)control;
                        // Refilling the items drops the previous selection; a new index is then
                        // set only when the rule finds one, which runs the combobox handler for
                        // that row.
                        comboBox.Items.Clear();
                        comboBox.Items.AddRange(contentCollection);
                        SetDropDownWidthToFitAll(comboBox);

                        if (!string.IsNullOrEmpty(associationInfo.FogElementName))
                        {
                            int indexOfAppropriateFeatureClass  = rule.GetAppropriateTableNameIndex(workspaceModelNamesCollection);

                            if (indexOfAppropriateFeatureClass > -1)
                                comboBox.SelectedIndex          = indexOfAppropriateFeatureClass;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Метод вычисляет список имён таблиц для подключённого рабочего пространства, отфильтрованный
        /// по типу контента.
        /// </summary>
        protected virtual DatasetComboBoxItem[] GetContentCollection(ImportedWorkspaceLayer workspaceLayer, ImportContentType contentType)
        {
            // Wraps each table name of the requested content type in a DatasetComboBoxItem.
            DatasetComboBoxItem[] collection = workspaceLayer.GetDatasetNamesByType(contentType).Select(name => new DatasetComboBoxItem(name)).ToArray(); 
            return collection;
        }

        public ISpatialReference GetPanelSpatialReference(Panel panel)
        {
            // Works only on a container whose Tag was set by a Create*Controls call.
            return ((PanelProperties) panel.Tag).OriginalSpatialReference;
        }

        public void SetPanelSpatialReference(Panel panel, ISpatialReference spatialReference)
        {
            ((PanelProperties) panel.Tag).OriginalSpatialReference = spatialReference;
        }

        /// <summary>
        /// Only checked rows are examined; an error on a row's combobox marks unmapped fields, and
        /// an error on its checkbox marks an incompatible spatial reference.
        /// </summary>
        public void CheckPanelErrors(Panel panel, out bool hasUnmappedFields, out bool hasIncompatibleSpatialReferences)
        {
            hasUnmappedFields                       = false;
            hasIncompatibleSpatialReferences        = false;
            foreach (Control control in panel.Controls)
            {
                // Index 0 of a row is the checkbox, following the AddRange order in
                // CreateControls.
                CheckBox associateCheckBox          = control.Controls.Child(0) as CheckBox;
                if (associateCheckBox == null || !associateCheckBox.Checked)
                    continue;

                // Index 1 of a row is the combobox, which holds field-mapping errors.
                Control associateControl            = control.Controls.Child(1);
                if (associateControl != null)
                    hasUnmappedFields               |= !string.IsNullOrEmpty(DialogErrorProvider.GetError(associateControl));

                hasIncompatibleSpatialReferences    |= !string.IsNullOrEmpty(DialogErrorProvider.GetError(associateCheckBox));
            }
        }

        /// <summary>
        /// The layer is set to null before the items are cleared, so if the combobox handler runs
        /// during the clearing it stops at its layer check.
        /// </summary>
        public void ResetControls(Panel controlsContainer)
        {
            ((PanelProperties)controlsContainer.Tag).WorkspaceLayer = null;

            foreach (Control panel in GetDatasetAssociationPanels(controlsContainer))
            {
                IDataTransferDatasetAssociation associationInfo = (IDataTransferDatasetAssociation)panel.Tag;

                foreach (Control control in panel.Controls)
                {
                    if (control is ComboBox)
                        ((ComboBox)control).Items.Clear();
                    else if (control is Button)
                        ((Button)control).Enabled = false;
                }

                // The association goes back to unmapped and disabled, but Checked is kept.
                associationInfo.ExternalFeatureClassName    = null;
                associationInfo.ButtonEnabled               = false;
                associationInfo.MappedFields.Clear();
            }

            // Clearing all errors also resets what CheckPanelErrors and
            // GetAssociationsForFeatureClasses will see.
            DialogErrorProvider.Clear();
        }

        #region Данные об импорте

        /// <summary>
        /// Метод проходит по мэппингам классов пространственных объектов и извлекает
        /// оттуда соответствия внешних классов пространственных объектов полям в активе
        /// проекта.
        /// </summary>
        /// <param name="parentPanelControl">Родительская панель в импорто-диалоге.</param>
        /// <param name="importWorkspaceLayer">Импортируемое рабочее пространство.</param>
        /// <param name="maxRange">Максимальное количество редакций на импорт на записи в журнал заполнения прогресс-бара.</param>
        /// <returns>Перекрестные соответствия внешнего класса редакциям сети в текущем активе.</returns>
        public Dictionary<string, ICalveNiaTableImportInfo> GetAssociationsForFeatureClasses(Panel parentPanelControl, ImportedWorkspaceLayer importWorkspaceLayer, ref int maxRange)
        {
            // Restricts the scan to the container's association rows before the generic overload
            // runs.
            return GetAssociationsForFeatureClasses(GetDatasetAssociationPanels(parentPanelControl), importWorkspaceLayer, ref maxRange);
        }

        /// <summary>
        /// Метод проходит по мэппингам классов пространственных объектов и извлекает
        /// оттуда соответствия внешних классов пространственных объектов полям в активе
        /// проекта.
        /// </summary>
        /// <param name="importWorkspaceLayer">Импортируемое рабочее пространство.</param>
        /// <param name="maxRange">Максимальное количество редакций на импорт на записи в журнал заполнения прогресс-бара.</param>
        /// <returns>Перекрестные соответствия внешнего класса редакциям сети в текущем активе.</returns>
        public Dictionary<string, ICalveNiaTableImportInfo> GetAssociationsForFeatureClasses(IEnumerable<Control> controls, ImportedWorkspaceLayer importWorkspaceLayer, ref int maxRange)
        {
            // Keyed by element name; an empty result is returned when there is no workspace layer
            // or no controls.
            Dictionary<string, ICalveNiaTableImportInfo> importTables = new Dictionary<string, ICalveNiaTableImportInfo>();

            if (importWorkspaceLayer == null || controls == null)
                return importTables;

            foreach (Control control in controls)
            {
                //  не импортим с выключенным чекбоксом или ошибки
                Control currentComboBoxControl  = control.Controls.Child(1);

                // Rows are skipped when they are disabled, have no combobox at index 1, or have
                // any error on that combobox.
                if (!control.Enabled || currentComboBoxControl == null || !string.IsNullOrEmpty(DialogErrorProvider.GetError(currentComboBoxControl)))
                    continue;

                IDataTransferDatasetAssociation associationInfo   = (IDataTransferDatasetAssociation)control.Tag;
                // Only checked rows whose external table exists in the layer's
                // ExternalFeatureClasses are kept.
                if (!associationInfo.Checked || string.IsNullOrEmpty(associationInfo.FogElementName) ||
                    string.IsNullOrEmpty(associationInfo.ExternalFeatureClassName) ||
                    !importWorkspaceLayer.ExternalFeatureClasses.ContainsKey(associationInfo.ExternalFeatureClassName))
                    continue;
                
                ImportedDataset featureClass                    = importWorkspaceLayer.ExternalFeatureClasses[associationInfo.ExternalFeatureClassName];
                if (featureClass == null || featureClass.Data == null)
                    continue;

                // The caller's maxRange is increased by the row count of every included table; two
                // tables of 100 and 50 rows add 150.
                maxRange                                        += GdbUtils.GetRowCount(featureClass.Data);
                // Dictionary.Add throws if two rows carry the same element name.
                importTables.Add(associationInfo.FogElementName, CreateImportInfo(associationInfo, featureClass));
            }

            return importTables;
        }

        /// <summary>
        /// Метод выдаёт пользовательские поля контейнера данных.
        /// </summary>
        public IEnumerable<Control> GetDatasetAssociationPanels(Panel parentContainer)
        {
            // Enumerated lazily, and yields only children that have their own controls and an
            // association Tag, which the row panels from CreateControls do.
            foreach( Control panel in parentContainer.Controls )
                if (panel != null && panel.HasChildren && panel.Tag is IDataTransferDatasetAssociation)
                    yield return panel;
        }

        /// <summary>
        /// Метод организует заполнение структуры ImportInfo
        /// </summary>
        protected virtual ImportInfo CreateImportInfo(IDataTransferDatasetAssociation associationInfo, ImportedDataset externalData)
        {
            // The import info combines the project element, the external data, the field map and
            // the default values, with null passed for the other two arguments.
            ImportInfo importTableInfo = new ImportInfo(m_project.Structure[associationInfo.FogElementName], externalData.Data, associationInfo.MappedFields, null, null, associationInfo.DefaultValues);
            return importTableInfo;
        }

        #endregion

        protected class DatasetComboBoxItem
        {
            /// <summary>
            /// Holds the table name that EstablishDatasetMapping copies into the association.
            /// </summary>
            public string TableName { get; private set; }

            public DatasetComboBoxItem(string tableName)
            {
                TableName = tableName;
            }

            /// <summary>
            /// Returning the table name makes the combobox display it and lets callers recover it
            /// through ToString().
            /// </summary>
            public override string ToString()
            {
                return TableName;
            }
        }
    }
}
