/*
 * A WinForms control with three children: a flat combobox (cmbMain), a combobox whose dropdown is
 * a TreeView (cmbCustomDropDown), and a show-current-only checkbox. IsSimple decides which
 * combobox is visible. The CatchmentTypes setter fills that combobox from the groups of a
 * collection. Tree and custom-combobox selections are mirrored both ways, with m_isTreeViewEvent
 * preventing the echo. Changes surface as SelectedCatchmentTypeChanged,
 * VisibilityCheckboxValueChanged and ActivationChanged, and IsInternalChange marks changes made in
 * code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Extension.Catchment
{
    public class CatchmentTypeComboboxControl : UserControl
    {
        /// <summary>
        /// When true, the checkbox is disabled and kept unchecked.
        /// </summary>
        private bool m_isComboboxOnlyMode;

        /// <summary>
        /// The backing field for IsSimple. Write it only through the property, which also switches
        /// visibility.
        /// </summary>
        private bool m_isSimple;

        public event EventHandler SelectedCatchmentTypeChanged;

        public event EventHandler VisibilityCheckboxValueChanged;

        /// <summary>
        /// Created in the constructor and used as cmbCustomDropDown's dropdown. It is owned and
        /// disposed by this control.
        /// </summary>
        private TreeView m_treeView;
        /// <summary>
        /// Represents the timer used to focus the widget after hiding dropdown view
        /// </summary>
        private System.Windows.Forms.Timer m_timerAutoFocus;
        /// <summary>
        /// True while AfterSelect pushes the tree selection into cmbCustomDropDown, so the combobox
        /// handler does not write the selection back to the tree.
        /// </summary>
        private bool m_isTreeViewEvent;

        private IContainer components;
        private FOGBaseCombobox cmbMain;
        private CheckBox chkShowCurrentOnly;
        private CustomComboBox cmbCustomDropDown;

        /// <summary>
        /// Contains catchment type data filled in combobox and treeview widget.
        /// </summary>
        private class DisplayedItem
        {
            /// <summary>
            /// Shown through ToString. It is also the tree node key that Nodes.Find matches.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Set only for type entries in tree mode. Group entries set AreaTypes instead.
            /// </summary>
            public IFogRunoffSourceAreaType AreaType { get; set; }

            public IFogRunoffSourceAreaType[] AreaTypes { get; set; }

            public override string ToString()
            {
                return Name;
            }
        }

        public CatchmentTypeComboboxControl()
        {
            // ComponentResourceManager reads CurrentUICulture, so the culture is set before
            // InitializeComponent loads the localized resources.
            Thread.CurrentThread.CurrentUICulture = FogCultureProvider.GetUiCulture();
            InitializeComponent();
            // The IsSimple setter touches both comboboxes, so it must run after
            // InitializeComponent has created them.
            IsSimple = true;

            CreateTreeView();
            cmbCustomDropDown.DropDownControl = m_treeView;
            cmbMain.SelectedIndexChanged += cmbMain_SelectedIndexChanged;
            chkShowCurrentOnly.CheckedChanged += chkShowCurrentOnly_CheckedChanged;
            cmbCustomDropDown.SelectedIndexChanged += cmbCustomDropDown_SelectedIndexChanged;
            // The checkbox's VisibleChanged is what raises ActivationChanged.
            chkShowCurrentOnly.VisibleChanged += ShowCurrentOnlyOnVisibleChanged;
        }

        public void ReloadContol()
        {
            // Reapplies the localized resources to the children and to this control in the current
            // UI language, for example after a language switch.
            Thread.CurrentThread.CurrentUICulture = FogCultureProvider.GetUiCulture();
            SuspendLayout();
            var resources = new ComponentResourceManager(typeof(CatchmentTypeComboboxControl));

            resources.ApplyResources(this.chkShowCurrentOnly, "chkShowCurrentOnly");
            resources.ApplyResources(this.cmbMain, "cmbMain");
            resources.ApplyResources(this.cmbCustomDropDown, "cmbCustomDropDown");
            resources.ApplyResources(this, "$this");            
            ResumeLayout();
        }

        private void CreateTreeView()
        {
            // Plus/minus buttons are hidden, and the fill code expands every node.
            m_treeView = new TreeView
            {
                BorderStyle = BorderStyle.None,
                CheckBoxes = false,
                FullRowSelect = false,
                HideSelection = false,
                HotTracking = true,
                LabelEdit = false,
                Scrollable = true,
                ShowLines = true,
                ShowPlusMinus = false,
                ShowRootLines = true
            };
            m_treeView.AfterSelect += m_treeView_AfterSelect;
            m_treeView.KeyDown += m_treeView_KeyDown;
        }

        /// <summary>
        /// Hides the dropdown area
        /// </summary>
        private void HideCustomDropDown()
        {
            // Does nothing if the dropdown is closed. The focus timer is created once and then
            // reused.
            if (cmbCustomDropDown.IsDroppedDown)
            {
                cmbCustomDropDown.HideDropDown();
                if (m_timerAutoFocus == null)
                {
                    m_timerAutoFocus = new System.Windows.Forms.Timer();
                    // Every 10 ms the tick calls Focus if the control is not focused, then stops
                    // the timer.
                    m_timerAutoFocus.Interval = 10;
                    m_timerAutoFocus.Tick += (sender, e) =>
                    {
                        if (!Focused)
                        {
                            Focus();
                            m_timerAutoFocus.Enabled = false;
                        }
                    };
                }
                m_timerAutoFocus.Enabled = true;
            }
        }

        private void m_treeView_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the tree closes the dropdown.
            if (e.KeyCode == Keys.Return)
            {
                HideCustomDropDown();
            }
        }

        private void m_treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The flag stays set for the duration of the assignment, so the resulting
            // SelectedIndexChanged does not write the selection back to the tree.
            if (!m_isTreeViewEvent)
            {
                m_isTreeViewEvent = true;
                try
                {
                    // Each node's Tag is the same DisplayedItem instance that was added to the
                    // combobox items, so the assignment finds it by reference.
                    cmbCustomDropDown.SelectedItem = e.Node.Tag;
                }
                finally
                {
                    m_isTreeViewEvent = false;
                }
            }
            // Hide combobox dropdown, when TreeView and ComboBox items are selected and mouse button is clicked.
            if (e.Action == TreeViewAction.ByMouse)
            {
                HideCustomDropDown();
            }
        }

        /// <summary>
        /// True only inside the CatchmentTypes and ShowOnlySelectedItem setters.
        /// </summary>
        public bool IsInternalChange { get; private set; }

        public bool IsSimple
        {
            get { return m_isSimple; }
            // The inner assignment sets cmbMain and its result feeds the other. For example, true
            // shows cmbMain and hides the tree combobox.
            set { m_isSimple = value; cmbCustomDropDown.Visible = !(cmbMain.Visible = value); }
        }

        #region Layout methods

        /// <summary>
        /// Sets the IFogConnectableAreaTypes collection to the widget's underlying controls.
        /// </summary>
        public IFogConnectableAreaTypesCollection CatchmentTypes
        {
            set
            {
                // Passing null to an already empty, disabled control returns early, so nothing is
                // cleared or raised.
                if (value == null && cmbMain.Items.Count == 0 && cmbMain.Enabled == false)
                {
                    return;
                }
                IsInternalChange = true;
                try
                {
                    // Clearing can raise SelectedIndexChanged, which is why IsInternalChange is
                    // set first.
                    cmbMain.Items.Clear();
                    cmbCustomDropDown.Items.Clear();
                    var treeView = cmbCustomDropDown.DropDownControl as TreeView;
                    if (treeView != null) 
                        treeView.Nodes.Clear();
                    
                    // All three children are enabled exactly when a collection is given.
                    cmbMain.Enabled = value != null;
                    cmbCustomDropDown.Enabled = value != null;
                    chkShowCurrentOnly.Enabled = value != null;

                    if (value != null)
                    {
                        if (IsSimple)
                        {
                            cmbMain.BeginUpdate();
                            // Each group becomes one entry. For example, a group with three area
                            // types gives one item whose AreaTypes has three elements, and
                            // SelectedAreaType returns the first of them.
                            foreach (var group in value)
                            {
                                cmbMain.Items.Add(new DisplayedItem
                                {
                                    Name = group.Key,
                                    AreaTypes = group.ToArray()
                                });
                            }
                            cmbMain.EndUpdate();
                            cmbMain.AutoAdjustControl(true, true, true);
                        }
                        else if (treeView != null)
                        {
                            treeView.BeginUpdate();
                            foreach (var group in value)
                            {
                                // Each group gets a top-level node and each type a child node.
                                // Both are also added to cmbCustomDropDown in the same order, and
                                // they share DisplayedItem instances so either selection can be
                                // matched in the other.
                                var displayedGroupItem = new DisplayedItem
                                {
                                    Name = group.Key,
                                    AreaTypes = group.ToArray()
                                };
                                TreeNode node = treeView.Nodes.Add(group.Key, group.Key);
                                node.Tag = displayedGroupItem;
                                cmbCustomDropDown.Items.Add(displayedGroupItem);
                                foreach (IFogRunoffSourceAreaType areaType in group)
                                {
                                    var displayedItem = new DisplayedItem
                                    {
                                        Name = areaType.Name,
                                        AreaType = areaType
                                    };
                                    TreeNode childNode = node.Nodes.Add(areaType.Name, areaType.Name);
                                    childNode.Tag = displayedItem;
                                    cmbCustomDropDown.Items.Add(displayedItem);
                                }
                            }
                            // The nodes are expanded before AutoAdjustCustomDropDownControl, which
                            // sums the heights of the node bounds.
                            treeView.ExpandAll();
                            treeView.EndUpdate();
                            cmbCustomDropDown.AutoAdjustControl(true, true, true);
                            AutoAdjustCustomDropDownControl();
                        }
                        // Reapplies combobox-only mode, because the line enabling
                        // chkShowCurrentOnly above ignored it.
                        UpdateControlView();
                    }
                }
                finally
                {
                    IsInternalChange = false;
                }
            }
        }

        private void AutoAdjustCustomDropDownControl()
        {
            var treeView = cmbCustomDropDown.DropDownControl as TreeView;
            if (treeView != null)
            {
                TreeNodeCollection nodesCollection = treeView.Nodes;
                using (Graphics localGraphics = treeView.CreateGraphics())
                {
                    float maxWidth = 0;
                    float maxHeight = 0;
                    Action<TreeNodeCollection> calculate = null;
                    // The lambda is declared as null first so that it can call itself for child
                    // nodes.
                    calculate = (TreeNodeCollection nodeCollection) =>
                    {
                        foreach (TreeNode node in nodeCollection)
                        {
                            var nodeSize = localGraphics.MeasureString(node.Text, node.NodeFont ?? treeView.Font);
                            // For example, with Indent 19, level 1 and a text 80 wide, the node
                            // needs 25 + 19 + 80 = 124.
                            var nodeWidth = 25 + treeView.Indent*node.Level + nodeSize.Width;
                            maxWidth = Math.Max(nodeWidth, maxWidth);
                            // The height is the sum of all node rows.
                            maxHeight += node.Bounds.Height;
                            calculate(node.Nodes);
                        }
                    };
                    calculate(nodesCollection);
                    maxWidth += SystemInformation.VerticalScrollBarWidth;
                    maxHeight += SystemInformation.HorizontalScrollBarHeight;
                    treeView.SetBounds(0, 0, (int)maxWidth, (int)maxHeight, BoundsSpecified.Size);
                    // The drop size only grows: it never falls below its current size, which
                    // starts at 155x106.
                    cmbCustomDropDown.DropSize = new Size(
                        Math.Max((int)maxWidth, cmbCustomDropDown.DropSize.Width),
                        Math.Max((int)maxHeight, cmbCustomDropDown.DropSize.Height));
                }
            }
        }

        /// <summary>
        /// Selected area type. Depending on IsSimple property returns value from combobox or treeview control.
        /// If combobox has no associated area types returns <see cref="null"/>.
        /// </summary>
        public IFogRunoffSourceAreaType SelectedAreaType
        {
            get
            {
                // Returns null when nothing is selected or the group is empty. In tree mode a
                // group entry also yields null.
                if (IsSimple)
                    return (cmbMain.SelectedItem as DisplayedItem)?.AreaTypes?.FirstOrDefault();
                return (cmbCustomDropDown.SelectedItem as DisplayedItem)?.AreaType;
            }
            // Assignments are ignored.
            set
            {
            }
        }

        /// <summary>
        /// Selected group index in combobox control or in formerly assigned value for treeview control.
        /// If treeview control has no groups, return <see cref="-1"/>.
        /// </summary>
        public int SelectedGroupIndex
        {
            get
            {
                // In simple mode this is the combobox index, -1 when nothing is selected. In tree
                // mode a child returns its parent's index, so the second type of the third group
                // gives 2.
                if (IsSimple)
                    return cmbMain.SelectedIndex;
                var treeView = cmbCustomDropDown.DropDownControl as TreeView;
                if (treeView != null)
                {
                    TreeNode selectedNode = treeView.SelectedNode;
                    if (selectedNode != null)
                    {
                        if (selectedNode.Level != 0)
                            return selectedNode.Parent.Index;
                        return selectedNode.Index;
                    }
                }
                return -1;
            }
        }

        public bool ShowOnlySelectedItem
        {
            get { return chkShowCurrentOnly.Checked; }
            set
            {
                // The flag lets the VisibilityCheckboxValueChanged listener treat the change as
                // made in code.
                IsInternalChange = true;
                try
                {
                    chkShowCurrentOnly.Checked = value;
                }
                finally
                {
                    IsInternalChange = false;
                }
            }
        }

        /// <summary>
        /// Sets/Gets whether control should work in combobox only mode
        /// </summary>
        public bool IsComboboxOnlyMode
        {
            get
            {
                return m_isComboboxOnlyMode;
            }
            set
            {
                // The view is updated only when the mode actually changes, but setting true clears
                // the checkbox every time.
                if (m_isComboboxOnlyMode != value)
                {
                    m_isComboboxOnlyMode = value;
                    UpdateControlView();
                }
                if (m_isComboboxOnlyMode)
                {
                    // Clearing goes through ShowOnlySelectedItem, so it is flagged as internal.
                    ShowOnlySelectedItem = false;
                }
            }
        }

        private void UpdateControlView()
        {
            // The checkbox is enabled only outside combobox-only mode.
            chkShowCurrentOnly.Enabled = !m_isComboboxOnlyMode;
        }

        #region Event handlers

        private void chkShowCurrentOnly_CheckedChanged(object sender, EventArgs e)
        {
            // Forwards the checkbox as the sender.
            var handler = VisibilityCheckboxValueChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        private void cmbMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            var handler = SelectedCatchmentTypeChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        /// <summary>
        /// Invoked when ComboBox/Treeview selection changed. Set the same selection in another widget.
        /// </summary>
        private void cmbCustomDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only when the change did not come from the tree, the node whose key equals the
            // item's Name is found at any depth. If names repeat, the first match is selected.
            if (!m_isTreeViewEvent && cmbCustomDropDown.SelectedItem is DisplayedItem)
            {
                DisplayedItem displayedItem = (DisplayedItem) cmbCustomDropDown.SelectedItem;
                var treeView = cmbCustomDropDown.DropDownControl as TreeView;
                if (treeView != null)
                {
                    treeView.SelectedNode = treeView.Nodes.Find(displayedItem.Name, true).FirstOrDefault();
                }
            }
            // Raised whether the change came from the tree or from the combobox.
            var handler = SelectedCatchmentTypeChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // On every paint, the visible children are repainted along with this control.
            if (cmbMain.Visible)
            {
                cmbMain.Refresh();
            }
            if (cmbCustomDropDown.Visible)
            {
                cmbCustomDropDown.Refresh();
            }
            chkShowCurrentOnly.Refresh();
        }

        public event EventHandler ActivationChanged;

        /// <summary>
        /// Any failure of a listener is traced and not rethrown.
        /// </summary>
        private void ShowCurrentOnlyOnVisibleChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                var handlers = ActivationChanged;
                handlers?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
        }

        #endregion

        /// <summary>
        /// m_treeView is not in this control's Controls, so it is disposed here explicitly.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_treeView != null)
                {
                    m_treeView.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three children. cmbCustomDropDown starts with no dropdown control and a
        /// 155x106 drop size, which the constructor and AutoAdjustCustomDropDownControl later
        /// replace.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(CatchmentTypeComboboxControl));
            this.chkShowCurrentOnly = new CheckBox();
            this.cmbMain = new FOGBaseCombobox();
            this.cmbCustomDropDown = new CustomComboBox();
            this.SuspendLayout();
            // 
            // chkShowCurrentOnly
            // 
            resources.ApplyResources(this.chkShowCurrentOnly, "chkShowCurrentOnly");
            this.chkShowCurrentOnly.Name = "chkShowCurrentOnly";
            this.chkShowCurrentOnly.UseVisualStyleBackColor = true;
            // 
            // cmbMain
            // 
            this.cmbMain.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbMain, "cmbMain");
            this.cmbMain.Name = "cmbMain";
            // 
            // cmbCustomDropDown
            // 
            this.cmbCustomDropDown.AllowResizeDropDown = false;
            this.cmbCustomDropDown.ControlSize = new Size(1, 1);
            this.cmbCustomDropDown.DropDownControl = null;
            this.cmbCustomDropDown.DropDownSizeMode = CustomComboBox.SizeMode.UseDropDownSize;
            this.cmbCustomDropDown.DropSize = new Size(155, 106);
            resources.ApplyResources(this.cmbCustomDropDown, "cmbCustomDropDown");
            this.cmbCustomDropDown.Name = "cmbCustomDropDown";
            // 
            // CatchmentTypeComboboxControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.chkShowCurrentOnly);
            this.Controls.Add(this.cmbMain);
            this.Controls.Add(this.cmbCustomDropDown);
            this.DoubleBuffered = true;
            this.Name = "CatchmentTypeComboboxControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
