/*
 * Drives a tabbed options dialog that copies a longitudinal-profile settings tree into controls,
 * lets the user edit them, and writes the result back. Assigning Settings caches sub-objects of
 * the work area (axes, background, legend, content presentation, layout) in fields and then loads
 * every tab. The per-tab Load, Save and Has-changes methods all read those same fields, so
 * Settings must be assigned before any of them run. Apply first compares the controls with the
 * settings to build change flags, then copies the controls into the settings, writes them through
 * SettingManager's provider, saves it and raises OnChangeOptions with the flags. Two nested
 * mediator classes run the table-rows and curves tabs by reaching into the dialog's controls.
 * Several of their handlers, and the terrain radio buttons, change the settings objects at once
 * rather than on Apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Properties;
using FOG.GraphControls.Settings;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls
{
    internal partial class ProfileOptionsDialog : StandardGraphDialog
    {
        /// <summary>
        /// Runs the table tab (row list, move/select buttons, precision and text-length fields,
        /// cell settings); created in the constructor and disposed in the designer's Dispose.
        /// </summary>
        private TableRowsTabMediator m_tableRowsTabMediator = null;
        /// <summary>
        /// Runs the curves tab (curve list, select buttons, curve legend area); created and
        /// disposed alongside the table mediator.
        /// </summary>
        private CurvesTabMediator m_curvesTabMediator = null;

        //рабочая область
        private IProfileWorkAreaSetting m_workAreaSettings;

        //горизонтальная ось
        private IAxisAreaSetting m_axisXSetting;

        //вертикальная ось
        private IAxisAreaSetting m_axisYSetting;

        //настройки макета
        private IProfileLayoutWorkAreaSettings m_layoutSettings;

        //фоновая область
        private IBackgroundAreaSetting m_settingBackgroundArea;

        //область легенды
        private IProfileLegendAreaSetting m_settingLegendLine;

        //настройки профиля
        private IFogContentPresentationSettings m_settingConstruct;

        /// <summary>
        /// Root settings object given through the Settings property; GetSettings, SetSettings and
        /// the default-reset button do nothing useful until it is set.
        /// </summary>
        private ILongitudalProfileDialogSetting m_settings;

        /// <summary>
        /// Signature of OnChangeOptions; the argument carries one flag per option group, computed
        /// by SavePageContentsToSettings before anything is written.
        /// </summary>
        public delegate void OnChangeObjects(FOG.GraphControls.Settings.OnProfileSettingsChangedArgs args);

        /// <summary>
        /// Builds the controls, then wires bindings and mediators that depend on those controls
        /// existing, so InitializeComponent has to come first.
        /// </summary>
        public ProfileOptionsDialog()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {                
            }
            DialogHelpCode = FogHelpCodes.LongitudalProfileEditorOptions;
            // The layout scale field gets its numeric type here rather than in the designer block;
            // SaveLayoutPage and HasLayoutZoomingChanges convert its value to an integer anyway.
            this.txtLayoutXScale.DataType = FOG.Common.FogNumericControl.NumericType.Integer;
            // Bindings tie each editor's Enabled to its checkbox or radio once, for the life of
            // the dialog; later loads only change the Checked values.
            this.AddControlBindings();
            // Moving rows needs exactly one selected row, which the table mediator's selection
            // handler decides later; until then both move buttons stay off.
            this.btnTableSettingMoveUp.Enabled = false;
            this.btnTableSettingMoveDown.Enabled = false;

            // Both mediator constructors add data bindings to the dialog's controls through
            // Parent, so they must be created after InitializeComponent.
            m_tableRowsTabMediator = new TableRowsTabMediator(this);
            m_curvesTabMediator = new CurvesTabMediator(this);
        }

    /// <summary>
    /// Setting this loads every tab from the new object; reading it returns that same object, which
    /// edits on the table and curves tabs may already have changed before Apply.
    /// </summary>
    public ILongitudalProfileDialogSetting Settings
      {
        get
        {
          return m_settings;
        }
        set
        {
          try
          {
            m_settings = value;

            // All later fields hang off the work area, so a null ControlSettings or WorkArea
            // throws here and the catch below shows the message, leaving the older fields in place
            // and no tab loaded.
            m_workAreaSettings = m_settings.ControlSettings.WorkArea;

            m_axisXSetting = m_workAreaSettings.AxisX;
            m_axisYSetting = m_workAreaSettings.AxisY;
            m_settingBackgroundArea = m_workAreaSettings.BackgroundArea;
            m_settingLegendLine = m_workAreaSettings.LegendArea;
            m_settingConstruct = m_workAreaSettings.ContentPresentationSettings;
            // A plain cast: a work area that is not also layout settings throws
            // InvalidCastException, which the catch turns into an error message.
            m_layoutSettings = (IProfileLayoutWorkAreaSettings)m_workAreaSettings;

            // The mediators need their settings objects before LoadPageContentsFromSettings calls
            // their LoadData, so these assignments must stay above the load.
            m_tableRowsTabMediator.TableRowsSettings = m_settingConstruct.TableLegend;
            m_tableRowsTabMediator.TableAreaSettings = m_workAreaSettings.TableArea;
            m_curvesTabMediator.CurveAreaSettings = m_workAreaSettings.CurveLegendArea;
            m_curvesTabMediator.CurvesSettings = m_settingConstruct.CurveLegend;
            // Fills every tab from the fields just assigned; handlers fired while checkboxes and
            // radios change during this load run against the new settings.
            LoadPageContentsFromSettings();
          }
          catch (Exception exception)
          {
            // Errors from a bad settings tree are shown to the user rather than thrown to the
            // caller, so a caller cannot tell from the setter whether loading worked.
            CommonUtils.ShowErrorMessage(this, exception.Message);
          }
        }
      }

        /// <summary>
        /// After the base class takes the help factory, it is pushed down to every setting button
        /// in the control tree, so each editor can open help too.
        /// </summary>
        public override void SetHelpFactory(FOG.Interfaces.IHelpFactory helpFactory)
        {
            base.SetHelpFactory(helpFactory);
            ApplyHelpFactoryToChildren(this);
        }

        /// <summary>
        /// Walks the control tree depth-first; every BaseSettingButton at any depth gets
        /// m_helpFactory, and controls without children end the recursion.
        /// </summary>
        protected void ApplyHelpFactoryToChildren(System.Windows.Forms.Control control)
        {
            if (control is BaseSettingButton)
            {
                (control as BaseSettingButton).HelpFactory = m_helpFactory;
            }
            if (control.HasChildren)
            {
                foreach (Control childControl in control.Controls)
                {
                    ApplyHelpFactoryToChildren(childControl);
                }
            }
        }

        /// <summary>
        /// Must be set before Apply, GetSettings or SetSettings run, because all three dereference
        /// it to reach the longitudinal profile provider.
        /// </summary>
        public IFogSettingsManager SettingManager { get; set; }

        /// <summary>
        /// Refreshes m_settings from the provider; it does not reload the tabs, so a caller has to
        /// reassign Settings or reload to see the new values.
        /// </summary>
        public void GetSettings()
        {
            if (m_settings!= null)
                ((IBaseSetting)m_settings).ReadSettingsFromProvider(SettingManager.LongitudinalProfileSettingsProvider);
        }

        /// <summary>
        /// Writes m_settings into the provider; ApplyButtonClick calls this after copying the
        /// controls into the settings, and then asks the provider to save.
        /// </summary>
        public void SetSettings()
        {
            if (m_settings != null)
                ((IBaseSetting)m_settings).WriteSettingsToProvider(SettingManager.LongitudinalProfileSettingsProvider);
        }

        #region OnButtonLoad
        /// <summary>
        /// Reuses the Apply path so OK and Apply save the same way; Apply catches its own
        /// exceptions, so the dialog still closes with OK after an error message.
        /// </summary>
        private void OkButtonClick(object sender, EventArgs e)
        {
            // PerformClick raises btnApply's Click, which runs ApplyButtonClick.
            this.btnApply.PerformClick();
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Closes without copying anything back, but changes already written straight into the
        /// settings objects by the terrain radios and the table and curve lists stay in memory.
        /// </summary>
        private void CancelButtonClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Apply pipeline: build change flags, copy controls into the settings, write and save
        /// through the provider, then notify listeners. An exception at any step skips the rest, so
        /// listeners hear only of fully saved changes.
        /// </summary>
        private void ApplyButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Must run before SetSettings, because it both produces the flags and makes the
                // settings match the controls.
                var eventArgs = SavePageContentsToSettings();
                SetSettings();
                // SetSettings only hands values to the provider; this call makes them persistent.
                SettingManager.LongitudinalProfileSettingsProvider.SaveSettings();
                // Raised last so that subscribers reading the provider or settings see the saved
                // values.
                FireOnChangeOptionsEvent(eventArgs);
            }
            catch(Exception exception)
            {
                // Prefixes the generic settings-editor failure text so the user sees which action
                // failed.
                CommonUtils.ShowErrorMessage(this, FOG.Common.Properties.Resources.SETTING_EDITOR_FAIL + Environment.NewLine + exception.Message);
            }
        }

        private void HelpButtonClick(object sender, EventArgs e)
        {
            ShowHelp();
        }
        #endregion
        #region OnButtonLoad
        /// <summary>
        /// Subscribers get an OnProfileSettingsChangedArgs whose flags say which option groups
        /// differ from what was stored before this Apply.
        /// </summary>
        public event ProfileOptionsDialog.OnChangeObjects OnChangeOptions;

        /// <summary>
        /// Copying nothing to a local first means a subscriber removed on another thread between
        /// the check and the call could fault; the dialog raises this only from Apply on the UI
        /// thread.
        /// </summary>
        private void FireOnChangeOptionsEvent(FOG.GraphControls.Settings.OnProfileSettingsChangedArgs args)
        {
            if (OnChangeOptions != null)
            {
                OnChangeOptions(args);
            }
        }
        #endregion
        #region LoadingFromSettings
            #region OnLoadPageContentsFromSettings
                /// <summary>
                /// Mediator handlers are attached before their LoadData so that selecting the first
                /// row in LoadData fires them and fills the detail controls. The zoom page loads
                /// before the others because its checkbox handlers enforce the full-extent rule
                /// while values arrive.
                /// </summary>
                private void LoadPageContentsFromSettings()
            {
                // Initialize is called on every load, including after a reset to defaults, and
                // subscribes the list and button handlers.
                m_tableRowsTabMediator.Initialize();
                m_curvesTabMediator.Initialize();
                LoadZoomPage();
                LoadAxisGridPage();
                LoadProfilePage();
                LoadDrawPage();
                LoadLegendPage();
                // LoadData needs TableRowsSettings, TableAreaSettings and the curve settings
                // already assigned by the Settings setter.
                m_tableRowsTabMediator.LoadData();
                m_curvesTabMediator.LoadData();
                LoadLayoutPage();
            }
                #endregion
            #region OnSavePageContentsToSettings
            /// <summary>
            /// Builds the change flags and then saves every tab. The result is handed to
            /// OnChangeOptions by ApplyButtonClick.
            /// </summary>
            private FOG.GraphControls.Settings.OnProfileSettingsChangedArgs SavePageContentsToSettings()
            {
                FOG.GraphControls.Settings.OnProfileSettingsChangedArgs args = new FOG.GraphControls.Settings.OnProfileSettingsChangedArgs();
                // Every Has-changes check compares the settings with the controls, so the flags
                // have to be taken here, before the Save calls below make the two sides equal and
                // every check false.
                args.IsZoomOptionsChanged = HasZoomPageChanges();
                // The four drawing checks have no side effects, so stopping at the first true one
                // with || changes nothing but the work done.
                args.IsDrawingOptionsChanged = HasAxisGridPageChanges() || HasProfilePageChanges() || HasDrawPageChanged() || HasLegendPageChanges();
                args.IsTableOptionsChanged = m_tableRowsTabMediator.HasChanges();
                args.IsCurveOptionsChanged = m_curvesTabMediator.HasChanges();
                args.IsLayoutSynchronizationOptionsChanged = HasLayoutSynhronizationChanges();
                args.IsLayoutZoomOptionsChanged = HasLayoutZoomingChanges();

                // Copies each tab into its settings object; the mediators' SaveData only covers
                // their area settings, because list visibility, order, precision and length were
                // written while editing.
                SaveZoomPage();
                SaveAxisGridPage();
                SaveProfilePage();
                SaveDrawPage();
                SaveLegendPage();
                m_tableRowsTabMediator.SaveData();
                m_curvesTabMediator.SaveData();
                SaveLayoutPage();

                return args;
            }
            #endregion
            #region OnAddControlBindings
        /// <summary>
        /// Each binding makes the first control's Enabled follow the named Checked property, so
        /// editors grey out whenever their show option is off, without event handlers.
        /// </summary>
        private void AddControlBindings()
        {
            // Zoom page bindings
            numRelationFactor.DataBindings.Add("Enabled", checkBoxRelationFactor, "Checked");
            // The two radios split the zoom mode: only the panel of the checked mode is enabled,
            // which keeps manual extents and dynamic options from being edited together.
            pnlManualExtent.DataBindings.Add("Enabled", rbManualExtent, "Checked");
            pnlDynamicScaling.DataBindings.Add("Enabled", rbDynamicScaling, "Checked");

            // Axes/Grid page bindings
            lineSettingGridlinesMajorByY.DataBindings.Add("Enabled", checkBoxMajorGridlinesByY, "Checked");
            lineSettingGridlinesMinorByY.DataBindings.Add("Enabled", checkBoxMinorGridlinesByY, "Checked");
            lineSettingGridlinesMajorByX.DataBindings.Add("Enabled", checkBoxMajorGridlinesByX, "Checked");
            lineSettingGridlinesMinorByX.DataBindings.Add("Enabled", checkBoxMinorGridlinesByX, "Checked");
            // Disabling a panel disables all its children, so unchecking an axis greys out its
            // marks, values, units and font together.
            panelCheckBoxShowHorizontalAxis.DataBindings.Add("Enabled", checkBoxShowHorizontalAxis, "Checked");
            panelCheckBoxShowVerticalAxis.DataBindings.Add("Enabled", checkBoxShowVerticalAxis, "Checked");

            panelCheckBoxGridlinesByY.DataBindings.Add("Enabled", checkBoxGridlinesByY, "Checked");
            panelCheckBoxGridlinesByX.DataBindings.Add("Enabled", checkBoxGridlinesByX, "Checked");

            //Profile Page
            pnlTerrain.DataBindings.Add("Enabled", checkBoxShowTerrain, "Checked");
            // Background and no-value area editors follow their own show checkboxes, while the
            // whole terrain panel follows the terrain checkbox.
            SettingMainAreaBackGround.DataBindings.Add("Enabled", checkBoxShowBackground, "Checked");
            SettingMainAreaNoValue.DataBindings.Add("Enabled", checkBoxShowNoValueArea, "Checked");
            // Each terrain style editor is enabled only while its radio is the selected style, so
            // just one of area, gradient or line is editable at a time.
            ButtonAreaTerrain.DataBindings.Add("Enabled", rbtnTerrainAreaVisible, "Checked");
            ButtonGradientTerrain.DataBindings.Add("Enabled", rbtnTerrainGradientAreaVisible, "Checked");
            lineSettingMainAreaTerrainLine.DataBindings.Add("Enabled", rbtnTerrainLineAreaVisible, "Checked");

            //ProfilePage
            lineSettingPipeObject.DataBindings.Add("Enabled", checkBoxShowPipe, "Checked");
            // The normal, selected and changed pipe styles share one checkbox, as do the three
            // manhole styles below.
            lineSettingSelectedPipeObject.DataBindings.Add("Enabled", checkBoxShowPipe, "Checked");
            lineSettingChangedPipeObject.DataBindings.Add("Enabled", checkBoxShowPipe, "Checked");
            lineSettingManholeObject.DataBindings.Add("Enabled", checkBoxShowManhole, "Checked");
            lineSettingSelectedManholeObject.DataBindings.Add("Enabled", checkBoxShowManhole, "Checked");
            lineSettingChangedManholeObject.DataBindings.Add("Enabled", checkBoxShowManhole, "Checked");
            areaSettingCrossingPipeObject.DataBindings.Add("Enabled", checkBoxShowCrossingPipe, "Checked");
            lineSettingPumpObject.DataBindings.Add("Enabled", checkBoxShowPump, "Checked");
            lineSettingWeirObject.DataBindings.Add("Enabled", checkBoxShowWeir, "Checked");
            lineSettingRegulationObject.DataBindings.Add("Enabled", checkBoxShowRegulation, "Checked");

            //Legend/Line page
            lineSettingLegendPipe.DataBindings.Add("Enabled", checkBoxShowPipeLegend, "Checked");
            lineSettingLegendSelectPipe.DataBindings.Add("Enabled", checkBoxShowPipeLegend, "Checked");
            symbolSettingManholeLegend.DataBindings.Add("Enabled", checkBoxShowManholeLegend, "Checked");
            symbolSettingSMLegend.DataBindings.Add("Enabled", checkBoxShowManholeLegend, "Checked");
            symbolSettingCrossingPipeLegend.DataBindings.Add("Enabled", checkBoxShowCrossingPipeLegend, "Checked");
            symbolSettingPumpLegend.DataBindings.Add("Enabled", checkBoxShowPumpLegend, "Checked");
            symbolSettingWeirLegend.DataBindings.Add("Enabled", checkBoxShowWeirLegend, "Checked");
            symbolSettingRegulationLegend.DataBindings.Add("Enabled", checkBoxShowRegulationLegend, "Checked");
            textSettingLegend.DataBindings.Add("Enabled", checkBoxShowTextLegend, "Checked");

            //Layout page
            pnLayoutXScale.DataBindings.Add("Enabled", chkLayoutXScaling, "Checked");
        }
        #endregion
        #endregion
        #region Page Zoom
        /// <summary>
        /// Each checkbox assignment can fire its CheckedChanged handler and re-run
        /// UpdateZoomComponentsVisibility while the page is only partly loaded, so the order of
        /// these lines affects the result.
        /// </summary>
        private void LoadZoomPage()
        {
            if (m_workAreaSettings != null)
            {
                // Trace with all three options stored true: Y then X go on, the rule unchecks and
                // disables the relation box, and setting it true two lines down fires the rule
                // again, so the page shows X and Y with the relation factor off.
                checkBoxFullExtentByY.Checked = m_workAreaSettings.IsZoomFullExtentByY.Value;
                checkBoxFullExtentByX.Checked = m_workAreaSettings.IsZoomFullExtentByX.Value;
                checkBoxRestrictFullExtent.Checked = m_workAreaSettings.IsZoomNoValueInFullExtent.Value;
                checkBoxRelationFactor.Checked = m_workAreaSettings.IsZoomOverHeightFactor.Value;
                numRelationFactor.Value = (int)m_workAreaSettings.ValueZoomOverHeightFactor.Value;

                // An absent manual-extent flag counts as dynamic scaling; both radios are set
                // explicitly so the panel bindings match either way.
                var isManual = m_workAreaSettings.IsManualExtentSetting != null ? m_workAreaSettings.IsManualExtentSetting.Value : false;
                rbManualExtent.Checked = isManual;
                rbDynamicScaling.Checked = !isManual;

                // Missing extent settings fall back to 250, 0, 100 and 0, the same numbers the
                // designer puts in these fields and that SaveZoomPage uses for empty fields.
                txtMaxX.Value = m_workAreaSettings.ManualExtentMaxX != null ? m_workAreaSettings.ManualExtentMaxX.Value : 250f;
                txtMinX.Value = m_workAreaSettings.ManualExtentMinX != null ? m_workAreaSettings.ManualExtentMinX.Value : 0f;
                txtMaxY.Value = m_workAreaSettings.ManualExtentMaxY != null ? m_workAreaSettings.ManualExtentMaxY.Value : 100f;
                txtMinY.Value = m_workAreaSettings.ManualExtentMinY != null ? m_workAreaSettings.ManualExtentMinY.Value : 0f;
            }
            // Runs even when there is no work area, so the enabled states of the three zoom
            // checkboxes always match their checked states after a load.
            UpdateZoomComponentsVisibility();
        }

        /// <summary>
        /// Writes the zoom controls back; the manual extent values are stored whether or not manual
        /// mode is chosen.
        /// </summary>
        private void SaveZoomPage()
        {
            if (m_workAreaSettings != null)
            {
                m_workAreaSettings.IsZoomFullExtentByY.Value = checkBoxFullExtentByY.Checked;
                m_workAreaSettings.IsZoomFullExtentByX.Value = checkBoxFullExtentByX.Checked;
                m_workAreaSettings.IsZoomNoValueInFullExtent.Value = checkBoxRestrictFullExtent.Checked;
                m_workAreaSettings.IsZoomOverHeightFactor.Value = checkBoxRelationFactor.Checked;
                // The relation factor control is an integer field, so its IntValue is stored as
                // the factor.
                m_workAreaSettings.ValueZoomOverHeightFactor.Value = numRelationFactor.IntValue;

                m_workAreaSettings.IsManualExtentSetting.Value = rbManualExtent.Checked;
                // An empty numeric field stores the default extent, e.g. a cleared max X is saved
                // as 250.
                m_workAreaSettings.ManualExtentMaxX.Value = txtMaxX.Value != null ? (float)txtMaxX.Value : 250f;
                m_workAreaSettings.ManualExtentMinX.Value = txtMinX.Value != null ? (float)txtMinX.Value : 0f;
                m_workAreaSettings.ManualExtentMaxY.Value = txtMaxY.Value != null ? (float)txtMaxY.Value : 100f;
                m_workAreaSettings.ManualExtentMinY.Value = txtMinY.Value != null ? (float)txtMinY.Value : 0f;
            }
        }

        /// <summary>
        /// Uses the same fallbacks as SaveZoomPage, so a cleared field compares as its default,
        /// e.g. an empty min Y equals a stored 0 and counts as no change.
        /// </summary>
        private bool HasZoomPageChanges()
        {
            bool result = false;
            if (m_workAreaSettings != null)
            {
                result |= m_workAreaSettings.IsZoomFullExtentByY.Value != checkBoxFullExtentByY.Checked;
                result |= m_workAreaSettings.IsZoomFullExtentByX.Value != checkBoxFullExtentByX.Checked;
                result |= m_workAreaSettings.IsZoomNoValueInFullExtent.Value != checkBoxRestrictFullExtent.Checked;
                result |= m_workAreaSettings.IsZoomOverHeightFactor.Value != checkBoxRelationFactor.Checked;
                result |= m_workAreaSettings.ValueZoomOverHeightFactor.Value != numRelationFactor.IntValue;

                result |= m_workAreaSettings.IsManualExtentSetting.Value != rbManualExtent.Checked;
                // The stored extent values are compared with exact float equality against what
                // Save would write.
                result |= m_workAreaSettings.ManualExtentMaxX.Value != (txtMaxX.Value != null ? (float)txtMaxX.Value : 250f);
                result |= m_workAreaSettings.ManualExtentMinX.Value != (txtMinX.Value != null ? (float)txtMinX.Value : 0f);
                result |= m_workAreaSettings.ManualExtentMaxY.Value != (txtMaxY.Value != null ? (float)txtMaxY.Value : 100f);
                result |= m_workAreaSettings.ManualExtentMinY.Value != (txtMinY.Value != null ? (float)txtMinY.Value : 0f);
            }
            return result;
        }              

        #region OutOfDate
        /// <summary>
        /// All three zoom checkboxes share one rule, so each handler just re-runs it.
        /// </summary>
        private void checkBoxFullExtentByY_CheckedChanged(object sender, EventArgs e)
        {
            UpdateZoomComponentsVisibility();
        }

        private void checkBoxFullExtentByX_CheckedChanged(object sender, EventArgs e)
        {
            UpdateZoomComponentsVisibility();
        }

        private void checkBoxRelationFactor_CheckedChanged(object sender, EventArgs e)
        {
            UpdateZoomComponentsVisibility();
        }

        /// <summary>
        /// At most two of full extent by X, full extent by Y and the relation factor may be on.
        /// Whenever two are checked, the third is unchecked and disabled; with fewer than two, all
        /// three are enabled again. E.g. X and relation on: Y goes off and grey; uncheck X and Y is
        /// usable again.
        /// </summary>
        private void UpdateZoomComponentsVisibility()
        {
            if (checkBoxFullExtentByX.Checked && checkBoxFullExtentByY.Checked)
            {
                // The chained assignment sets Enabled first and then Checked; unchecking fires
                // that box's handler, which re-enters this method and finds the same branch, so
                // the recursion stops there.
                checkBoxRelationFactor.Checked = checkBoxRelationFactor.Enabled = false;
            }
            else if (checkBoxFullExtentByX.Checked && checkBoxRelationFactor.Checked)
            {
                // Same rule with full extent by Y as the third option, reached when X and the
                // relation factor are both on.
                checkBoxFullExtentByY.Checked = checkBoxFullExtentByY.Enabled = false;
            }
            else if (checkBoxFullExtentByY.Checked && checkBoxRelationFactor.Checked)
            {
                checkBoxFullExtentByX.Checked = checkBoxFullExtentByX.Enabled = false;
            }
            else checkBoxRelationFactor.Enabled = checkBoxFullExtentByY.Enabled = checkBoxFullExtentByX.Enabled = true;
        }

        #endregion
        #endregion

        #region Page Axes and Grid
        /// <summary>
        /// Loads axis and grid settings without null checks, so it relies on the Settings setter
        /// having filled m_axisXSetting, m_axisYSetting and m_settingBackgroundArea.
        /// </summary>
        private void LoadAxisGridPage()
        {
            //горизонтальная ось
            checkBoxShowHorizontalAxis.Checked = m_axisXSetting.IsVisible.Value;
            checkBoxMajorMarksByX.Checked = m_axisXSetting.AxisRuler.IsDrawMajorMarks.Value;
            checkBoxMinorMarksByX.Checked = m_axisXSetting.AxisRuler.IsDrawMinorMarks.Value;
            checkBoxValuesByX.Checked = m_axisXSetting.AxisRuler.IsDrawValues.Value;
            checkBoxUnitsByX.Checked = m_axisXSetting.AxisRuler.IsDrawUnits.Value;
            fontSettingsHorizontalAxis.Font4Edit = m_axisXSetting.AxisRuler.Text.Font.Font;

            //вертикальная ось
            checkBoxShowVerticalAxis.Checked = m_axisYSetting.IsVisible.Value;
            checkBoxMajorMarksByY.Checked = m_axisYSetting.AxisRuler.IsDrawMajorMarks.Value;
            checkBoxMinorMarksByY.Checked = m_axisYSetting.AxisRuler.IsDrawMinorMarks.Value;
            checkBoxValuesByY.Checked = m_axisYSetting.AxisRuler.IsDrawValues.Value;
            checkBoxUnitsByY.Checked = m_axisYSetting.AxisRuler.IsDrawUnits.Value;
            fontSettingsVerticalAxis.Font4Edit = m_axisYSetting.AxisRuler.Text.Font.Font;

            //сетка
            checkBoxGridlinesByX.Checked = m_settingBackgroundArea.IsVisibleLineX.Value;
            checkBoxGridlinesByY.Checked = m_settingBackgroundArea.IsVisibleLineY.Value;

            // Minor gridline checkboxes map to the MarkLine settings and major ones to the
            // SignedMarkLine settings; the save and compare methods keep the same pairing.
            checkBoxMinorGridlinesByX.Checked = m_settingBackgroundArea.IsDrawMarkLineX.Value;
            checkBoxMinorGridlinesByY.Checked = m_settingBackgroundArea.IsDrawMarkLineY.Value;
            checkBoxMajorGridlinesByX.Checked = m_settingBackgroundArea.IsDrawSignedMarkLineX.Value;
            checkBoxMajorGridlinesByY.Checked = m_settingBackgroundArea.IsDrawSignedMarkLineY.Value;

            // The line buttons are handed the stored line setting objects; SaveAxisGridPage reads
            // back whatever each button's Settings holds then.
            lineSettingGridlinesMinorByX.Settings = m_settingBackgroundArea.MarkLineX;
            lineSettingGridlinesMinorByY.Settings = m_settingBackgroundArea.MarkLineY;

            lineSettingGridlinesMajorByX.Settings = m_settingBackgroundArea.SignedMarkLineX;
            lineSettingGridlinesMajorByY.Settings = m_settingBackgroundArea.SignedMarkLineY;
        }


        /// <summary>
        /// Mirrors LoadAxisGridPage field for field, including the minor-to-MarkLine and
        /// major-to-SignedMarkLine mapping.
        /// </summary>
        private void SaveAxisGridPage()
        {
            // Show Horizontal Axis
            m_axisXSetting.IsVisible.Value = checkBoxShowHorizontalAxis.Checked;
            m_axisXSetting.AxisRuler.IsDrawMajorMarks.Value = checkBoxMajorMarksByX.Checked;
            m_axisXSetting.AxisRuler.IsDrawMinorMarks.Value = checkBoxMinorMarksByX.Checked;
            m_axisXSetting.AxisRuler.IsDrawValues.Value = checkBoxValuesByX.Checked;
            m_axisXSetting.AxisRuler.IsDrawUnits.Value = checkBoxUnitsByX.Checked;
            m_axisXSetting.AxisRuler.Text.Font.Font = fontSettingsHorizontalAxis.Font4Edit;

            // Show Vertical Axis
            m_axisYSetting.IsVisible.Value = checkBoxShowVerticalAxis.Checked;
            m_axisYSetting.AxisRuler.IsDrawMajorMarks.Value = checkBoxMajorMarksByY.Checked;
            m_axisYSetting.AxisRuler.IsDrawMinorMarks.Value = checkBoxMinorMarksByY.Checked;
            m_axisYSetting.AxisRuler.IsDrawValues.Value = checkBoxValuesByY.Checked;
            m_axisYSetting.AxisRuler.IsDrawUnits.Value = checkBoxUnitsByY.Checked;
            m_axisYSetting.AxisRuler.Text.Font.Font = fontSettingsVerticalAxis.Font4Edit;

            // Gridlines
            m_settingBackgroundArea.IsVisibleLineX.Value = checkBoxGridlinesByX.Checked;
            m_settingBackgroundArea.IsVisibleLineY.Value = checkBoxGridlinesByY.Checked;

            m_settingBackgroundArea.IsDrawMarkLineX.Value = checkBoxMinorGridlinesByX.Checked;
            m_settingBackgroundArea.IsDrawMarkLineY.Value = checkBoxMinorGridlinesByY.Checked;
            m_settingBackgroundArea.IsDrawSignedMarkLineX.Value = checkBoxMajorGridlinesByX.Checked;
            m_settingBackgroundArea.IsDrawSignedMarkLineY.Value = checkBoxMajorGridlinesByY.Checked;

            // Line styles are stored by assigning the buttons' Settings objects back to the
            // background area.
            m_settingBackgroundArea.MarkLineX = lineSettingGridlinesMinorByX.Settings;
            m_settingBackgroundArea.MarkLineY = lineSettingGridlinesMinorByY.Settings;

            m_settingBackgroundArea.SignedMarkLineX = lineSettingGridlinesMajorByX.Settings;
            m_settingBackgroundArea.SignedMarkLineY = lineSettingGridlinesMajorByY.Settings;
        }

        /// <summary>
        /// Sets the flag when any axis or grid value differs; SavePageContentsToSettings folds it
        /// into the drawing-options flag.
        /// </summary>
        private bool HasAxisGridPageChanges()
        {
            bool result = false;
            // Show Horizontal Axis
            result |= m_axisXSetting.IsVisible.Value != checkBoxShowHorizontalAxis.Checked;
            result |= m_axisXSetting.AxisRuler.IsDrawMajorMarks.Value != checkBoxMajorMarksByX.Checked;
            result |= m_axisXSetting.AxisRuler.IsDrawMinorMarks.Value != checkBoxMinorMarksByX.Checked;
            result |= m_axisXSetting.AxisRuler.IsDrawValues.Value != checkBoxValuesByX.Checked;
            result |= m_axisXSetting.AxisRuler.IsDrawUnits.Value != checkBoxUnitsByX.Checked;
            // Fonts are compared through CommonUtils.Equals rather than by reference.
            result |= !CommonUtils.Equals(m_axisXSetting.AxisRuler.Text.Font.Font, fontSettingsHorizontalAxis.Font4Edit);

            // Show Vertical Axis
            result |= m_axisYSetting.IsVisible.Value != checkBoxShowVerticalAxis.Checked;
            result |= m_axisYSetting.AxisRuler.IsDrawMajorMarks.Value != checkBoxMajorMarksByY.Checked;
            result |= m_axisYSetting.AxisRuler.IsDrawMinorMarks.Value != checkBoxMinorMarksByY.Checked;
            result |= m_axisYSetting.AxisRuler.IsDrawValues.Value != checkBoxValuesByY.Checked;
            result |= m_axisYSetting.AxisRuler.IsDrawUnits.Value != checkBoxUnitsByY.Checked;
            result |= !CommonUtils.Equals(m_axisYSetting.AxisRuler.Text.Font.Font, fontSettingsVerticalAxis.Font4Edit);

            // Gridlines
            result |= m_settingBackgroundArea.IsVisibleLineX.Value != checkBoxGridlinesByX.Checked;
            result |= m_settingBackgroundArea.IsVisibleLineY.Value != checkBoxGridlinesByY.Checked;

            result |= m_settingBackgroundArea.IsDrawMarkLineX.Value != checkBoxMinorGridlinesByX.Checked;
            result |= m_settingBackgroundArea.IsDrawMarkLineY.Value != checkBoxMinorGridlinesByY.Checked;
            result |= m_settingBackgroundArea.IsDrawSignedMarkLineX.Value != checkBoxMajorGridlinesByX.Checked;
            result |= m_settingBackgroundArea.IsDrawSignedMarkLineY.Value != checkBoxMajorGridlinesByY.Checked;

            // A line style counts as changed when the stored and edited objects differ under the
            // != operator of the setting type.
            result |= m_settingBackgroundArea.MarkLineX != lineSettingGridlinesMinorByX.Settings;
            result |= m_settingBackgroundArea.MarkLineY != lineSettingGridlinesMinorByY.Settings;

            result |= m_settingBackgroundArea.SignedMarkLineX != lineSettingGridlinesMajorByX.Settings;
            result |= m_settingBackgroundArea.SignedMarkLineY != lineSettingGridlinesMajorByY.Settings;

            return result;
        }

        #endregion

        #region Page Profile
        /// <summary>
        /// Loads background, no-value area, terrain and reference line; setting a terrain radio
        /// here also fires its handler, which writes the same type straight back.
        /// </summary>
        private void LoadProfilePage()
        {
            // Show Background area
            checkBoxShowBackground.Checked = m_settingBackgroundArea.IsDrawArea.Value;

            SettingMainAreaBackGround.Settings = m_settingBackgroundArea.Area;

            // Show NoValue area
            checkBoxShowNoValueArea.Checked = m_settingConstruct.Gabarite.IsDraw.Value;

            SettingMainAreaNoValue.Settings = m_settingConstruct.Gabarite.NoValueArea;
            //Terrain
            // Show Terrain
            checkBoxShowTerrain.Checked = m_settingConstruct.GroundLevel.IsDraw.Value;
            // Type 1 is line, 2 is area, 3 is gradient; any other stored value leaves the radios
            // as they were.
            switch (m_settingConstruct.GroundLevel.Type.Value)
            {
                case 1:
                    rbtnTerrainLineAreaVisible.Checked = true;
                    break;
                case 2:
                    rbtnTerrainAreaVisible.Checked = true;
                    break;
                case 3:
                    rbtnTerrainGradientAreaVisible.Checked = true;
                    break;
            }

            // All three terrain styles are loaded whatever the type, so switching radios only
            // changes which editor is enabled.
            lineSettingMainAreaTerrainLine.Settings = m_settingConstruct.GroundLevel.Line;
            ButtonAreaTerrain.Settings = m_settingConstruct.GroundLevel.Area;
            ButtonGradientTerrain.Settings = m_settingConstruct.GroundLevel.GradientArea;

            // Show ReferenceHeightLine
            ctrlReferenceHeightLine.Settings = m_settingConstruct.ReferenceHeightLine;
        }

        /// <summary>
        /// The terrain type is absent here because the radio handlers write it into the settings as
        /// soon as a radio is chosen.
        /// </summary>
        private void SaveProfilePage()
        {
            m_settingBackgroundArea.IsDrawArea.Value = checkBoxShowBackground.Checked;
            m_settingBackgroundArea.Area = SettingMainAreaBackGround.Settings;

            m_settingConstruct.Gabarite.IsDraw.Value = checkBoxShowNoValueArea.Checked;

            m_settingConstruct.Gabarite.NoValueArea = SettingMainAreaNoValue.Settings;

            m_settingConstruct.GroundLevel.IsDraw.Value = checkBoxShowTerrain.Checked;

            m_settingConstruct.GroundLevel.Line = lineSettingMainAreaTerrainLine.Settings;
            m_settingConstruct.GroundLevel.Area=ButtonAreaTerrain.Settings;
            m_settingConstruct.GroundLevel.GradientArea=ButtonGradientTerrain.Settings;

            m_settingConstruct.ReferenceHeightLine = ctrlReferenceHeightLine.Settings;
        }

        /// <summary>
        /// The terrain type is not compared: it is already written when the radio changes, so
        /// stored and shown values always match.
        /// </summary>
        private bool HasProfilePageChanges()
        {
            bool result = false;
            result |= m_settingBackgroundArea.IsDrawArea.Value != checkBoxShowBackground.Checked;
            result |= m_settingBackgroundArea.Area != SettingMainAreaBackGround.Settings;

            result |= m_settingConstruct.Gabarite.IsDraw.Value != checkBoxShowNoValueArea.Checked;

            result |= m_settingConstruct.Gabarite.NoValueArea != SettingMainAreaNoValue.Settings;

            result |= m_settingConstruct.GroundLevel.IsDraw.Value != checkBoxShowTerrain.Checked;

            result |= m_settingConstruct.GroundLevel.Line != lineSettingMainAreaTerrainLine.Settings;
            result |= m_settingConstruct.GroundLevel.Area!=ButtonAreaTerrain.Settings;
            result |= m_settingConstruct.GroundLevel.GradientArea!=ButtonGradientTerrain.Settings;

            result |= m_settingConstruct.ReferenceHeightLine != ctrlReferenceHeightLine.Settings;

            return result;
        }


        /// <summary>
        /// Writes the terrain type straight into the content settings, not on Apply.
        /// </summary>
        private void SetType(int type)
        {
            m_settingConstruct.GroundLevel.Type.Value = type;
        }

        /// <summary>
        /// CheckedChanged fires for the radio losing the check too, so each handler acts only when
        /// its own radio became checked.
        /// </summary>
        private void rbtnTerrainLineAreaVisible_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnTerrainLineAreaVisible.Checked)
            {
                SetType(1);
            }
        }

        private void rbtnTerrainAreaVisible_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnTerrainAreaVisible.Checked)
            {
                SetType(2);
            }
        }

        private void rbtnTerrainGradientAreaVisible_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnTerrainGradientAreaVisible.Checked)
            {
                SetType(3);
            }
        }
        #endregion

        #region Page Drawing
        /// <summary>
        /// Copies each model object's draw flag and styles into the controls: pipe and manhole have
        /// normal, selected and changed styles, the crossing pipe an area, the three structures one
        /// line each.
        /// </summary>
        private void LoadDrawPage()
        {
            //труба
            checkBoxShowPipe.Checked = m_settingConstruct.Pipe.IsDraw.Value;
            lineSettingPipeObject.Settings = m_settingConstruct.Pipe.Line;
            lineSettingSelectedPipeObject.Settings = m_settingConstruct.Pipe.SelectedLine;
            lineSettingChangedPipeObject.Settings = m_settingConstruct.Pipe.ChangedLine;

            //колодец
            checkBoxShowManhole.Checked = m_settingConstruct.Manhole.IsDraw.Value;
            lineSettingManholeObject.Settings = m_settingConstruct.Manhole.Line;
            lineSettingSelectedManholeObject.Settings = m_settingConstruct.Manhole.SelectedLine;
            lineSettingChangedManholeObject.Settings = m_settingConstruct.Manhole.ChangedLine;

            //пересекающая труба
            checkBoxShowCrossingPipe.Checked = m_settingConstruct.CrossingPipe.IsDraw.Value;
            areaSettingCrossingPipeObject.Settings = m_settingConstruct.CrossingPipe.Area;

            //Насосная станция
            checkBoxShowPump.Checked = m_settingConstruct.Structures.PumpSetting.IsDraw.Value;
            lineSettingPumpObject.Settings = m_settingConstruct.Structures.PumpSetting.Line;

            //водосброс
            checkBoxShowWeir.Checked = m_settingConstruct.Structures.WeirSetting.IsDraw.Value;
            lineSettingWeirObject.Settings = m_settingConstruct.Structures.WeirSetting.Line;

            //регулятор
            checkBoxShowRegulation.Checked = m_settingConstruct.Structures.RegulationSetting.IsDraw.Value;
            lineSettingRegulationObject.Settings = m_settingConstruct.Structures.RegulationSetting.Line;
        }

        /// <summary>
        /// Mirrors LoadDrawPage field for field.
        /// </summary>
        private void SaveDrawPage()
        {
            //труба
            m_settingConstruct.Pipe.IsDraw.Value = checkBoxShowPipe.Checked;
            m_settingConstruct.Pipe.Line = lineSettingPipeObject.Settings;
            m_settingConstruct.Pipe.SelectedLine = lineSettingSelectedPipeObject.Settings;
            m_settingConstruct.Pipe.ChangedLine = lineSettingChangedPipeObject.Settings;

            //колодец
            m_settingConstruct.Manhole.IsDraw.Value = checkBoxShowManhole.Checked;
            m_settingConstruct.Manhole.Line = lineSettingManholeObject.Settings;
            m_settingConstruct.Manhole.SelectedLine = lineSettingSelectedManholeObject.Settings;
            m_settingConstruct.Manhole.ChangedLine = lineSettingChangedManholeObject.Settings;

            //пересекающая труба
            m_settingConstruct.CrossingPipe.IsDraw.Value = checkBoxShowCrossingPipe.Checked;
            m_settingConstruct.CrossingPipe.Area = areaSettingCrossingPipeObject.Settings;

            //Насосная станция
            m_settingConstruct.Structures.PumpSetting.IsDraw.Value = checkBoxShowPump.Checked;
            m_settingConstruct.Structures.PumpSetting.Line = lineSettingPumpObject.Settings;

            //водосброс
            m_settingConstruct.Structures.WeirSetting.IsDraw.Value = checkBoxShowWeir.Checked;
            m_settingConstruct.Structures.WeirSetting.Line = lineSettingWeirObject.Settings;

            //регулятор
            m_settingConstruct.Structures.RegulationSetting.IsDraw.Value = checkBoxShowRegulation.Checked;
            m_settingConstruct.Structures.RegulationSetting.Line = lineSettingRegulationObject.Settings;
        }

        /// <summary>
        /// Same fields as SaveDrawPage; style changes use the != operator of the setting types.
        /// </summary>
        private bool HasDrawPageChanged()
        {
            bool result = false;

            //труба
            result |= m_settingConstruct.Pipe.IsDraw.Value != checkBoxShowPipe.Checked;
            result |= m_settingConstruct.Pipe.Line != lineSettingPipeObject.Settings;
            result |= m_settingConstruct.Pipe.SelectedLine != lineSettingSelectedPipeObject.Settings;
            result |= m_settingConstruct.Pipe.ChangedLine != lineSettingChangedPipeObject.Settings;

            //колодец
            result |= m_settingConstruct.Manhole.IsDraw.Value != checkBoxShowManhole.Checked;
            result |= m_settingConstruct.Manhole.Line != lineSettingManholeObject.Settings;
            result |= m_settingConstruct.Manhole.SelectedLine != lineSettingSelectedManholeObject.Settings;
            result |= m_settingConstruct.Manhole.ChangedLine != lineSettingChangedManholeObject.Settings;

            //пересекающая труба
            result |= m_settingConstruct.CrossingPipe.IsDraw.Value != checkBoxShowCrossingPipe.Checked;
            result |= m_settingConstruct.CrossingPipe.Area != areaSettingCrossingPipeObject.Settings;

            //Насосная станция
            result |= m_settingConstruct.Structures.PumpSetting.IsDraw.Value != checkBoxShowPump.Checked;
            result |= m_settingConstruct.Structures.PumpSetting.Line != lineSettingPumpObject.Settings;

            //водосброс
            result |= m_settingConstruct.Structures.WeirSetting.IsDraw.Value != checkBoxShowWeir.Checked;
            result |= m_settingConstruct.Structures.WeirSetting.Line != lineSettingWeirObject.Settings;

            //регулятор
            result |= m_settingConstruct.Structures.RegulationSetting.IsDraw.Value != checkBoxShowRegulation.Checked;
            result |= m_settingConstruct.Structures.RegulationSetting.Line != lineSettingRegulationObject.Settings;

            return result;
        }

        #endregion

        #region Page Legend/Line
        /// <summary>
        /// Loads the legend line settings for pipe, manhole, crossing pipe and the legend text.
        /// </summary>
        private void LoadLegendPage()
        {
            //труба
            checkBoxShowPipeLegend.Checked = m_settingConstruct.Pipe.IsDrawLegend.Value;
            lineSettingLegendPipe.Settings = m_settingConstruct.Pipe.LegendLine;
            lineSettingLegendSelectPipe.Settings = m_settingConstruct.Pipe.SelectedLegendLine;

            //колодец
            checkBoxShowManholeLegend.Checked = m_settingConstruct.Manhole.IsDrawLegend.Value;
            symbolSettingManholeLegend.Settings = m_settingConstruct.Manhole.LegendSymbol;
            symbolSettingSMLegend.Settings = m_settingConstruct.Manhole.SelectedLegendSymbol;

            //пересекающая труба
            checkBoxShowCrossingPipeLegend.Checked = m_settingConstruct.CrossingPipe.IsDrawLegend.Value;
            symbolSettingCrossingPipeLegend.Settings = m_settingConstruct.CrossingPipe.LegendSymbol;

            //надписи
            checkBoxShowTextLegend.Checked = m_settingLegendLine.IsDrawText.Value;
            textSettingLegend.Settings = m_settingLegendLine.Text;
        }

        /// <summary>
        /// Mirrors LoadLegendPage; text options go to the legend area, object symbols to the
        /// content settings.
        /// </summary>
        private void SaveLegendPage()
        {
            //труба
            m_settingConstruct.Pipe.IsDrawLegend.Value = checkBoxShowPipeLegend.Checked;
            m_settingConstruct.Pipe.LegendLine = lineSettingLegendPipe.Settings;
            m_settingConstruct.Pipe.SelectedLegendLine = lineSettingLegendSelectPipe.Settings;

            //колодец
            m_settingConstruct.Manhole.IsDrawLegend.Value = checkBoxShowManholeLegend.Checked;
            m_settingConstruct.Manhole.LegendSymbol = symbolSettingManholeLegend.Settings;
            m_settingConstruct.Manhole.SelectedLegendSymbol = symbolSettingSMLegend.Settings;

            //пересекающая труба
            m_settingConstruct.CrossingPipe.IsDrawLegend.Value = checkBoxShowCrossingPipeLegend.Checked;
            m_settingConstruct.CrossingPipe.LegendSymbol = symbolSettingCrossingPipeLegend.Settings;

            //надписи
            m_settingLegendLine.IsDrawText.Value = checkBoxShowTextLegend.Checked;
            m_settingLegendLine.Text = textSettingLegend.Settings;
        }

        /// <summary>
        /// Same fields as SaveLegendPage; its result is folded into the drawing-options flag.
        /// </summary>
        private bool HasLegendPageChanges()
        {
            bool result = false;
            //труба
            result |= m_settingConstruct.Pipe.IsDrawLegend.Value != checkBoxShowPipeLegend.Checked;
            result |= m_settingConstruct.Pipe.LegendLine != lineSettingLegendPipe.Settings;
            result |= m_settingConstruct.Pipe.SelectedLegendLine != lineSettingLegendSelectPipe.Settings;

            //колодец
            result |= m_settingConstruct.Manhole.IsDrawLegend.Value != checkBoxShowManholeLegend.Checked;
            result |= m_settingConstruct.Manhole.LegendSymbol != symbolSettingManholeLegend.Settings;
            result |= m_settingConstruct.Manhole.SelectedLegendSymbol != symbolSettingSMLegend.Settings;

            //пересекающая труба
            result |= m_settingConstruct.CrossingPipe.IsDrawLegend.Value != checkBoxShowCrossingPipeLegend.Checked;
            result |= m_settingConstruct.CrossingPipe.LegendSymbol != symbolSettingCrossingPipeLegend.Settings;

            //надписи
            result |= m_settingLegendLine.IsDrawText.Value != checkBoxShowTextLegend.Checked;
            result |= m_settingLegendLine.Text != textSettingLegend.Settings;

            return result;
        }
        #endregion
        #region Page Layout
        /// <summary>
        /// Заполнение списка (для отображения строк таблицы и кривых)
        /// </summary>
        /// <param name="content"></param>
        /// <param name="target"></param>
        private static void LoadContentToList(IEnumerable<KeyValuePair<string, string>> content, ListBox target)
        {
            if (target != null)
            {
                target.BeginUpdate();
                try
                {
                    target.Items.Clear();
                    foreach (var keyValuePair in content)
                    {
                        target.Items.Add(new ListRowSetting(keyValuePair.Key, keyValuePair.Value));
                    }
                }
                finally
                {
                    target.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Loads the two linking options, the scaling switch and the scale; the scale field is
        /// enabled only while the scaling checkbox is checked, through its panel binding.
        /// </summary>
        private void LoadLayoutPage()
        {
            chkLayoutLinkToData.Checked = m_layoutSettings.UseMapProfileData.Value;
            chkLayoutLinkToExtent.Checked = m_layoutSettings.UseMapProfileExtent.Value;
            chkLayoutXScaling.Checked = m_layoutSettings.UseXAxisScaleToLayout.Value;
            // The stored scale is put in as is; the field was set to integer type in the
            // constructor.
            txtLayoutXScale.Value = m_layoutSettings.XAxisScaleToLayout.Value;
        }

        /// <summary>
        /// The scale is saved even when scaling is off.
        /// </summary>
        private void SaveLayoutPage()
        {
            m_layoutSettings.UseMapProfileData.Value = chkLayoutLinkToData.Checked;
            m_layoutSettings.UseMapProfileExtent.Value = chkLayoutLinkToExtent.Checked;
            m_layoutSettings.UseXAxisScaleToLayout.Value = chkLayoutXScaling.Checked;
            // The field's value goes through FogValuesConverter.ToInteger with 0 as the fallback
            // argument.
            m_layoutSettings.XAxisScaleToLayout.Value = FogValuesConverter.ToInteger(txtLayoutXScale.Value, 0);
        }

        /// <summary>
        /// Only the two linking checkboxes count here; they feed
        /// IsLayoutSynchronizationOptionsChanged.
        /// </summary>
        public bool HasLayoutSynhronizationChanges()
        {
            bool result = false;
            result |= m_layoutSettings.UseMapProfileData.Value != chkLayoutLinkToData.Checked;
            result |= m_layoutSettings.UseMapProfileExtent.Value != chkLayoutLinkToExtent.Checked;
            return result;
        }
        /// <summary>
        /// The scale value counts only while scaling is on, e.g. scaling off and the scale edited
        /// from 500 to 1000 yields false, though SaveLayoutPage still stores 1000.
        /// </summary>
        public bool HasLayoutZoomingChanges()
        {
            bool result = false;
            result |= m_layoutSettings.UseXAxisScaleToLayout.Value != chkLayoutXScaling.Checked;
            // Uses the same conversion and fallback as SaveLayoutPage, so the comparison matches
            // what would be stored.
            if(chkLayoutXScaling.Checked)
            result |= m_layoutSettings.XAxisScaleToLayout.Value != FogValuesConverter.ToInteger(txtLayoutXScale.Value, 0);
            return result;
        }
        #endregion
        #region ButtonSetDefaultEvent
        /// <summary>
        /// Resets the settings object in memory and reloads every tab from it; nothing reaches the
        /// provider until Apply or OK.
        /// </summary>
        private void buttonSetDefaultOption_Click(object sender, EventArgs e)
        {
            try
            {
                // Works on m_settings directly, so Settings must have been assigned; otherwise the
                // catch shows the error.
                m_settings.DiscardAllValuesToDefaults();
                LoadPageContentsFromSettings();
            }
            catch(Exception exception)
            {
                CommonUtils.ShowErrorMessage(this, FOG.Common.Properties.Resources.SETTING_EDITOR_FAIL + Environment.NewLine + exception.Message);
            }
        }
        #endregion

        #region Table Rows Tab Logic

        /// <summary>
        /// Runs the table tab on behalf of the dialog: the parent owns the controls, and this class
        /// reaches them through Parent and the accessor properties below.
        /// </summary>
        class TableRowsTabMediator: IDisposable
        {
            /// <summary>
            /// Needs the parent's controls already built, because it binds the cell settings
            /// button's Enabled to the draw-table checkbox.
            /// </summary>
            public TableRowsTabMediator(ProfileOptionsDialog parent)
            {
                Parent = parent;
                // The cell style editor is usable only while the table is drawn.
                CellSettingButton.DataBindings.Add("Enabled", DrawTableCheckBox, "Checked");
            }

            /// <summary>
            /// The finalizer path only drops the Parent reference; handler removal happens only
            /// through Dispose().
            /// </summary>
            ~TableRowsTabMediator()
            {
                Dispose(false);
            }

            #region Properties



            /// <summary>
            /// Cleared by Dispose; every control accessor below dereferences it, so the mediator is
            /// unusable afterwards.
            /// </summary>
            private ProfileOptionsDialog Parent { get; set; }

            /// <summary>
            /// Holds the row set whose order, visibility, precision and length the list edits
            /// directly.
            /// </summary>
            public IFOGTableLegendSetting TableRowsSettings { get; set; }

            /// <summary>
            /// Holds the draw-table flag and cell style, copied only in LoadData and SaveData.
            /// </summary>
            public ITableAreaSetting TableAreaSettings { get; set; }
            #endregion
            #region Methods
            /// <summary>
            /// Called on every load of the dialog's pages.
            /// </summary>
            public void Initialize()
            {
                MoveUpButton.Enabled = false;
                MoveDownButton.Enabled = false;
                // Removing each handler before adding it keeps one subscription per event however
                // many times Initialize runs, e.g. after a reset to defaults.
                TableRowsList.SelectedIndexChanged -= TableRowsList_SelectedIndexChanged;
                TableRowsList.ItemChecked -= TableRowsList_ItemChecked;
                SelectAllButton.Click -= SelectAllButton_Click;
                DeselectAllButton.Click -= DeselectAllButton_Click;
                MoveDownButton.Click -= MoveDownButton_Click;
                MoveUpButton.Click -= MoveUpButton_Click;
                TableRowsList.SelectedIndexChanged += TableRowsList_SelectedIndexChanged;
                TableRowsList.ItemChecked += TableRowsList_ItemChecked;
                SelectAllButton.Click += SelectAllButton_Click;
                DeselectAllButton.Click += DeselectAllButton_Click;
                MoveDownButton.Click += MoveDownButton_Click;
                MoveUpButton.Click += MoveUpButton_Click;
            }

            /// <summary>
            /// Loads the area settings, refills the list from the row set and selects the first
            /// row, which fires the selection handler and fills the detail fields.
            /// </summary>
            public void LoadData()
            {
                DrawTableCheckBox.Checked = TableAreaSettings.IsDrawTable.Value;
                CellSettingButton.Settings = TableAreaSettings.CellTable;
                var settings = TableRowsSettings.TableSet.NameCaptionSet;
                LoadContentToList(settings, TableRowsList);
                // With an empty list nothing is selected and the detail fields stay empty and
                // disabled once the handler runs.
                SelectedRowIndex = 0;
            }

            /// <summary>
            /// Only the area settings are copied; row visibility, order, precision and length were
            /// written while editing.
            /// </summary>
            public void SaveData()
            {
                TableAreaSettings.CellTable = CellSettingButton.Settings;
                TableAreaSettings.IsDrawTable.Value = DrawTableCheckBox.Checked;
            }

            public bool HasChanges()
            {
                bool result = false;
                result |= TableAreaSettings.IsDrawTable.Value != DrawTableCheckBox.Checked;
                return true;
            }
            #endregion
            #region Private helpers
            /// <summary>
            /// These accessors read the parent's fields on each call, so they follow the dialog's
            /// controls and throw once Parent is null.
            /// </summary>
            private ListView TableRowsList { get { return Parent.lvTableRows; } }

            private Button MoveUpButton { get { return Parent.btnTableSettingMoveUp; } }

            private Button MoveDownButton { get { return Parent.btnTableSettingMoveDown; } }

            private  Button SelectAllButton{ get { return Parent.btnSelectAllTableParams; }}

            private Button DeselectAllButton { get { return Parent.btnUnselectAllTableParams; } }

            /// <summary>
            /// Shared by all selected rows: what these two fields show depends on how many rows are
            /// selected.
            /// </summary>
            private FogNumericControl MaxTextSizeTextBox { get { return Parent.numMaxTextSize; } }

            private FogNumericControl PrecisionTextBox { get { return Parent.numPrecision; } }

            private CheckBox DrawTableCheckBox { get { return Parent.checkBoxIsDrawTable; } }

            private CellSettingButton CellSettingButton { get { return Parent.cellSettingButton; } }

            // element which contains text for current selected row
            private GroupBox ControlsGroupBox { get { return Parent.grbParameters; } }

            /// <summary>
            /// Refreshes the detail fields, then allows moving only with exactly one row selected
            /// that is not already at that end, e.g. with five rows and index 4 selected, up is on
            /// and down is off.
            /// </summary>
            private void TableRowsList_SelectedIndexChanged(object sender, EventArgs e)
            {
                LoadSettingsOfSelectedTableRows();
                MoveUpButton.Enabled = TableRowsList.SelectedIndices.Count == 1 && TableRowsList.SelectedIndices[0] > 0;
                MoveDownButton.Enabled = TableRowsList.SelectedIndices.Count == 1 && TableRowsList.SelectedIndices[0] < TableRowsList.Items.Count - 1;
            }

            // handles 'checked' event of item (row)
            private void TableRowsList_ItemChecked(object sender, ItemCheckedEventArgs e)
            {
                // The Tag is null between Items.Add and the Tag assignment in LoadContentToList,
                // so such events are ignored.
                var row = (ListRowSetting)e.Item.Tag;
                if (row == null)
                {
                    return;
                }
                // Visibility goes straight into the row setting; setting item.Checked during
                // LoadContentToList lands here too and writes back the value it just read.
                var rowSettings = TableRowsSettings.TableSet.GetRowSetting(row.Name);
                rowSettings.IsVisible.Value = e.Item.Checked;
            }

            /// <summary>
            /// Hides every row in the settings, then rebuilds the list so the checkboxes show it
            /// and refreshes the detail fields.
            /// </summary>
            private void DeselectAllButton_Click(object sender, EventArgs e)
            {
                try
                {
                    // Changed in the settings object right away, not on Apply.
                    TableRowsSettings.TableSet.SetAllItemsVisibility(false);
                    UpdateListContent();
                    LoadSettingsOfSelectedTableRows();
                }
                catch (Exception ex)
                {
                    CommonUtils.ShowErrorMessage(Parent, ex.ToString());
                }
            }

            /// <summary>
            /// Same as the deselect handler with every row made visible.
            /// </summary>
            private void SelectAllButton_Click(object sender, EventArgs e)
            {
                try
                {
                    TableRowsSettings.TableSet.SetAllItemsVisibility(true);
                    UpdateListContent();
                    LoadSettingsOfSelectedTableRows();
                }
                catch (Exception ex)
                {
                    CommonUtils.ShowErrorMessage(Parent, ex.ToString());
                }
            }

            /// <summary>
            /// Moves the selected row one place up in the settings, rebuilds the list and selects
            /// the row at its new position.
            /// </summary>
            private void MoveUpButton_Click(object sender, EventArgs e)
            {
                try
                {
                    var index = SelectedRowIndex;
                    var row = SelectedRow;
                    // With nothing selected, SelectedRow is null and this throws; the catch shows
                    // the error, and the button is disabled unless exactly one row is selected.
                    var rowName = row.Name;
                    TableRowsSettings.TableSet.MoveUp(rowName);
                    UpdateListContent();
                    // Rebuilding the list drops the selection, so it is set again, e.g. a row at
                    // index 3 moves to 2 and index 2 is selected.
                    SelectedRowIndex = index > 0 ? index - 1 : 0;
                }
                catch (Exception ex)
                {
                    CommonUtils.ShowErrorMessage(Parent, ex.ToString());
                }
            }

            /// <summary>
            /// Rebuilds the list from the row set's current order and visibility.
            /// </summary>
            private void UpdateListContent()
            {
                var settings = TableRowsSettings.TableSet.NameCaptionSet;
                LoadContentToList(settings, TableRowsList);
            }

            /// <summary>
            /// Moves the selected row one place down in the settings, rebuilds the list and keeps
            /// the moved row selected.
            /// </summary>
            private void MoveDownButton_Click(object sender, EventArgs e)
            {
                try
                {
                    var index = SelectedRowIndex;
                    var row = SelectedRow;
                    var rowName = row.Name;
                    TableRowsSettings.TableSet.MoveDown(rowName);
                    var settings = TableRowsSettings.TableSet.NameCaptionSet;
                    LoadContentToList(settings, TableRowsList);
                    // Example: five rows, row 1 moved down, so index 2 is selected; at the last
                    // index the selection stays put.
                    SelectedRowIndex = index < TableRowsList.Items.Count - 1 ? index + 1 : index;
                }
                catch (Exception ex)
                {
                    CommonUtils.ShowErrorMessage(Parent, ex.ToString());
                }
            }

            /// <summary>
            /// Заполнение списка (для отображения строк таблицы и кривых)
            /// </summary>
            /// <param name="content"></param>
            /// <param name="target"></param>
            private void LoadContentToList(IEnumerable<KeyValuePair<string, string>> content, ListView target)
            {
                // Clears and refills the list view inside BeginUpdate/EndUpdate; the finally block
                // ends the update even if a lookup throws. Each item shows the caption, keeps its
                // ListRowSetting in Tag and is checked from the row's visibility.
                if (target != null)
                {
                    target.BeginUpdate();
                    try
                    {
                        target.Items.Clear();
                        foreach (var keyValuePair in content)
                        {
                            var e = new ListRowSetting(keyValuePair.Key, keyValuePair.Value);
                            // The caption is the visible text; Name, kept in the Tag, is the key
                            // used for every settings lookup.
                            var item = target.Items.Add(e.Caption);
                            item.Tag = e;
                            // The Tag is set before Checked so that the ItemChecked handler this
                            // raises can find the row.
                            item.Checked = TableRowsSettings.TableSet.GetRowSetting(e.Name).IsVisible.Value;
                        }
                    }
                    finally
                    {
                        target.EndUpdate();
                    }
                }
            }

            /// <summary>
            /// Fills the precision and maximum-length fields from the selection. Their TextChanged
            /// handlers are detached meanwhile, so putting values in does not write them into the
            /// selected rows. The handlers are re-attached after the try, even when an error was
            /// shown.
            /// </summary>
            private void LoadSettingsOfSelectedTableRows()
            {
                MaxTextSizeTextBox.TextChanged -= OnMaxTextSizeTextChanged;
                PrecisionTextBox.TextChanged -= OnPrecisionTextChanged;
                try
                {
                    // No selection shows placeholder text with both fields empty and disabled; one
                    // row shows its name and values; several rows show a value only where all
                    // agree.
                    if (TableRowsList.SelectedIndices.Count == 0)
                    {
                        ControlsGroupBox.Text = Resources.LP_SETTINGS_CURVE_PLACEHOLDER_TEXT;
                        MaxTextSizeTextBox.Value = null;
                        MaxTextSizeTextBox.Enabled = false;
                        PrecisionTextBox.Value = null;
                        PrecisionTextBox.Enabled = false;
                    }
                    else if (TableRowsList.SelectedIndices.Count == 1)
                    {
                        var selectedRow = SelectedRow;
                        ControlsGroupBox.Text = selectedRow.Name;
                        var settings = TableRowsSettings.TableSet.GetRowSetting(selectedRow.Name);
                        MaxTextSizeTextBox.Value = settings.RestrictLength.Value;
                        MaxTextSizeTextBox.Enabled = true;
                        PrecisionTextBox.Value = settings.Precision.Value;
                        PrecisionTextBox.Enabled = true;
                    }
                    else
                    {
                        ControlsGroupBox.Text = Resources.LP_SETTINGS_CURVE_PLACEHOLDER_TEXT;
                        // Collects the distinct length and precision values of the selected rows,
                        // e.g. precisions 2, 2, 3 give the list 2, 3.
                        List<int> lengthSettingValues = new List<int>(TableRowsList.SelectedItems.Count);
                        List<int> precisionSettingValues = new List<int>(TableRowsList.SelectedItems.Count);
                        foreach (var row in SelectedRows)
                        {
                            var settings = TableRowsSettings.TableSet.GetRowSetting(row.Name);
                            if (lengthSettingValues.IndexOf(settings.RestrictLength.Value) < 0)
                            {
                                lengthSettingValues.Add(settings.RestrictLength.Value);
                            }
                            if (precisionSettingValues.IndexOf(settings.Precision.Value) < 0)
                            {
                                precisionSettingValues.Add(settings.Precision.Value);
                            }
                        }
                        MaxTextSizeTextBox.Enabled = true;
                        // A field shows a value only when every selected row shares it: for 2, 2,
                        // 3 it stays empty, for 2, 2, 2 it shows 2. Typing then sets that value on
                        // all selected rows.
                        MaxTextSizeTextBox.Value = lengthSettingValues.Count == 1 ? (object)lengthSettingValues[0] : null;
                        PrecisionTextBox.Enabled = true;
                        PrecisionTextBox.Value = precisionSettingValues.Count == 1 ? (object)precisionSettingValues[0] : null;
                    }
                }
                catch (Exception ex)
                {
                    CommonUtils.ShowErrorMessage(Parent, ex.ToString());
                }
                // Re-attached only now, so edits from here on go to the selected rows.
                MaxTextSizeTextBox.TextChanged += OnMaxTextSizeTextChanged;
                PrecisionTextBox.TextChanged += OnPrecisionTextChanged;
            }

            /// <summary>
            /// Writes the field's ShortValue into every selected row's precision as the text
            /// changes, straight into the settings.
            /// </summary>
            private void OnPrecisionTextChanged(object sender, EventArgs e)
            {
                foreach (var row in SelectedRows)
                {
                    var settings = TableRowsSettings.TableSet.GetRowSetting(row.Name);
                    settings.Precision.Value = PrecisionTextBox.ShortValue;
                }
            }

            /// <summary>
            /// Same as the precision handler, for the maximum text length.
            /// </summary>
            private void OnMaxTextSizeTextChanged(object sender, EventArgs e)
            {
                foreach (var row in SelectedRows)
                {
                    var settings = TableRowsSettings.TableSet.GetRowSetting(row.Name);
                    settings.RestrictLength.Value = MaxTextSizeTextBox.ShortValue;
                }
            }

            #endregion
            /// <summary>
            /// Yields the ListRowSetting of each selected item; items whose Tag is not a
            /// ListRowSetting would make the cast throw.
            /// </summary>
            private IEnumerable<ListRowSetting> SelectedRows
            {
                get
                {
                    return from ListViewItem selectedItem in TableRowsList.SelectedItems
                           select (ListRowSetting)selectedItem.Tag;
                }
            }

            /// <summary>
            /// The row of the first selected item, or null when nothing is selected.
            /// </summary>
            private ListRowSetting SelectedRow
            {
                get
                {
                    return TableRowsList.SelectedItems.Count > 0 ? TableRowsList.SelectedItems[0].Tag as ListRowSetting : null;
                }
            }

            /// <summary>
            /// Getter returns the first selected index or -1.
            /// </summary>
            private int SelectedRowIndex
            {
                get
                {
                    return TableRowsList.SelectedIndices.Count > 0 ? TableRowsList.SelectedIndices[0] : -1;
                }
                // Selects only the item at the given index and deselects all others; -1 or an
                // index past the end leaves nothing selected.
                set
                {
                    int i = 0;
                    foreach (ListViewItem item in TableRowsList.Items)
                    {
                        item.Selected = i == value;
                        i++;
                    }
                }
            }

            /// <summary>
            /// Called from the dialog's Dispose.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
            }

            /// <summary>
            /// With disposing true it removes the list and select/deselect button handlers and
            /// suppresses the finalizer. Parent is cleared in both paths, so a second call finds
            /// Parent null and skips the accessors that would throw.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // unsubscribe from table rows tab elements events
                    if (Parent != null && TableRowsList != null)
                    {
                        TableRowsList.SelectedIndexChanged -= TableRowsList_SelectedIndexChanged;
                        TableRowsList.ItemChecked -= TableRowsList_ItemChecked;
                    }
                    if (Parent != null && SelectAllButton != null)
                    {
                        SelectAllButton.Click -= SelectAllButton_Click;
                    }
                    if (Parent != null && DeselectAllButton != null)
                    {
                        DeselectAllButton.Click -= DeselectAllButton_Click;
                    }
                    if (Parent != null && MoveDownButton != null)
                    {
                        MoveDownButton.Click += MoveDownButton_Click;
                    }
                    if (Parent != null && MoveUpButton != null)
                    {
                        MoveUpButton.Click += MoveUpButton_Click;
                    }
                    // After explicit disposal the finalizer has nothing left to do.
                    GC.SuppressFinalize(this);
                }
                // Drops the link to the dialog; the accessor properties cannot be used after this.
                Parent = null;
            }

        }
        #endregion

        #region Curves Tab Logic
        /// <summary>
        /// Runs the curves tab like the table mediator does for rows: curve list, select buttons
        /// and the curve legend area, reaching the dialog's controls through Parent.
        /// </summary>
        class CurvesTabMediator : IDisposable
        {
            /// <summary>
            /// Binds the curve legend area editor's Enabled to its show checkbox, so the parent's
            /// controls must already exist.
            /// </summary>
            public CurvesTabMediator(ProfileOptionsDialog parent)
            {
                Parent = parent;
                CurveLegendAreaSettingButton.DataBindings.Add("Enabled", ShowCurveLegendCheckBox, "Checked");
            }

            /// <summary>
            /// As in the table mediator, the finalizer path only clears Parent.
            /// </summary>
            ~CurvesTabMediator()
            {
                Dispose(false);
            }

            #region Properties

            private ProfileOptionsDialog Parent { get; set; }

            /// <summary>
            /// Holds the curve set whose visibility the list edits directly.
            /// </summary>
            public IFOGCurveLegendSetting CurvesSettings { get; set; }

            /// <summary>
            /// Holds the curve legend area's draw flag and style, copied only in LoadData and
            /// SaveData.
            /// </summary>
            public IProfileCurveLegendAreaSetting CurveAreaSettings { get; set; }
            #endregion

            #region Methods
            /// <summary>
            /// Attaches the list and button handlers; LoadPageContentsFromSettings calls this
            /// before LoadData so that selecting the first curve fills the curve editor.
            /// </summary>
            public void Initialize()
            {
                CurvesList.SelectedIndexChanged += CurvesList_SelectedIndexChanged;
                CurvesList.ItemChecked += CurvesList_ItemChecked;
                SelectAllButton.Click += SelectAllButton_Click;
                DeselectAllButton.Click += DeselectAllButton_Click;
            }

            /// <summary>
            /// Loads the area settings, fills the list from the curve set and selects the first
            /// curve, which hands that curve to the curve editor through the selection handler.
            /// </summary>
            public void LoadData()
            {
                ShowCurveLegendCheckBox.Checked = CurveAreaSettings.IsDraw.Value;
                CurveLegendAreaSettingButton.Settings = CurveAreaSettings.Area;
                var settings = CurvesSettings.CurveSet.NameCaptionSet;
                LoadContentToList(settings, CurvesList);
                SelectedRowIndex = 0;
            }

            /// <summary>
            /// Only the area settings are copied; curve visibility was written when the checkboxes
            /// changed.
            /// </summary>
            public void SaveData()
            {
                CurveAreaSettings.IsDraw.Value = ShowCurveLegendCheckBox.Checked;
                CurveAreaSettings.Area = CurveLegendAreaSettingButton.Settings;
            }

            public bool HasChanges()
            {
                bool result = false;
                result |= CurveAreaSettings.IsDraw.Value != ShowCurveLegendCheckBox.Checked;
                return true;
            }
            #endregion

            #region Private Helpers
            /// <summary>
            /// Accessors to the parent's curve tab controls, read on each call.
            /// </summary>
            private ListView CurvesList { get { return Parent.lvCurves; } }

            private Button SelectAllButton { get { return Parent.btnSelectAllCurves; } }

            private Button DeselectAllButton { get { return Parent.btnUnselectAllCurves; } }

            private CurveInfoSettingControl CurveSettingsControl { get { return Parent.curveInfoSetting; } }

            private CheckBox ShowCurveLegendCheckBox { get { return Parent.IsVisibleLegendCurveArea; } }

            private OpacityAreaSettingButton CurveLegendAreaSettingButton { get { return Parent.areaSettingLegendCurve; } }

            // element which contains text for current selected row
            private GroupBox ControlsGroupBox { get { return Parent.grbParameters; } }

            /// <summary>
            /// Every selection change swaps the curve shown in the curve editor.
            /// </summary>
            private void CurvesList_SelectedIndexChanged(object sender, EventArgs e)
            {
                LoadSelectedCurveRow();
            }

            // handles 'checked' event of item (row)
            private void CurvesList_ItemChecked(object sender, ItemCheckedEventArgs e)
            {
                // The Tag is null between Items.Add and the Tag assignment in LoadContentToList,
                // so such events are ignored.
                var row = (ListRowSetting)e.Item.Tag;
                if (row == null)
                {
                    return;
                }
                // Visibility is written to the curve at once; loading the list lands here too and
                // writes back the value just read.
                var curveSetting = CurvesSettings.CurveSet.GetCurve(row.Name);
                curveSetting.IsVisible.Value = e.Item.Checked;
            }

            /// <summary>
            /// Hides every curve in the settings, rebuilds the list to match and refreshes the
            /// curve editor.
            /// </summary>
            private void DeselectAllButton_Click(object sender, EventArgs e)
            {
                try
                {
                    CurvesSettings.CurveSet.SetAllItemsVisibility(false);
                    UpdateListContent();
                    LoadSelectedCurveRow();
                }
                catch (Exception ex)
                {
                    CommonUtils.ShowErrorMessage(Parent, ex.ToString());
                }
            }

            /// <summary>
            /// Same as the deselect handler with every curve made visible.
            /// </summary>
            private void SelectAllButton_Click(object sender, EventArgs e)
            {
                try
                {
                    CurvesSettings.CurveSet.SetAllItemsVisibility(true);
                    UpdateListContent();
                    LoadSelectedCurveRow();
                }
                catch (Exception ex)
                {
                    CommonUtils.ShowErrorMessage(Parent, ex.ToString());
                }
            }
            /// <summary>
            /// Rebuilds the curve list from the curve set's current contents.
            /// </summary>
            private void UpdateListContent()
            {
                var settings = CurvesSettings.CurveSet.NameCaptionSet;
                LoadContentToList(settings, CurvesList);
            }

            /// <summary>
            /// Hands the first selected curve's settings to the curve editor, looked up by name.
            /// </summary>
            private void LoadSelectedCurveRow()
            {
                var row = SelectedRow;
                // With no selection, e.g. right after the list is rebuilt, the editor is given
                // null.
                if (row == null)
                {
                    CurveSettingsControl.Settings = null;
                    return;
                }
                var rowName = row.Name;
                var curveInfo = CurvesSettings.CurveSet.GetCurve(rowName);
                CurveSettingsControl.Settings = curveInfo;
            }

            /// <summary>
            /// Заполнение списка (для отображения строк таблицы и кривых)
            /// </summary>
            /// <param name="content"></param>
            /// <param name="target"></param>
            private void LoadContentToList(IEnumerable<KeyValuePair<string, string>> content, ListView target)
            {
                // Same clear-and-fill steps as the table mediator's version, but each item's
                // checkbox comes from the curve's visibility.
                if (target != null)
                {
                    target.BeginUpdate();
                    try
                    {
                        target.Items.Clear();
                        foreach (var keyValuePair in content)
                        {
                            var e = new ListRowSetting(keyValuePair.Key, keyValuePair.Value);
                            var item = target.Items.Add(e.Caption);
                            item.Tag = e;
                            // The Tag is set first, so the ItemChecked event raised here finds its
                            // row and writes back the same value.
                            item.Checked = CurvesSettings.CurveSet.GetCurve(e.Name).IsVisible.Value;
                        }
                    }
                    finally
                    {
                        target.EndUpdate();
                    }
                }
            }
            #endregion

            private IEnumerable<ListRowSetting> SelectedRows
            {
                get
                {
                    return from ListViewItem selectedItem in CurvesList.SelectedItems
                           select (ListRowSetting)selectedItem.Tag;
                }
            }

            /// <summary>
            /// The row of the first selected curve, or null when nothing is selected.
            /// </summary>
            private ListRowSetting SelectedRow
            {
                get
                {
                    return CurvesList.SelectedItems.Count > 0 ? CurvesList.SelectedItems[0].Tag as ListRowSetting : null;
                }
            }

            /// <summary>
            /// Getter returns the first selected index or -1; the setter selects only the item at
            /// that index, and -1 or a value past the end leaves nothing selected.
            /// </summary>
            private int SelectedRowIndex
            {
                get
                {
                    return CurvesList.SelectedIndices.Count > 0 ? CurvesList.SelectedIndices[0] : -1;
                }
                set
                {
                    int i = 0;
                    foreach (ListViewItem item in CurvesList.Items)
                    {
                        item.Selected = i == value;
                        i++;
                    }
                }
            }

            /// <summary>
            /// Called from the dialog's Dispose.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
            }

            /// <summary>
            /// Removes the list and button handlers when disposing, guarded by Parent because the
            /// accessors dereference it, then clears Parent in both paths.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // unsubscribe from curves tab elements events
                    if (Parent != null && CurvesList != null)
                    {
                        CurvesList.SelectedIndexChanged -= CurvesList_SelectedIndexChanged;
                        CurvesList.ItemChecked -= CurvesList_ItemChecked;
                    }
                    if (Parent != null && SelectAllButton != null)
                    {
                        SelectAllButton.Click -= SelectAllButton_Click;
                    }
                    if (Parent != null && DeselectAllButton != null)
                    {
                        DeselectAllButton.Click -= DeselectAllButton_Click;
                    }

                    // Explicit disposal makes the finalizer unnecessary.
                    GC.SuppressFinalize(this);
                }
                Parent = null;
            }
        }
        #endregion
        #region Helper

        /// <summary>
        /// Helper class. Contains a row settings; used within dynamic list control only. 
        /// </summary>
    #region List Row
        private sealed class ListRowSetting
    {
        /// <summary>
        /// Pairs a row or curve key with its display text; the mediators store one in each list
        /// item's Tag and look settings up by Name.
        /// </summary>
        public ListRowSetting(String name, String caption)
        {
          Name = name;
          Caption = caption;
        }


        /// <summary>
        /// Key passed to GetRowSetting and GetCurve; the list text comes from Caption instead.
        /// </summary>
        public String Name { get; private set;}

        /// <summary>
        /// Отображается на форме
        /// </summary>
        public String Caption { get; private set;}
        
        /// <summary>
        /// Returning the caption lets list controls that display items by ToString show the
        /// caption.
        /// </summary>
        public override string ToString()
        {
          return Caption;
        }
    }
        #endregion

        #endregion
    }
}
