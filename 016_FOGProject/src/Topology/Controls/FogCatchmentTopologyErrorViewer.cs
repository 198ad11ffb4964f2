/*
 * Shows a catchment topology's errors in a grid and lets the user filter them by rule type, pick
 * an automatic correction strategy, include or exclude single errors, highlight them on the map
 * and run the fix. The project-taking constructor builds the rule-type filter, one hatched symbol
 * per valid rule type and the strategy list. OnLoad hooks the combo, editor, project and map-draw
 * events and fills the grid. PopulateErrorList turns each IFogTopologyError into a
 * TopologyErrorForGrid row with precomputed texts, which TopologyErrorGridStrategy binds to the
 * grid columns. Row selection drives button enabling, the map highlight in
 * ActiveViewEvents_AfterDraw and the flash and zoom commands, and Dispose detaches the external
 * handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.GUI;
using FOG.Project.GUI.DataGrid;

namespace FOG.Project.Topology.Controls
{
    public class FogCatchmentTopologyErrorViewer : StandardApplicationDialog
	{
		/// <summary>
		/// Source of Structure, ConfigurationManager and Topology. It is null when the
		/// parameterless constructor is used and again after Dispose, and the handlers check it
		/// before touching the project.
		/// </summary>
		private ICalveNia m_project = null;
		/// <summary>
		/// Application context used for the map view, messages and refocusing the main window; it
		/// is created by the project constructor.
		/// </summary>
		private ApplicationContext m_appContext = null;

		/// <summary>
		/// Display names of the valid rule types, keyed by type. PopulateErrorList falls back to
		/// the enum's ToString for types missing here.
		/// </summary>
		private readonly Dictionary<FogTopologyRuleType, string> m_ruleTypeNames = new Dictionary<FogTopologyRuleType, string>();
		/// <summary>
		/// One fill symbol per valid rule type, used by ActiveViewEvents_AfterDraw; errors of types
		/// with no entry are not drawn.
		/// </summary>
		private readonly Dictionary<FogTopologyRuleType, ISymbol> m_ruleSymbols = new Dictionary<FogTopologyRuleType, ISymbol>();

		/// <summary>
		/// Binds TopologyErrorForGrid rows to dgvErrors and reports selection state; its Items list
		/// is replaced on every PopulateErrorList call.
		/// </summary>
		private TopologyErrorGridStrategy m_errorGridStrategy = null;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem cmiFlashFeatures;
		private System.Windows.Forms.ToolStripMenuItem cmiZoomTo;
		private System.Windows.Forms.ToolStripMenuItem cmiCheckErrors;
		private System.Windows.Forms.ToolStripMenuItem cmiUncheckErrors;
		private System.Windows.Forms.ToolStripMenuItem cmiFlashErrors;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripLabel lblShow;
		private System.Windows.Forms.ToolStripComboBox cmbErrorFilter;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripButton btnFlashFeatures;
		private System.Windows.Forms.ToolStripButton btnFlashErrors;
		private System.Windows.Forms.ToolStripButton btnZoomToErrors;
		private System.Windows.Forms.ToolStripStatusLabel lblErrorsCount;
		private System.Windows.Forms.ToolStripStatusLabel lblErrorsCountValue;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripLabel lblMethod;
		private System.Windows.Forms.ToolStripComboBox cmbAutoFixMethod;
		private System.Windows.Forms.ToolStripButton btnCheckErrors;
		private System.Windows.Forms.ToolStripButton btnUncheckErrors;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.DataGridView dgvErrors;
		private System.Windows.Forms.DataGridViewCheckBoxColumn colIsIncluded;
		private System.Windows.Forms.DataGridViewTextBoxColumn colRuleName;
		private System.Windows.Forms.DataGridViewTextBoxColumn colRuleType;
		private System.Windows.Forms.DataGridViewTextBoxColumn colAbsoluteProblemArea;
		private System.Windows.Forms.DataGridViewTextBoxColumn colRelativeProblemArea;
		private System.Windows.Forms.DataGridViewTextBoxColumn colFeatures;

	    /// <summary>
	    /// Sets up the grid only. Each BindToColumn pairs a column with the row property it shows,
	    /// and colIsIncluded is bound to IsIncluded, so ticking it writes straight into the error's
	    /// IsException flag.
	    /// </summary>
	    public FogCatchmentTopologyErrorViewer()
	    {
			InitializeComponent();

			this.DialogHelpCode = FogHelpCodes.CatchmentTopologyErrorViewer;

			colRuleName.HeaderText = Common.Properties.Resources.COLUMN_RULE_NAME;
			colRuleType.HeaderText = Common.Properties.Resources.COLUMN_RULE_TYPE;
			colAbsoluteProblemArea.HeaderText = Common.Properties.Resources.COLUMN_PROBLEM_AREA_ABSOLUTE_SIZE;
			colRelativeProblemArea.HeaderText = Common.Properties.Resources.COLUMN_PROBLEM_AREA_RELATIVE_SIZE;
			colFeatures.HeaderText = Common.Properties.Resources.COLUMN_FEATURES;

			m_errorGridStrategy = new TopologyErrorGridStrategy { DataGrid = dgvErrors };
			m_errorGridStrategy.BindToColumn<bool>(colIsIncluded, listItem => listItem.IsIncluded, new FogSpecialObjectTableBooleanColumn());
			m_errorGridStrategy.BindToColumn<string>(colRuleName, listItem => listItem.RuleName, new FogSpecialObjectTableStringColumn());
			m_errorGridStrategy.BindToColumn<string>(colRuleType, listItem => listItem.RuleTypeName, new FogSpecialObjectTableStringColumn());
			m_errorGridStrategy.BindToColumn<string>(colAbsoluteProblemArea, listItem => listItem.AbsoluteErrorArea, new FogSpecialObjectTableStringColumn());
			m_errorGridStrategy.BindToColumn<string>(colRelativeProblemArea, listItem => listItem.RelativeErrorArea, new FogSpecialObjectTableStringColumn());
			m_errorGridStrategy.BindToColumn<string>(colFeatures, listItem => listItem.Components, new FogSpecialObjectTableStringColumn());
	    }

	    /// <summary>
	    /// Requires a project. Fills the filter combo with an "all" entry followed by each valid
	    /// rule type, and gives every such type a display name and a map symbol.
	    /// </summary>
	    public FogCatchmentTopologyErrorViewer(ICalveNia project)
			: this()
        {
			if (project == null)
				throw new ArgumentNullException("project");

			m_project = project;

			m_appContext = new ApplicationContext(ConfigurationManager.Application);

			var ruleTypes = Topology.RuleTypesInfo.Where( ruleTypeInfo => ruleTypeInfo.IsValid ).ToList();

			// The first entry carries topolgyrule, which the rest of the dialog treats as "no
			// filter, show every error".
			var comboSource = new List<UiHelper<FogTopologyRuleType>> {
				new UiHelper<FogTopologyRuleType>
				{
					Name = Common.Properties.Resources.TOPOLOGY_ERROR_ALL,
					Value = FogTopologyRuleType.topolgyrule,
				}
			};

			// The ramp is sized to the rule-type count so each valid type takes the next colour
			// once, and Reset puts the enumerator before the first colour. For example, three
			// valid types give three colours, taken in the loop's order.
			var colorRamp = new PresetColorRampClass();
			colorRamp.Size = ruleTypes.Count();
			bool ok;
			colorRamp.CreateRamp(out ok);
			var ramps = colorRamp.Colors;
			ramps.Reset();

			foreach (IFogTopologyRuleTypeInfo ruleType in ruleTypes)
			{
				comboSource.Add(new UiHelper<FogTopologyRuleType>
				{
					Name = ruleType.Name,
					Value = ruleType.Type
				});
				// Add throws if two valid rule types share a Type, and so does the symbol Add
				// below.
				m_ruleTypeNames.Add(ruleType.Type, ruleType.Name);

				IColor aColor = ramps.Next();

				// A 45 degree line hatch spaced 5 units apart, with a dotted 1.5-wide outline,
				// both in the type's colour, so each rule type is told apart by colour on the map.
				ISymbol symbol = new LineFillSymbolClass
				{
					Separation = 5.0,
					Angle = 45.0,
					Color = aColor,
					Outline = new SimpleLineSymbolClass
					{
						Color = aColor,
						Style = esriSimpleLineStyle.esriSLSDot,
						Width = 1.5
					}
				};

				m_ruleSymbols.Add(ruleType.Type, symbol);
			}

			BindAutofixigMethodControl();

			// Display and value members are set before the data source, so items show Name and
			// SelectedValue yields the rule type.
			cmbErrorFilter.ComboBox.DisplayMember = "Name";
			cmbErrorFilter.ComboBox.ValueMember = "Value";
			cmbErrorFilter.ComboBox.DataSource = comboSource;
	    }

		/// <summary>
		/// This and the two properties below go through m_project and throw if it is null, which is
		/// why callers check it first.
		/// </summary>
		private IFogStructure Structure
		{
			get
			{
				return m_project.Structure;
			}
		}

		private IFogConfigurationManager ConfigurationManager
		{
			get
			{
				return m_project.ConfigurationManager;
			}
		}

		private IFogTopology Topology
		{
			get
			{
				return Structure.Topology;
			}
		}

		/// <summary>
		/// Lists every correction strategy of the topology by name. The selected one feeds
		/// GetRelativeAreaSize and is made active before fixing.
		/// </summary>
		private void BindAutofixigMethodControl()
		{
			var comboSource = Topology.ErrorCorrectionStrategies.Select( strategy => new UiHelper<IFogTopologyErrorCorrectionStrategy>
			{
				Name = strategy.Name,
				Value = strategy
			}).ToArray();

			cmbAutoFixMethod.ComboBox.DisplayMember = "Name";
			cmbAutoFixMethod.ComboBox.ValueMember = "Value";
			cmbAutoFixMethod.ComboBox.DataSource = comboSource;

			// The ComboBox inside a ToolStripComboBox may have no BindingContext yet, and without
			// one its data source is not turned into items, so the form's context is assigned.
			if (cmbAutoFixMethod.ComboBox.BindingContext == null)
			{
				cmbAutoFixMethod.ComboBox.BindingContext = this.BindingContext;
			}
		}

	    /// <summary>
	    /// Shows all errors. If the filter points at a specific rule type, moving it back to index
	    /// 0 raises SelectedIndexChanged, and ErrorFilterChanged repopulates and refreshes the map.
	    /// Otherwise the list is filled directly, because an unchanged index raises no event.
	    /// </summary>
	    public void PopulateErrorListIfRequired()
	    {
	        if (cmbErrorFilter.Items.Count > 0 && cmbErrorFilter.SelectedIndex > 0)
	        {
	            this.cmbErrorFilter.SelectedIndex = 0;
	        }
	        else
	        {
	            PopulateErrorList(FogTopologyRuleType.topolgyrule);
	        }
	    }

	    /// <summary>
	    /// Order matters here. The grid strategy is initialised and the combo handlers are attached
	    /// before the first fill, so PopulateErrorListIfRequired can rely on ErrorFilterChanged
	    /// firing.
	    /// </summary>
	    protected override void OnLoad(EventArgs e)
		{
			m_errorGridStrategy.Initialize();

			cmbAutoFixMethod.SelectedIndexChanged += AutoFixMethodChanged;
			cmbErrorFilter.SelectedIndexChanged += ErrorFilterChanged;

			this.PopulateErrorListIfRequired();

			// hook up events
			try
			{
				// Only a project-built dialog hooks the editor, project and draw events; Dispose
				// detaches the same set.
				if (m_project != null)
				{
					IFogExtension extension = ConfigurationManager.Extension;

                    // btnOK is disabled if not currently editing project
				    btnOK.Enabled = extension.Editor.IsEditingCurrentProject;

                    IFogEditorEvents editorEvents = extension.Editor.EditorEvents;
					editorEvents.OnStartEditing += EditorEvents_OnStartEditing;
					editorEvents.OnStopEditing += EditorEvents_OnStopEditing;

					extension.ProjectRepository.OnCurrentProjectChanged += ProjectRepository_OnCurrentProjectChanged;
					extension.ActiveViewEvents.AfterDraw += ActiveViewEvents_AfterDraw;
				}
			}
			catch (Exception)
			{
			}

			// A modal dialog closes through the CancelButton's DialogResult, but a modeless one
			// needs an explicit Close. Escape is therefore caught here, and KeyPreview lets the
			// form see the key before the focused control does.
			if (!this.Modal)
			{
				if (this.FormBorderStyle == FormBorderStyle.Sizable || this.FormBorderStyle == FormBorderStyle.SizableToolWindow)
					this.SizeGripStyle = SizeGripStyle.Show;

				this.KeyPreview = true;
				KeyDown += (o, kea) =>
				{
					// user cancel
					if (kea.KeyCode == Keys.Escape)
					{
						DialogResult = DialogResult.Cancel;
						Close();
						kea.Handled = true;
					}
				};
			}

            base.OnLoad(e);
		}

		/// <summary>
		/// Repaints the map graphics as the form closes, then hands focus back to the application's
		/// main window.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			RefreshMap();

			base.OnFormClosed(e);

			m_appContext.ActivateApplicationWindow();
		}

		/// <summary>
		/// Detaches every handler attached in OnLoad so the extension no longer calls into this
		/// disposed dialog. Clearing m_project also makes ActiveViewEvents_AfterDraw and
		/// btnOK_Click do nothing if they are still reached.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			try
			{
				if (m_project != null)
				{
					IFogExtension extension = ConfigurationManager.Extension;
					extension.ActiveViewEvents.AfterDraw -= ActiveViewEvents_AfterDraw;

					IFogEditorEvents editorEvents = extension.Editor.EditorEvents;
					editorEvents.OnStartEditing -= EditorEvents_OnStartEditing;
					editorEvents.OnStopEditing -= EditorEvents_OnStopEditing;

					extension.ProjectRepository.OnCurrentProjectChanged -= ProjectRepository_OnCurrentProjectChanged;
				}
			}
            catch (Exception)
			{
			}

			m_project = null;

			base.Dispose(disposing);
		}

		/// <summary>
		/// Falls back to topolgyrule (all types) whenever SelectedValue is not a rule type, for
		/// instance before the data source is bound or with nothing selected.
		/// </summary>
		private FogTopologyRuleType SelectedTopologyRuleType
		{
			get
			{
				if (cmbErrorFilter.ComboBox.SelectedValue is FogTopologyRuleType)
					return (FogTopologyRuleType)cmbErrorFilter.ComboBox.SelectedValue;

				return FogTopologyRuleType.topolgyrule;
			}
		}

		/// <summary>
		/// Returns null when the combo has no strategy selected. That null is passed to
		/// GetErrorFixingSuggestion and set as ActiveErrorCorrectionStrategy.
		/// </summary>
		private IFogTopologyErrorCorrectionStrategy SelectedTopologyErrorCorrectionStrategy
		{
			get
			{
				if (cmbAutoFixMethod.ComboBox != null && cmbAutoFixMethod.ComboBox.SelectedValue is IFogTopologyErrorCorrectionStrategy)
					return (IFogTopologyErrorCorrectionStrategy)cmbAutoFixMethod.ComboBox.SelectedValue;

				return null;
			}
		}

		/// <summary>
		/// Rebuilds the grid rows for the given rule type, or for every error when it is
		/// topolgyrule, then updates button states and the count label. Area, type name and feature
		/// texts are computed once here and stored on each row. Changing the strategy later
		/// therefore needs AutoFixMethodChanged to recompute the relative area.
		/// </summary>
		private void PopulateErrorList(FogTopologyRuleType filteringRuleType)
		{
			this.Cursor = Cursors.WaitCursor;
			try
			{
                List<TopologyErrorForGrid> items = new List<TopologyErrorForGrid>();
				// With no project, structure or topology the grid is emptied and the count shows
				// 0.
				if (m_project != null && Structure != null && Topology != null)
				{
					IEnumerable<IFogTopologyError> errors;
					if (filteringRuleType != FogTopologyRuleType.topolgyrule)
					{
						// Deferred filter; the foreach below evaluates it.
						errors = Topology.Errors.Where( errorRuleType => errorRuleType.Rule.Type == filteringRuleType );
					}
					else
					{
						errors = Topology.Errors;
					}

					StringBuilder sb = new StringBuilder();

					foreach (IFogTopologyError error in errors)
					{
						IFogTopologyRule rule = error.Rule;

						TopologyErrorForGrid topologyError = new TopologyErrorForGrid( error );
						items.Add( topologyError );

						topologyError.AbsoluteErrorArea = GetAbsoluteAreaSize(error);
						topologyError.RelativeErrorArea = GetRelativeAreaSize(error);

						string ruleName;
						// Rule types left out of the filter combo (not IsValid) show their enum
						// name instead.
						if (!m_ruleTypeNames.TryGetValue( rule.Type, out ruleName ))
							ruleName = rule.Type.ToString();

						topologyError.RuleTypeName = ruleName;

						// Builds a text like "ClassA: <ids>; ClassB: <ids>", with one group per
						// topology class. One builder is reused and cleared for each error.
						sb.Clear();
						foreach(var kvp in error.OidsGroupedByTopologyClass)
						{ 
							if (sb.Length > 0)
								sb.Append("; ");

							sb.AppendFormat(
								"{0}: {1}",
								FogTopologyFeatureClass.GetFeatureClassName(kvp.Key),
								FogQueryConstructor.CreateCommaSeparatedList( kvp )
							);
						}
						topologyError.Components = sb.ToString();
					}
				}

				m_errorGridStrategy.Items = items;
				m_errorGridStrategy.UpdateValues();

				CheckMenuItemsEnabled();
				lblErrorsCountValue.Text = items.Count.ToString();
			}
			finally
			{
				// The finally block restores the cursor even when building a row throws.
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Returns the area of an areal error shape, measured in the structure's calculation
		/// spatial reference and formatted with two decimals. For example, -1234.567 becomes
		/// "1234.57" in the culture's decimal format. Non-areal shapes give the NA text. Projecting
		/// a copy keeps the error's own shape in its original reference.
		/// </summary>
		private string GetAbsoluteAreaSize(IFogTopologyError topologyError)
		{
			if (topologyError.Shape is IArea)
			{
				IGeometry shapeCopy = topologyError.Shape.CreateCopy();

				// convert to calculation SRef
				IArea area = GeometryUtils.Project( shapeCopy, m_project.Structure.CalculationSpatialReference ) as IArea;

				return Math.Abs(area.Area).ToString("F2");
			}

			return Resources.NA;
		}

		/// <summary>
		/// Asks the error for a fixing suggestion under the currently selected strategy and shows
		/// its area relative to the greatest recipient with two decimals; for example, 0.456
		/// becomes "0.46". A missing suggestion, or a NaN or infinite ratio, shows NA.
		/// </summary>
		private string GetRelativeAreaSize(IFogTopologyError topologyError)
		{
			IFogTopologyErrorFixingInfo fixingSuggestion = topologyError.GetErrorFixingSuggestion(SelectedTopologyErrorCorrectionStrategy);
			if (fixingSuggestion != null &&
				!double.IsNaN(fixingSuggestion.AreaRelativeToGreatestRecipient) &&
				!double.IsInfinity(fixingSuggestion.AreaRelativeToGreatestRecipient))
				return fixingSuggestion.AreaRelativeToGreatestRecipient.ToString("F2");

			return Resources.NA;
		}

		/// <summary>
		/// Requests a redraw of the active view's graphics phase only. It is called after selection
		/// and list changes so the highlight follows the current rows.
		/// </summary>
		private void RefreshMap()
		{
			m_appContext.ActiveView.PartialRefresh(ESRI.ArcGIS.Carto.esriViewDrawPhase.esriViewGraphics, null, null);
		}

		/// <summary>
		/// Flash, zoom and all context-menu items need a selected row. The toolbar check and
		/// uncheck buttons only need rows, because with fewer than two rows selected they act on
		/// every row.
		/// </summary>
		private void CheckMenuItemsEnabled()
		{
			bool atLeastOneItemSelected = m_errorGridStrategy.HasSelectedItems;

			btnFlashFeatures.Enabled = btnFlashErrors.Enabled = btnZoomToErrors.Enabled = atLeastOneItemSelected;
            btnUncheckErrors.Enabled = btnCheckErrors.Enabled = m_errorGridStrategy.AllRowCount > 0;

			cmiFlashErrors.Enabled = cmiFlashFeatures.Enabled = cmiZoomTo.Enabled = cmiCheckErrors.Enabled = cmiUncheckErrors.Enabled = atLeastOneItemSelected;
        }

		#region Events

		/// <summary>
		/// OK runs fixes, so it is enabled only while the current project is being edited. These
		/// two handlers track editing changes after OnLoad sets the initial state.
		/// </summary>
		private void EditorEvents_OnStartEditing()
		{
			btnOK.Enabled = true;
		}
		private void EditorEvents_OnStopEditing(bool save)
		{
			btnOK.Enabled = false;
		}

		/// <summary>
		/// A modeless viewer closes when the current project changes; a modal one stays open.
		/// </summary>
		private void ProjectRepository_OnCurrentProjectChanged()
		{
			if (!this.Modal)
			{
				DialogResult = DialogResult.Cancel;
				Close();
			}
		}

		/// <summary>
		/// Paints the selected errors in the foreground phase, grouped by rule type so each group
		/// sets its symbol once. Null or empty shapes are skipped. Every shape is copied before
		/// projection into the map's spatial reference, so the errors' own geometry is left
		/// untouched. With no selection or no project nothing is drawn.
		/// </summary>
		private void ActiveViewEvents_AfterDraw(IDisplay display, esriViewDrawPhase phase)
		{
			if ((phase == esriViewDrawPhase.esriViewForeground) &&
                m_project != null &&
				m_errorGridStrategy.HasSelectedItems )
			{
				// obtain shapes from the selected errors and group them by rule type;
				// each group will be rendered with its dedicated symbol
				var selectedErrorShapesByRuleType = from item in m_errorGridStrategy.SelectedItems
													let error = item.InnerError
													where error != null && !error.Shape.IsNullOrEmpty()
													group error.Shape.CreateCopy() by error.Rule.Type into shapesByRuleType
													select shapesByRuleType;

                foreach (var shapesByRuleType in selectedErrorShapesByRuleType)
                {
                    ISymbol symbol;
                    if (m_ruleSymbols.TryGetValue(shapesByRuleType.Key, out symbol))
                    {
                        display.SetSymbol(symbol);
                        foreach (IPolygon polygon in shapesByRuleType)
                        {
                            GeometryUtils.Project(polygon, m_appContext.DefaultMapContext.Map.SpatialReference);
                            display.DrawPolygon(polygon);
                        }
                    }
                }
            }
		}

		#region OK and Cancel buttons

		/// <summary>
		/// In a modal dialog the button's DialogResult closes the form itself, so only the modeless
		/// case closes here.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			if (!this.Modal)
			{
                DialogResult = DialogResult.Cancel;
				Close();
			}
		}

		/// <summary>
		/// Makes the chosen strategy active, then fixes either every topology error (filter on
		/// "all") or only the listed errors of the selected type that are not exceptions, that is,
		/// rows left checked. An aborted operation is shown as information and any other failure as
		/// an error. The list is rebuilt after the attempt either way.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			if (m_project == null)
				return;

			try
			{
				Topology.ActiveErrorCorrectionStrategy = SelectedTopologyErrorCorrectionStrategy;

				var selectedRuleType = SelectedTopologyRuleType;
				if (selectedRuleType == FogTopologyRuleType.topolgyrule)
				{
					Topology.FixTopologyErrors();
				}
				else
				{
                    var errors =
                        m_errorGridStrategy.Items.Select(item => new
                            {
                                item,
                                item.InnerError
                            })
                            .Where(a => !a.InnerError.IsException && a.InnerError.Rule.Type == selectedRuleType)
                            .Select(a => a.InnerError);

					Topology.FixTopologyErrors(errors);
				}

			}
            catch (OperationAbortedException ex)
			{
				m_appContext.ShowInfoMessage(ex.Message);
			}
			catch (Exception ex)
			{
				m_appContext.ShowErrorMessage(Common.Properties.Resources.ERROR_ABORTS_OPERATION + Environment.NewLine + ex);
			}
			finally
			{
				ErrorFilterChanged(cmbErrorFilter, EventArgs.Empty);
			}
		}

		private void HelpClick(object sender, EventArgs e)
		{
			ShowHelp();
		}

		#endregion

		/// <summary>
		/// Rebuilds the list for the newly selected rule type and refreshes the map so the
		/// highlight matches the new rows.
		/// </summary>
		private void ErrorFilterChanged(object sender, EventArgs e)
		{
			PopulateErrorList(SelectedTopologyRuleType);
			RefreshMap();
		}

		/// <summary>
		/// Only the relative area depends on the strategy, so just that text is recomputed for the
		/// existing rows before the grid is refreshed.
		/// </summary>
		private void AutoFixMethodChanged(object sender, EventArgs e)
		{
			foreach (TopologyErrorForGrid errorItem in m_errorGridStrategy.Items)
			{
				IFogTopologyError error = errorItem.InnerError;
				errorItem.RelativeErrorArea = GetRelativeAreaSize(error);
			}
			m_errorGridStrategy.UpdateValues();
		}

		/// <summary>
		/// Flashes the features involved in the selected errors. OIDs are merged per feature class
		/// into sets, so a feature shared by several errors is fetched once. Each class is then
		/// queried for those OIDs within the current map extent, so features outside the visible
		/// area are not flashed.
		/// </summary>
		private void FlashFeaturesClick(object sender, EventArgs e)
		{
			var errors = from item in m_errorGridStrategy.SelectedItems
						 select new
						 {
							 item = item,
							 error = item.InnerError
						 }
						 into r
						 where r.error != null
						 select r.error;

			var featureClasses = new Dictionary<IFeatureClass, HashSet<int>>();
			foreach (IFogTopologyError error in errors)
			{
				foreach (var featureClassAndOids in error.OidsGroupedByTopologyClass)
				{
					HashSet<int> featureIds;
					if (!featureClasses.TryGetValue( featureClassAndOids.Key.FeatureClass, out featureIds ))
					{
						featureClasses[featureClassAndOids.Key.FeatureClass] = featureIds = new HashSet<int>();
					}

					featureIds.UnionWith( featureClassAndOids );
				}
			}

			if (featureClasses.Count > 0)
			{
				ISpatialReference srProject = m_appContext.DefaultMapContext.Map.SpatialReference;
				var geometries = new GeometryBagClass() {SpatialReference = srProject};

				foreach(KeyValuePair<IFeatureClass, HashSet<int>> kvp in featureClasses)
				{ 
					IFeatureClass featureClass = kvp.Key;
					var featureIds = kvp.Value;

					// The map extent is copied and projected into the feature class's reference so
					// the spatial filter compares like with like, while the map's own extent stays
					// unchanged.
					IGeometry envelope = m_appContext.DefaultMapContext.Extent.CreateCopy();
					GeometryUtils.Project( envelope, featureClass );

					var filter = GdbUtils.CreateSpatialFilter(
						FogQueryConstructor.MakeFieldsList( featureClass.OIDFieldName, featureClass.ShapeFieldName ), 
						FogQueryConstructor.OidInList( (ITable)featureClass, featureIds ), 
						envelope, featureClass.ShapeFieldName, 
						esriSpatialRelEnum.esriSpatialRelIntersects 
					);
					using (var featureCursor = FOGCursor.MakeSearchCursor(featureClass, filter, true))
					{
						foreach (IFeature feature in featureCursor.Features)
						{
							// Each shape is projected into the map's reference to match the bag's
							// reference.
							IGeometry featureGeom = GeometryUtils.Project( feature.ShapeCopy, srProject );
							geometries.AddGeometry(featureGeom, ref GeometryUtils.Missing, ref GeometryUtils.Missing);
						}
					}
					// The filter is released only after the cursor block has finished reading with
					// it.
					CommonUtils.ReleaseComObject(filter);
				}

				// Nothing is flashed when no feature was found within the extent.
				if (geometries.GeometryCount > 0)
				{
					m_appContext.DefaultMapContext.FlashGeometry(geometries as IGeometry, 300);
				}
			}
		}

		/// <summary>
		/// Flashes the selected errors' own shapes, copied and projected into the map reference.
		/// Rows whose shape is null or empty are left out, and nothing flashes if none remain.
		/// </summary>
		private void FlashErrorsClick(object sender, EventArgs e)
		{
			ISpatialReference mapSpatialRef = m_appContext.DefaultMapContext.Map.SpatialReference;

			var errorShapes = from item in this.m_errorGridStrategy.SelectedItems
							let error = item.InnerError
							where error != null && !error.Shape.IsNullOrEmpty()
							select GeometryUtils.Project(error.Shape.CreateCopy(), mapSpatialRef);

            var geometries = new GeometryBagClass() {SpatialReference = mapSpatialRef};

            foreach (IGeometry geometry in errorShapes)
                geometries.AddGeometry(geometry, ref GeometryUtils.Missing, ref GeometryUtils.Missing);

            if (geometries.GeometryCount > 0)
            {
                m_appContext.DefaultMapContext.FlashGeometry(geometries as IGeometry, 300);
            }
		}

        /// <summary>
        /// Zooms to the combined envelope of the selected error shapes, enlarged by a ratio of 2
        /// about its centre, so a 100 by 50 envelope becomes 200 by 100. With no usable shape the
        /// extent is left as it is.
        /// </summary>
        private void ZoomToErrorsClick(object sender, EventArgs e)
		{
			ISpatialReference mapSpatialRef = m_appContext.DefaultMapContext.Map.SpatialReference;

			var geometries = from item in m_errorGridStrategy.SelectedItems
							 let error = item.InnerError
							 where error != null && !error.Shape.IsNullOrEmpty()
							 select GeometryUtils.Project(error.Shape.CreateCopy(), mapSpatialRef);

			var geometryBag = new GeometryBagClass() {SpatialReference = mapSpatialRef};
			foreach (IGeometry geometry in geometries)
				geometryBag.AddGeometry(geometry, ref GeometryUtils.Missing, ref GeometryUtils.Missing);

			if (geometryBag.GeometryCount > 0)
			{
				IGeometry geom = geometryBag as IGeometry;
				IEnvelope extent = geom.Envelope;
				extent.Expand(2, 2, true);

				m_appContext.DefaultMapContext.Extent = extent;
				m_appContext.ActiveView.Refresh();
			}
		}

		/// <summary>
		/// With two or more rows selected, only those are checked; with one or none, every listed
		/// row is, which is why the toolbar button stays usable without a selection. The items are
		/// copied to a list first so the set being changed is fixed before any IsIncluded write.
		/// </summary>
		private void CheckErrorsClick(object sender, EventArgs e)
		{
			IEnumerable<TopologyErrorForGrid> items = m_errorGridStrategy.HasMultipleSelectedItems
				? m_errorGridStrategy.SelectedItems
				: m_errorGridStrategy.Items;

			items = items.ToList();

			foreach (TopologyErrorForGrid errorsListItem in items)
			{
				errorsListItem.IsIncluded = true;
			}

			m_errorGridStrategy.UpdateValues();
		}
		/// <summary>
		/// Mirrors CheckErrorsClick but clears IsIncluded. This marks the underlying errors as
		/// exceptions, which btnOK_Click skips for a filtered fix.
		/// </summary>
		private void UncheckErrorsClick(object sender, EventArgs e)
		{
			IEnumerable<TopologyErrorForGrid> items = m_errorGridStrategy.HasMultipleSelectedItems
				? m_errorGridStrategy.SelectedItems
				: m_errorGridStrategy.Items;

			items = items.ToList();

			foreach (TopologyErrorForGrid errorsListItem in items)
			{
				errorsListItem.IsIncluded = false;
			}

			m_errorGridStrategy.UpdateValues();
		}

		/// <summary>
		/// Ctrl+A selects every row, and SelectionChanged then highlights all listed errors on the
		/// map.
		/// </summary>
		private void FogCatchmentTopologyErrorViewer_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.A)
			{
				dgvErrors.SelectAll();
			}
		}

		/// <summary>
		/// Keeps the map highlight and the enabled commands in step with the selected rows.
		/// </summary>
		private void dgvErrors_SelectionChanged(object sender, EventArgs e)
		{
			RefreshMap();
			CheckMenuItemsEnabled();
		}
		#endregion

		/// <summary>
		/// Designer layout. Toolbar buttons and context-menu items share the same click handlers,
		/// and btnCancel doubles as the form's CancelButton. Full-row selection makes the grid's
		/// selected rows the basis of HasSelectedItems.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FogCatchmentTopologyErrorViewer));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.cmiFlashErrors = new System.Windows.Forms.ToolStripMenuItem();
			this.cmiFlashFeatures = new System.Windows.Forms.ToolStripMenuItem();
			this.cmiZoomTo = new System.Windows.Forms.ToolStripMenuItem();
			this.cmiCheckErrors = new System.Windows.Forms.ToolStripMenuItem();
			this.cmiUncheckErrors = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.lblShow = new System.Windows.Forms.ToolStripLabel();
			this.cmbErrorFilter = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnFlashFeatures = new System.Windows.Forms.ToolStripButton();
			this.btnFlashErrors = new System.Windows.Forms.ToolStripButton();
			this.btnZoomToErrors = new System.Windows.Forms.ToolStripButton();
			this.btnCheckErrors = new System.Windows.Forms.ToolStripButton();
			this.btnUncheckErrors = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.lblMethod = new System.Windows.Forms.ToolStripLabel();
			this.cmbAutoFixMethod = new System.Windows.Forms.ToolStripComboBox();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.lblErrorsCount = new System.Windows.Forms.ToolStripStatusLabel();
			this.lblErrorsCountValue = new System.Windows.Forms.ToolStripStatusLabel();
			this.btnHelp = new System.Windows.Forms.Button();
			this.dgvErrors = new System.Windows.Forms.DataGridView();
			this.colIsIncluded = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.colRuleName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colRuleType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colAbsoluteProblemArea = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colRelativeProblemArea = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colFeatures = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.contextMenuStrip1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvErrors)).BeginInit();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.CausesValidation = false;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.cmiFlashErrors,
				this.cmiFlashFeatures,
				this.cmiZoomTo,
				this.cmiCheckErrors,
				this.cmiUncheckErrors});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
			// 
			// cmiFlashErrors
			// 
			resources.ApplyResources(this.cmiFlashErrors, "cmiFlashErrors");
			this.cmiFlashErrors.Name = "cmiFlashErrors";
			this.cmiFlashErrors.Click += new System.EventHandler(this.FlashErrorsClick);
			// 
			// cmiFlashFeatures
			// 
			resources.ApplyResources(this.cmiFlashFeatures, "cmiFlashFeatures");
			this.cmiFlashFeatures.Name = "cmiFlashFeatures";
			this.cmiFlashFeatures.Click += new System.EventHandler(this.FlashFeaturesClick);
			// 
			// cmiZoomTo
			// 
			resources.ApplyResources(this.cmiZoomTo, "cmiZoomTo");
			this.cmiZoomTo.Name = "cmiZoomTo";
			this.cmiZoomTo.Click += new System.EventHandler(this.ZoomToErrorsClick);
			// 
			// cmiCheckErrors
			// 
			resources.ApplyResources(this.cmiCheckErrors, "cmiCheckErrors");
			this.cmiCheckErrors.Name = "cmiCheckErrors";
			this.cmiCheckErrors.Click += new System.EventHandler(this.CheckErrorsClick);
			// 
			// cmiUncheckErrors
			// 
			resources.ApplyResources(this.cmiUncheckErrors, "cmiUncheckErrors");
			this.cmiUncheckErrors.Name = "cmiUncheckErrors";
			this.cmiUncheckErrors.Click += new System.EventHandler(this.UncheckErrorsClick);
			// 
			// toolStrip1
			// 
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.lblShow,
				this.cmbErrorFilter,
				this.toolStripSeparator1,
				this.btnFlashFeatures,
				this.btnFlashErrors,
				this.btnZoomToErrors,
				this.btnCheckErrors,
				this.btnUncheckErrors,
				this.toolStripSeparator2,
				this.lblMethod,
				this.cmbAutoFixMethod});
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Name = "toolStrip1";
			// 
			// lblShow
			// 
			this.lblShow.Name = "lblShow";
			resources.ApplyResources(this.lblShow, "lblShow");
			// 
			// cmbErrorFilter
			// 
			this.cmbErrorFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbErrorFilter.Name = "cmbErrorFilter";
			resources.ApplyResources(this.cmbErrorFilter, "cmbErrorFilter");
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// btnFlashFeatures
			// 
			this.btnFlashFeatures.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnFlashFeatures, "btnFlashFeatures");
			this.btnFlashFeatures.Name = "btnFlashFeatures";
			this.btnFlashFeatures.Click += new System.EventHandler(this.FlashFeaturesClick);
			// 
			// btnFlashErrors
			// 
			this.btnFlashErrors.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnFlashErrors, "btnFlashErrors");
			this.btnFlashErrors.Name = "btnFlashErrors";
			this.btnFlashErrors.Click += new System.EventHandler(this.FlashErrorsClick);
			// 
			// btnZoomToErrors
			// 
			this.btnZoomToErrors.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnZoomToErrors, "btnZoomToErrors");
			this.btnZoomToErrors.Name = "btnZoomToErrors";
			this.btnZoomToErrors.Click += new System.EventHandler(this.ZoomToErrorsClick);
			// 
			// btnCheckErrors
			// 
			this.btnCheckErrors.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnCheckErrors, "btnCheckErrors");
			this.btnCheckErrors.Name = "btnCheckErrors";
			this.btnCheckErrors.Click += new System.EventHandler(this.CheckErrorsClick);
			// 
			// btnUncheckErrors
			// 
			this.btnUncheckErrors.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnUncheckErrors, "btnUncheckErrors");
			this.btnUncheckErrors.Name = "btnUncheckErrors";
			this.btnUncheckErrors.Click += new System.EventHandler(this.UncheckErrorsClick);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// lblMethod
			// 
			this.lblMethod.Name = "lblMethod";
			resources.ApplyResources(this.lblMethod, "lblMethod");
			// 
			// cmbAutoFixMethod
			// 
			this.cmbAutoFixMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAutoFixMethod.Name = "cmbAutoFixMethod";
			resources.ApplyResources(this.cmbAutoFixMethod, "cmbAutoFixMethod");
			// 
			// statusStrip1
			// 
			this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.lblErrorsCount,
				this.lblErrorsCountValue});
			resources.ApplyResources(this.statusStrip1, "statusStrip1");
			this.statusStrip1.Name = "statusStrip1";
			// 
			// lblErrorsCount
			// 
			this.lblErrorsCount.Name = "lblErrorsCount";
			resources.ApplyResources(this.lblErrorsCount, "lblErrorsCount");
			// 
			// lblErrorsCountValue
			// 
			this.lblErrorsCountValue.Name = "lblErrorsCountValue";
			resources.ApplyResources(this.lblErrorsCountValue, "lblErrorsCountValue");
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.CausesValidation = false;
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.HelpClick);
			// 
			// dgvErrors
			// 
			this.dgvErrors.AllowUserToAddRows = false;
			this.dgvErrors.AllowUserToDeleteRows = false;
			resources.ApplyResources(this.dgvErrors, "dgvErrors");
			this.dgvErrors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvErrors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.colIsIncluded,
				this.colRuleName,
				this.colRuleType,
				this.colAbsoluteProblemArea,
				this.colRelativeProblemArea,
				this.colFeatures});
			this.dgvErrors.Name = "dgvErrors";
			this.dgvErrors.RowHeadersVisible = false;
			this.dgvErrors.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvErrors.SelectionChanged += new System.EventHandler(this.dgvErrors_SelectionChanged);
			// 
			// colIsIncluded
			// 
			this.colIsIncluded.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colIsIncluded.FillWeight = 20F;
			resources.ApplyResources(this.colIsIncluded, "colIsIncluded");
			this.colIsIncluded.Name = "colIsIncluded";
			// 
			// colRuleName
			// 
			this.colRuleName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colRuleName.FillWeight = 50F;
			resources.ApplyResources(this.colRuleName, "colRuleName");
			this.colRuleName.Name = "colRuleName";
			this.colRuleName.ReadOnly = true;
			this.colRuleName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.colRuleName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// colRuleType
			// 
			this.colRuleType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colRuleType.FillWeight = 40F;
			resources.ApplyResources(this.colRuleType, "colRuleType");
			this.colRuleType.Name = "colRuleType";
			this.colRuleType.ReadOnly = true;
			// 
			// colAbsoluteProblemArea
			// 
			this.colAbsoluteProblemArea.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.colAbsoluteProblemArea, "colAbsoluteProblemArea");
			this.colAbsoluteProblemArea.Name = "colAbsoluteProblemArea";
			this.colAbsoluteProblemArea.ReadOnly = true;
			// 
			// colRelativeProblemArea
			// 
			this.colRelativeProblemArea.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colRelativeProblemArea.FillWeight = 70F;
			resources.ApplyResources(this.colRelativeProblemArea, "colRelativeProblemArea");
			this.colRelativeProblemArea.Name = "colRelativeProblemArea";
			this.colRelativeProblemArea.ReadOnly = true;
			// 
			// colFeatures
			// 
			this.colFeatures.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colFeatures.FillWeight = 120F;
			resources.ApplyResources(this.colFeatures, "colFeatures");
			this.colFeatures.Name = "colFeatures";
			this.colFeatures.ReadOnly = true;
			// 
			// FogCatchmentTopologyErrorViewer
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.CancelButton = this.btnCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.dgvErrors);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Name = "FogCatchmentTopologyErrorViewer";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FogCatchmentTopologyErrorViewer_KeyDown);
			this.contextMenuStrip1.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvErrors)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

        /// <summary>
        /// IComparer for ListView items. It compares the SortColumn sub-item texts with a
        /// per-column comparison if one was added, otherwise with a current-culture,
        /// case-insensitive compare, then applies Order. For example, "b" against "A" by default is
        /// positive, so ascending puts "A" first and descending flips the sign.
        /// </summary>
        private sealed class ListViewColumnSorter : IComparer
		{
			private readonly StringComparer m_defaultComparer = StringComparer.CurrentCultureIgnoreCase;
			private readonly Dictionary<int, Comparison<string>> m_comparisons = new Dictionary<int, Comparison<string>>();

			public int SortColumn{get;set;}
			public SortOrder Order { get; set; }

			/// <summary>
			/// A later call for the same column replaces the earlier comparison; negative indexes
			/// and null comparisons are rejected.
			/// </summary>
			public void AddComparison(int columnIndex, Comparison<string> comparison)
			{
				if (columnIndex < 0)
					throw new ArgumentOutOfRangeException("columnIndex");
				if (comparison == null)
					throw new ArgumentNullException("comparison");

				m_comparisons[columnIndex] = comparison;
			}

			public int Compare(object x, object y)
			{
				var itemX = (ListViewItem) x;
				var itemY = (ListViewItem) y;

				int comparison;
				Comparison<string> specificComparison;
				if (m_comparisons.TryGetValue(SortColumn, out specificComparison)
					&& specificComparison != null)
				{
					comparison = specificComparison(itemX.SubItems[SortColumn].Text, itemY.SubItems[SortColumn].Text);
				}
				else
				{
					comparison = m_defaultComparer.Compare(itemX.SubItems[SortColumn].Text, itemY.SubItems[SortColumn].Text);
				}

				if (Order == SortOrder.Ascending)
				{
					return comparison;
				}
				if (Order == SortOrder.Descending)
				{
					return -comparison;
				}
				else
				{
					return 0; // preserve previous order
				}
			}
		}

		/// <summary>
		/// Name-value pair for combo data sources. ToString returns Name so the item still shows
		/// its name where DisplayMember is not applied.
		/// </summary>
		private class UiHelper<T>
		{
			public string Name { get; set; }
			public T Value { get; set; }

			public override string ToString()
			{
				return Name;
			}
		}

		/// <summary>
		/// Grid row wrapping one topology error. IsIncluded and RuleName read the error live, and
		/// writing IsIncluded sets the error's IsException, so the check box edits the topology
		/// data itself. The dialog fills in the other texts.
		/// </summary>
		private class TopologyErrorForGrid
		{
			public TopologyErrorForGrid(IFogTopologyError error)
			{
				if (error == null)
					throw new ArgumentNullException("error");

				InnerError = error;
			}

			/// <summary>
			/// The copy shares the prototype's InnerError rather than duplicating the error.
			/// </summary>
			public TopologyErrorForGrid(TopologyErrorForGrid prototype)
			{
				if (prototype == null)
					throw new ArgumentNullException("prototype");

				InnerError = prototype.InnerError;
			}

			public IFogTopologyError InnerError
			{
				get;
				private set;
			}

			public bool IsIncluded
			{
				get
				{
					return !InnerError.IsException;
				}
				set
				{
					InnerError.IsException = !value;
				}
			}

			public string RuleName
			{
				get
				{
					return InnerError.Rule.Name;
				}
			}

			public string RuleTypeName
			{
				get;
				set;
			}

			public string AbsoluteErrorArea
			{
				get; set;
			}

			public string RelativeErrorArea
			{
				get; set;
			}

			public string Components
			{
				get; set;
			}
		}

		/// <summary>
		/// Grid strategy whose Items list is the one PopulateErrorList assigns. It hands that list
		/// to the base as the original values and supplies row copies through the copy constructor.
		/// Its selection checks read the grid's selected rows directly.
		/// </summary>
		private class TopologyErrorGridStrategy : ListDataGridViewStrategy<TopologyErrorForGrid>
		{
			public IList<TopologyErrorForGrid> Items
			{
				get; set;
			}

			protected override TopologyErrorForGrid CreateCopy(TopologyErrorForGrid item)
			{
				return new TopologyErrorForGrid( item );
			}

			protected override IList<TopologyErrorForGrid> OriginalValuesList
			{
				get { return Items; }
			}

			public bool HasSelectedItems
			{
				get
				{
					return DataGrid.SelectedRows.Count > 0;
				}
			}

			public bool HasMultipleSelectedItems
			{
				get
				{
					return DataGrid.SelectedRows.Count > 1;
				}
			}
		}
	}
}
