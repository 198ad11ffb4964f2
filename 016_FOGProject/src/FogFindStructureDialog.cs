/*
 * Searches the current project's pipe or manhole feature class for features whose ID field
 * contains the typed text, lists the matches, and lets the user select, deselect or zoom to the
 * chosen ones in ArcMap. Find turns the text into a SQL LIKE clause built with the workspace's own
 * wildcard and UPPER function, then reads each matching row's OID and ID into the list box. The
 * toolbar buttons and the list's keyboard shortcuts act on the list's selected OIDs against
 * m_currentElement, which is captured when Find runs. The dialog closes itself when the current
 * project changes, and on close it unsubscribes and hands focus back to the application window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project
{
    public class FogFindStructureDialog
        : StandardApplicationDialog
    {
        /// <summary>
        /// Supplies the project repository and the application; cleared on close after the
        /// project-changed handler is removed.
        /// </summary>
        private IFogExtension m_extension;
        /// <summary>
        /// Wraps the application for map selection, extent changes and reactivating the main window
        /// on close.
        /// </summary>
        private readonly ApplicationContext m_appContext;
        /// <summary>
        /// Element whose feature class produced the current results; select, deselect and zoom use
        /// it, not the combo's current choice, so they stay on the searched class after the combo
        /// changes.
        /// </summary>
        private IFogElement m_currentElement;

        public FogFindStructureDialog(IFogExtension extension)
        {
            m_extension = extension;
            InitializeComponent();
            m_extension.ProjectRepository.OnCurrentProjectChanged += ProjectRepository_OnCurrentProjectChanged;
            Text = Resources.CAPTION_FIND_STRUCTURE_DIALOG;
            m_appContext = new ApplicationContext(m_extension.Application);
            DialogHelpCode = FogHelpCodes.FogFindStructureDialog;
        }

        #region Properties

        /// <summary>
        /// Maps the combo's selected object group back to the structure element with the same group
        /// name; null when nothing is selected or the item is not an IFogObjectGroup.
        /// </summary>
        protected IFogElement SelectedElement
        {
            get
            {
                var selFogObjectGroup = m_cbItemToSearchFor.SelectedItem as IFogObjectGroup;

                return selFogObjectGroup != null
                    ? m_extension.ProjectRepository.CurrentProject.Structure[selFogObjectGroup.GroupName]
                    : null;
            }
        }

        /// <summary>
        /// Lazily yields the OIDs of the highlighted results; each enumeration reads the list
        /// selection as it is at that moment.
        /// </summary>
        private IEnumerable<int> SelectedOids
        {
            get
            {
                foreach (ListItem item in m_lstResult.SelectedItems)
                {
                    yield return item.OID;
                }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The held elements belong to the old project, so the dialog closes rather than act on
        /// them.
        /// </summary>
        private void ProjectRepository_OnCurrentProjectChanged()
        {
            Close();
        }

        #region Controls

        /// <summary>
        /// The status line is rewritten in both branches; after the empty-text error the list is
        /// not cleared, so it reports the previous result count.
        /// </summary>
        private void m_btnFind_Click(object sender, EventArgs e)
        {
            if (m_txtID.TextLength == 0)
            {
                CommonUtils.ShowErrorMessage(this, Resources.ERROR_TYPE_ANY_ID);
            }
            else
            {
                m_lstResult.Items.Clear();
                // Buttons stay off until a result is selected; FindFeatures selects the first
                // match, which raises SelectedIndexChanged and turns them back on.
                SetToolstripButtonEnabledState(false);
                m_currentElement = SelectedElement;
                FindFeatures(m_currentElement);
            }

            lblStatus.Text = m_lstResult.Items.Count == 0
                                   ? Resources.NO_FEATURES_FOUND
                                   : string.Format(Resources.N_FEATURES_FOUND_TEMPLATE, m_lstResult.Items.Count);
        }

        private void m_tsbSelect_Click(object sender, EventArgs e)
        {
            SelectFeatures(m_currentElement);
        }

        private void m_tsbDeselect_Click(object sender, EventArgs e)
        {
            DeselectFeatures(m_currentElement);
        }

        private void m_tsbZoomTo_Click(object sender, EventArgs e)
        {
            ZoomToFeatures(m_currentElement);
        }

        private void m_lstResult_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Select, deselect and zoom are usable only while at least one result is highlighted.
            SetToolstripButtonEnabledState(m_lstResult.SelectedItems.Count > 0);
        }

        private void SetToolstripButtonEnabledState(bool enabled)
        {
            m_tsbSelect.Enabled = m_tsbDeselect.Enabled = m_tsbZoomTo.Enabled = enabled;
        }

        private void m_txtID_TextChanged(object sender, EventArgs e)
        {
            // Find is usable only while the ID box has text.
            m_btnFind.Enabled = m_txtID.TextLength > 0;
        }

        private void m_txtID_KeyDown(object sender, KeyEventArgs e)
        {
        	if (e.Handled)
        	{
        		return;
        	}

            // Enter in the ID box runs Find as if the button were clicked.
            if (e.KeyCode == Keys.Return)
        	{
        		e.Handled = true;
        		m_btnFind.PerformClick();
        	}
        }

        private void m_lstResult_KeyDown(object sender, KeyEventArgs e)
        {
        	if (e.Handled)
        	{
        		return;
        	}

            // KeyData checks the exact combination, so Ctrl+Shift+S does not match; KeyCode
            // ignores modifiers, so Shift+Enter still selects. Ctrl+U or Delete deselects, Ctrl+Z
            // or Space zooms, Ctrl+A highlights every result.
            if (e.KeyData == (Keys.S | Keys.Control) || e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                m_tsbSelect.PerformClick();
                return;
            }

            if (e.KeyData == (Keys.U | Keys.Control) || e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                m_tsbDeselect.PerformClick();
                return;
            }

            if (e.KeyData == (Keys.Z | Keys.Control) || e.KeyCode == Keys.Space)
            {
                e.Handled = true;
                m_tsbZoomTo.PerformClick();
                return;
            }

            if (e.KeyData == (Keys.A | Keys.Control))
			{
				e.Handled = true;

				// Redraw is suspended while each item is selected one at a time.
				m_lstResult.BeginUpdate();
				for (int i = 0; i < m_lstResult.Items.Count; i++)
				{
					m_lstResult.SetSelected(i, true);
				}

				m_lstResult.EndUpdate();
			}
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        #endregion

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            var project = m_extension.ProjectRepository.CurrentProject;

            // Only pipes and manholes are offered; the combo shows each group's TabTitle property.
            IFogObjectGroup[] items =
                {
                    project.Structure[StructureConstants.Pipes.ELEMENT_NAME].FogObjectGroup,
                    project.Structure[StructureConstants.Manholes.ELEMENT_NAME].FogObjectGroup,
                };

            m_cbItemToSearchFor.DataSource = items;
            m_cbItemToSearchFor.DisplayMember = "TabTitle";
            // Captured here so the toolbar actions have an element before the first Find.
            m_currentElement = SelectedElement;
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // Every activation puts the cursor back in the ID box.
            m_txtID.Focus();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            // Guarded because m_extension is set to null just below.
            if (m_extension != null)
            {
                m_extension.ProjectRepository.OnCurrentProjectChanged -= ProjectRepository_OnCurrentProjectChanged;
            }

            m_extension = null;

            m_appContext.ActivateApplicationWindow();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
            {
                return;
            }

            // Escape is routed through the cancel button's click.
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                btnCancel.PerformClick();
            }
        }

        /// <summary>
        /// When the dialog is not the foreground window and a child gets a left button press, the
        /// click position is hit-tested against the toolbar; if it lands on a toolbar item the
        /// dialog is activated before normal processing continues.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const Int32 WM_PARENTNOTIFY = 0x0210;
            const Int32 WM_LBUTTONDOWN = 0x0201;

            if (m.Msg == WM_PARENTNOTIFY)
            {
                if (m.WParam.ToInt32() == WM_LBUTTONDOWN)
                {
                    if (Handle.ToInt32() != CommonUtils.GetForegroundWindow().ToInt32())
                    {
                        // Point(int) splits the value into x (low 16 bits) and y (high 16 bits);
                        // the position is in the form's client coordinates, so it goes to screen
                        // and then to toolbar coordinates.
                        var pt = toolStripControls.PointToClient(PointToScreen(new Point(m.LParam.ToInt32())));
                        var toolStripItem = toolStripControls.GetItemAt(pt);
                        if (toolStripItem != null)
                        {
                            Activate();
                        }
                    }
                }
            }

            base.WndProc(ref m);
        }

        private void FindFeatures(IFogElement fogElement)
        {
            // Nothing is listed when no element is selected.
            if (fogElement == null)
            {
                return;
            }

            // The workspace supplies the wildcard character and UPPER function name for its own
            // SQL dialect.
            var syntax = (ISQLSyntax)fogElement.Workspace;
            string sqlQuery;

            String wildcard = syntax.GetSpecialCharacter(esriSQLSpecialCharacters.esriSQL_WildcardManyMatch);
            // Single quotes are doubled so the text stays inside the SQL string literal, e.g. O'B
            // becomes O''B.
            string searchText = m_txtID.Text.Replace("'", "''");
            if (m_chkMatchCase.Checked)
            {
                // Case-sensitive form, e.g. with wildcard % and text ab1: ID LIKE '%ab1%'.
                sqlQuery = string.Format("{0} LIKE '{1}{2}{1}'", fogElement.Fields.IDField.ESRIName, wildcard, searchText);
            }
            else
            {
                // Case-insensitive form upper-cases both sides, e.g. UPPER(ID) LIKE '%AB1%'.
                sqlQuery = string.Format("{0}({1}) LIKE '{2}{3}{2}'",
                                         syntax.GetFunctionName(esriSQLFunctionName.esriSQL_UPPER),
                                         fogElement.Fields.IDField.ESRIName, wildcard, searchText.ToUpper());
            }

            IQueryFilter filter = GdbUtils.CreateQueryFilter(
                FOGCursor.MakeFieldsList(fogElement, true, false, fogElement.Fields.IDFieldName), sqlQuery);

            // The cursor is disposed in the outer finally and EndUpdate runs in the inner one, so
            // both happen even if reading a row throws.
            var cursor = FOGCursor.MakeSearchCursor(fogElement.ESRIFeatureClass, filter, true);
            try
            {
                int idIndex = fogElement.Fields.IDField.ESRIIndex;
                m_lstResult.BeginUpdate();

                try
                {
                    foreach (var row in cursor.Rows)
                    {
                        // The list is sorted, so entries are ordered by their display text "ID
                        // (OID)", not by OID.
                        m_lstResult.Items.Add(new ListItem(row.OID, (String) GdbUtils.GetRowValue(row, idIndex)));
                    }
                }
                finally
                {
                    m_lstResult.EndUpdate();
                }
            }
            finally
            {
                if (cursor != null)
                {
                    cursor.Dispose();
                }
            }

            // The COM filter is released only after the cursor has been disposed.
            CommonUtils.ReleaseComObject(filter);

            if (m_lstResult.Items.Count > 0)
            {
                // Selecting the first match re-enables the toolbar via SelectedIndexChanged.
                m_lstResult.SelectedIndex = 0;
            }
        }

        private void SelectFeatures(IFogElement fogElement)
        {
            IFeatureLayer selectableFeatureLayer = fogElement.ESRIFeatureLayer;

            // A non-selectable layer gets a warning naming it, and nothing changes.
            if (!selectableFeatureLayer.Selectable)
            {
                CommonUtils.ShowWarningMessage(this,
                                               string.Format(
                                                   Resources.ERROR_FEATURE_LAYER_IS_NOT_SELECTABLE_TEMPLATE,
                                                   selectableFeatureLayer.Name));
                return;
            }

            string inListOids = FOGCursor.CreateCommaSeparatedList(SelectedOids);
            // Skipped when the OID list text is null or empty, so no empty IN clause is sent.
            if (!string.IsNullOrEmpty(inListOids))
            {
                IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty,
                                                                 string.Format(
                                                                     "{0} IN ({1})",
                                                                     fogElement.Fields.LayerOIDFieldName, inListOids));

                // Uses the user's ArcMap selection combination method, so the result replaces,
                // adds to or otherwise combines with the existing selection as configured.
                esriSelectionResultEnum selectionMethod = ((IMxApplication)m_extension.Application).SelectionEnvironment.CombinationMethod;

                m_appContext.DefaultMapContext.SelectFeatures(fogElement.ESRIFeatureLayer, filter,
                                                              selectionMethod, false);

                // Only the selection draw phase is refreshed.
                fogElement.Refresh(esriViewDrawPhase.esriViewGeoSelection);

                CommonUtils.ReleaseComObject(filter);
            }
        }

        private void DeselectFeatures(IFogElement fogElement)
        {
            IFeatureLayer selectableFeatureLayer = fogElement.ESRIFeatureLayer;

            if (!selectableFeatureLayer.Selectable)
            {
                CommonUtils.ShowWarningMessage(this,
                                               string.Format(
                                                   Resources.ERROR_FEATURE_LAYER_IS_NOT_SELECTABLE_TEMPLATE,
                                                   selectableFeatureLayer.Name));
                return;
            }

            // Same selectability guard as SelectFeatures; the highlighted OIDs are removed from
            // the layer's selection.
            m_appContext.DefaultMapContext.DeselectFeatures(fogElement.ESRIFeatureLayer, SelectedOids);
            fogElement.Refresh(esriViewDrawPhase.esriViewGeoSelection);
        }

        private void ZoomToFeatures(IFogElement fogElement)
        {
            var fc = fogElement.ESRIFeatureClass;
            IEnvelope extent = null;

            // Materialized once because the OIDs are needed as an array for GetFeatures.
            int[] oids = SelectedOids.ToArray();

            using (var cursor = FOGCursor.MakeSearchCursor(fc.GetFeatures(oids, true)))
            {
                foreach (var feature in cursor.Features)
                {
                    // The first feature's envelope starts the extent; later ones are unioned into
                    // it.
                    if (extent == null)
                    {
                        extent = feature.Shape.Envelope;
                    }
                    else
                    {
                        extent.Union(feature.Shape.Envelope);
                    }    
                }
            }

            // No features found, or only empty geometry, means no zoom.
            if (GeometryUtils.IsNullOrEmpty(extent))
            {
                return;
            }

            // if the point features are selected
            if (extent.Height == 0 || extent.Width == 0)
            {
                // A zero width or height (one point, or points in a line) gives a degenerate
                // extent, so it is padded by 50 m converted to the data's units: decimal degrees
                // for geographic, meters for projected, unknown units otherwise.
                esriUnits unit = esriUnits.esriUnknownUnits;
                if (fogElement.ESRISpatialReference is IGeographicCoordinateSystem)
                {
                    unit = esriUnits.esriDecimalDegrees;
                }
                else if (fogElement.ESRISpatialReference is IProjectedCoordinateSystem)
                {
                    unit = esriUnits.esriMeters;
                }

                double x = CommonUtils.ConvertUnit(50, esriUnits.esriMeters, unit);

                // false makes the expansion additive rather than a ratio.
                extent.Expand(x, x, false);
            }

            // The extent is projected into the focus map's spatial reference before it is applied,
            // then the map is redrawn.
            m_appContext.DefaultMapContext.SetMapExtent(GeometryUtils.Project(extent, m_appContext.FocusMap), 20);
            m_appContext.DefaultMapContext.Refresh();
        }

        #region Private Classes

        /// <summary>
        /// One result row: ToString gives its list text, e.g. ID P-17 with OID 42 shows as "P-17
        /// (42)".
        /// </summary>
        private sealed class ListItem
        {
            public ListItem(int oid, string id)
            {
                OID = oid;
                ID = id;
            }

            public int OID { get; private set; }
            public string ID { get; private set; }

            public override string ToString()
            {
                return string.Format("{0} ({1})", ID, OID);
            }
        }

        #endregion

        #region IDisposable Support

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FogFindStructureDialog));
        	this.m_cbItemToSearchFor = new System.Windows.Forms.ComboBox();
        	this.m_txtID = new System.Windows.Forms.TextBox();
        	this.m_btnFind = new System.Windows.Forms.Button();
        	this.m_lstResult = new System.Windows.Forms.ListBox();
        	this.toolStripControls = new System.Windows.Forms.ToolStrip();
        	this.m_tsbSelect = new System.Windows.Forms.ToolStripButton();
        	this.m_tsbDeselect = new System.Windows.Forms.ToolStripButton();
        	this.m_tsbZoomTo = new System.Windows.Forms.ToolStripButton();
        	this.m_chkMatchCase = new System.Windows.Forms.CheckBox();
        	this.statusStrip1 = new System.Windows.Forms.StatusStrip();
        	this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
        	this.btnCancel = new System.Windows.Forms.Button();
        	this.btnHelp = new System.Windows.Forms.Button();
        	this.pnlToolbarHolder = new System.Windows.Forms.Panel();
        	System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
        	System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
        	System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
        	this.toolStripControls.SuspendLayout();
        	this.statusStrip1.SuspendLayout();
        	this.pnlToolbarHolder.SuspendLayout();
        	this.SuspendLayout();
        	
        	resources.ApplyResources(label1, "lblItemToSearchFor");
        	label1.Name = "lblItemToSearchFor";
        	// 
        	// label2
        	// 
        	resources.ApplyResources(label2, "lblID");
        	label2.Name = "lblID";
        	// 
        	// m_lblResult
        	// 
        	resources.ApplyResources(label4, "m_lblResult");
        	label4.Name = "m_lblResult";
        	// 
        	// m_cbItemToSearchFor
        	// 
        	resources.ApplyResources(this.m_cbItemToSearchFor, "m_cbItemToSearchFor");
        	this.m_cbItemToSearchFor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        	this.m_cbItemToSearchFor.FormattingEnabled = true;
        	this.m_cbItemToSearchFor.Name = "m_cbItemToSearchFor";
        	// 
        	// m_txtID
        	// 
        	resources.ApplyResources(this.m_txtID, "m_txtID");
        	this.m_txtID.Name = "m_txtID";
        	this.m_txtID.TextChanged += new System.EventHandler(this.m_txtID_TextChanged);
        	this.m_txtID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_txtID_KeyDown);
        	// 
        	// m_btnFind
        	// 
        	resources.ApplyResources(this.m_btnFind, "m_btnFind");
        	this.m_btnFind.Name = "m_btnFind";
        	this.m_btnFind.UseVisualStyleBackColor = true;
        	this.m_btnFind.Click += new System.EventHandler(this.m_btnFind_Click);
        	// 
        	// m_lstResult
        	// 
        	resources.ApplyResources(this.m_lstResult, "m_lstResult");
        	this.m_lstResult.FormattingEnabled = true;
        	this.m_lstResult.Name = "m_lstResult";
        	this.m_lstResult.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
        	this.m_lstResult.Sorted = true;
        	this.m_lstResult.SelectedIndexChanged += new System.EventHandler(this.m_lstResult_SelectedIndexChanged);
        	this.m_lstResult.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_lstResult_KeyDown);
        	// 
        	// toolStripControls
        	// 
        	resources.ApplyResources(this.toolStripControls, "toolStripControls");
        	this.toolStripControls.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        	this.toolStripControls.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        			this.m_tsbSelect,
        			this.m_tsbDeselect,
        			this.m_tsbZoomTo});
        	this.toolStripControls.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
        	this.toolStripControls.Name = "toolStripControls";
        	this.toolStripControls.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
        	// 
        	// m_tsbSelect
        	// 
        	this.m_tsbSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        	resources.ApplyResources(this.m_tsbSelect, "m_tsbSelect");
        	this.m_tsbSelect.Name = "m_tsbSelect";
        	this.m_tsbSelect.Click += new System.EventHandler(this.m_tsbSelect_Click);
        	// 
        	// m_tsbDeselect
        	// 
        	this.m_tsbDeselect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        	resources.ApplyResources(this.m_tsbDeselect, "m_tsbDeselect");
        	this.m_tsbDeselect.Name = "m_tsbDeselect";
        	this.m_tsbDeselect.Click += new System.EventHandler(this.m_tsbDeselect_Click);
        	// 
        	// m_tsbZoomTo
        	// 
        	this.m_tsbZoomTo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        	resources.ApplyResources(this.m_tsbZoomTo, "m_tsbZoomTo");
        	this.m_tsbZoomTo.Name = "m_tsbZoomTo";
        	this.m_tsbZoomTo.Click += new System.EventHandler(this.m_tsbZoomTo_Click);
        	// 
        	// m_chkMatchCase
        	// 
        	resources.ApplyResources(this.m_chkMatchCase, "m_chkMatchCase");
        	this.m_chkMatchCase.Name = "m_chkMatchCase";
        	this.m_chkMatchCase.UseVisualStyleBackColor = true;
        	// 
        	// statusStrip1
        	// 
        	this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        			this.lblStatus});
        	resources.ApplyResources(this.statusStrip1, "statusStrip1");
        	this.statusStrip1.Name = "statusStrip1";
        	// 
        	// lblStatus
        	// 
        	this.lblStatus.Name = "lblStatus";
        	resources.ApplyResources(this.lblStatus, "lblStatus");
        	this.lblStatus.Spring = true;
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
        	// btnHelp
        	// 
        	resources.ApplyResources(this.btnHelp, "btnHelp");
        	this.btnHelp.Name = "btnHelp";
        	this.btnHelp.UseVisualStyleBackColor = true;
        	this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
        	// 
        	// pnlToolbarHolder
        	// 
        	resources.ApplyResources(this.pnlToolbarHolder, "pnlToolbarHolder");
        	this.pnlToolbarHolder.Controls.Add(this.toolStripControls);
        	this.pnlToolbarHolder.Name = "pnlToolbarHolder";
        	// 
        	// FogFindStructureDialog
        	// 
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
        	this.CancelButton = this.btnCancel;
        	resources.ApplyResources(this, "$this");
        	this.Controls.Add(this.pnlToolbarHolder);
        	this.Controls.Add(this.btnHelp);
        	this.Controls.Add(this.btnCancel);
        	this.Controls.Add(this.statusStrip1);
        	this.Controls.Add(this.m_chkMatchCase);
        	this.Controls.Add(label4);
        	this.Controls.Add(this.m_lstResult);
        	this.Controls.Add(this.m_btnFind);
        	this.Controls.Add(this.m_txtID);
        	this.Controls.Add(label2);
        	this.Controls.Add(label1);
        	this.Controls.Add(this.m_cbItemToSearchFor);
        	this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
        	this.Name = "FogFindStructureDialog";
        	this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
        	this.toolStripControls.ResumeLayout(false);
        	this.toolStripControls.PerformLayout();
        	this.statusStrip1.ResumeLayout(false);
        	this.statusStrip1.PerformLayout();
        	this.pnlToolbarHolder.ResumeLayout(false);
        	this.pnlToolbarHolder.PerformLayout();
        	this.ResumeLayout(false);
        	this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox m_cbItemToSearchFor;
        private System.Windows.Forms.TextBox m_txtID;
        private System.Windows.Forms.Button m_btnFind;
        /// <summary>
        /// Extended multi-selection lets several results feed SelectedOids at once.
        /// </summary>
        private System.Windows.Forms.ListBox m_lstResult;
        /// <summary>
        /// Hit-tested in WndProc to decide whether a click on the inactive dialog should activate
        /// it.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStripControls;
        private System.Windows.Forms.ToolStripButton m_tsbSelect;
        private System.Windows.Forms.ToolStripButton m_tsbDeselect;
        private System.Windows.Forms.ToolStripButton m_tsbZoomTo;
        private System.Windows.Forms.CheckBox m_chkMatchCase;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Panel pnlToolbarHolder;
        #endregion
    }
}
