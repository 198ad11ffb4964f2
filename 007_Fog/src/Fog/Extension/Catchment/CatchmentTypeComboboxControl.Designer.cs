using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace Fog.Extension.Catchment
{
    public class CatchmentTypeComboboxControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The Catchment type selected changed
        /// </summary>
        public event EventHandler SelectedCatchmentTypeChanged;
        /// <summary>
        /// Occurs when the value of the show current only checkbox changes
        /// </summary>
        public event EventHandler VisibilityCheckboxValueChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="CatchmentTypeComboboxControl"/> class.
        /// </summary>
        public CatchmentTypeComboboxControl()
        {
            // Set default culture
            System.Threading.Thread.CurrentThread.CurrentUICulture = FOG.Common.FogCultureProvider.GetUiCulture();

            InitializeComponent();

            IsSimple = true;

            CreateTreeView();
            this.cmbCustomDropDown.DropDownControl = m_treeView;

            this.cmbMain.SelectedIndexChanged += cmbMain_SelectedIndexChanged;
            this.chkShowCurrentOnly.CheckedChanged += chkShowCurrentOnly_CheckedChanged;
            this.cmbCustomDropDown.SelectedIndexChanged += cmbCustomDropDown_SelectedIndexChanged;

            this.chkShowCurrentOnly.VisibleChanged += ShowCurrentOnlyOnVisibleChanged;
        }

        /// <summary>
        /// Reloads the contol.
        /// </summary>
        public void ReloadContol()
        {
            // Set default culture
            System.Threading.Thread.CurrentThread.CurrentUICulture = FOG.Common.FogCultureProvider.GetUiCulture();

            SuspendLayout();

            ComponentResourceManager resources = new ComponentResourceManager(typeof(CatchmentTypeComboboxControl));
            resources.ApplyResources(this.chkShowCurrentOnly, "chkShowCurrentOnly");
            resources.ApplyResources(this.cmbMain, "cmbMain");
            resources.ApplyResources(this.cmbCustomDropDown, "cmbCustomDropDown");
            resources.ApplyResources(this, "$this");

            ResumeLayout();
        }

        #region CreateTreeView
        private void CreateTreeView()
        {
            this.m_treeView = new System.Windows.Forms.TreeView()
            {
                BorderStyle = System.Windows.Forms.BorderStyle.None,
                CheckBoxes = false,
                FullRowSelect = false,
                HideSelection = false,
                HotTracking = true,
                LabelEdit = false,
                Scrollable = true,
                ShowLines = true,
                ShowPlusMinus = false,
                ShowRootLines = true,
            };
            this.m_treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_treeView_AfterSelect);
            this.m_treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_treeView_KeyDown);
        }

        private void HideCustomDropDown()
        {
            if (this.cmbCustomDropDown.IsDroppedDown)
            {
                this.cmbCustomDropDown.HideDropDown();

                // Restore focus to this control
                if (m_timerAutoFocus == null)
                {
                    m_timerAutoFocus = new System.Windows.Forms.Timer();
                    m_timerAutoFocus.Interval = 10;
                    m_timerAutoFocus.Tick += (sender, e) =>
                    {
                        if (!this.Focused)
                        {
                            Focus();
                            m_timerAutoFocus.Enabled = false;
                        }
                    };
                }
                m_timerAutoFocus.Enabled = true;
            }
        }

        private void m_treeView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                HideCustomDropDown();
            }
        }

        private void m_treeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if (!m_isTreeViewEvent)
            {
                m_isTreeViewEvent = true;
                try
                {
                    cmbCustomDropDown.SelectedItem = e.Node.Tag;
                }
                finally
                {
                    m_isTreeViewEvent = false;
                }
            }

            if (e.Action == System.Windows.Forms.TreeViewAction.ByMouse)
            {
                HideCustomDropDown();
            }
        }
        #endregion

        /// <summary>
        /// Gets the value indicating whether control value was changed internally
        /// </summary>
        public bool IsInternalChange { get; private set; }

        #region IsSimple

        private bool m_isSimple;

        /// <summary>
        /// Gets or sets the value indicating whether the simple view is enabled
        /// </summary>
        public bool IsSimple
        {
            get { return m_isSimple; }
            set
            {
                m_isSimple = value;
                cmbMain.Visible = value;
                cmbCustomDropDown.Visible = !value;
            }
        }
        #endregion

        #region IsShowCurrentOnlyCheckboxVisible
        /// <summary>
        /// Gets or sets the value indicating whether the is current checkbox visible
        /// </summary>
        public bool IsShowCurrentOnlyCheckboxVisible
        {
            get { return chkShowCurrentOnly.Visible; }
            set
            {
                this.chkShowCurrentOnly.Visible = value;
                if (!value)
                {
                    cmbMain.Left = cmbCustomDropDown.Left = 0;
                    Width = cmbMain.Width;
                }
                else
                {
                    int x0 = this.chkShowCurrentOnly.Width + 3;
                    cmbMain.Left = cmbCustomDropDown.Left = x0;
                    this.Width = x0 + cmbMain.Width;
                }

            }
        }
        #endregion

        #region CatchmentTypes
        private class DisplayedItem
        {
            public string Name { get; set; }
            public FOG.Interfaces.IFogRunoffSourceAreaType AreaType { get; set; }
            public FOG.Interfaces.IFogRunoffSourceAreaType[] AreaTypes { get; set; }
            public override string ToString()
            {
                return Name;
            }

        }

        /// <summary>
        /// Sets the types of the catchment.
        /// </summary>
        /// <value>
        /// The types of the catchment.
        /// </value>
        public FOG.Interfaces.IFogConnectableAreaTypesCollection CatchmentTypes
        {
            set
            {
                if ((value == null) && (cmbMain.Items.Count == 0) && (!cmbMain.Enabled))
                {
                    return;
                }

                IsInternalChange = true;
                try
                {
                    this.cmbMain.Items.Clear();
                    this.cmbCustomDropDown.Items.Clear();

                    System.Windows.Forms.TreeView treeView = this.cmbCustomDropDown.DropDownControl as System.Windows.Forms.TreeView;
                    if (treeView != null)
                    {
                        treeView.Nodes.Clear();
                    }

                    this.cmbMain.Enabled = (value != null);
                    this.cmbCustomDropDown.Enabled = (value != null);

                    chkShowCurrentOnly.Enabled = (value != null);

                    if (value != null)
                    {
                        if (IsSimple)
                        {
                            this.cmbMain.BeginUpdate();
                            foreach (var group in value)
                            {
                                this.cmbMain.Items.Add(new DisplayedItem() { Name = group.Key, AreaTypes = group.ToArray() });
                            }
                            this.cmbMain.EndUpdate();

                            cmbMain.AutoAdjustControl(true, true, true);
                        }
                        else
                        {
                            if (treeView != null)
                            {
                                treeView.BeginUpdate();
                                foreach (var group in value)
                                {
                                    DisplayedItem groupItem = new DisplayedItem() { Name = group.Key, AreaTypes = group.ToArray() };
                                    var node = treeView.Nodes.Add(group.Key, group.Key);
                                    node.Tag = groupItem;
                                    this.cmbCustomDropDown.Items.Add(groupItem);

                                    foreach (var item in group)
                                    {
                                        var itemChild = new DisplayedItem() { Name = item.Name, AreaType = item };
                                        var nodeChild = node.Nodes.Add(item.Name, item.Name);
                                        nodeChild.Tag = itemChild;

                                        this.cmbCustomDropDown.Items.Add(itemChild);
                                    }
                                }

                                treeView.ExpandAll();
                                treeView.EndUpdate();

                                cmbCustomDropDown.AutoAdjustControl(true, true, true);

                                AutoAdjustCustomDropDownControl();
                            }
                        }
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
            var treeView = cmbCustomDropDown.DropDownControl as System.Windows.Forms.TreeView;
            if (treeView != null)
            {
                var treeNodes = treeView.Nodes;
                var localGraphics = treeView.CreateGraphics();

                try
                {
                    float maxWidth = 0f;
                    float maxHeight = 0f;
                    Action<TreeNodeCollection> calculate = null;

                    calculate = (nodeCollection) =>
                    {
                        foreach (TreeNode tn in nodeCollection)
                        {
                            System.Drawing.SizeF size = localGraphics.MeasureString(tn.Text, tn.NodeFont ?? treeView.Font);
                            float width = 25 + (treeView.Indent * tn.Level) + size.Width;
                            maxWidth = Math.Max(width, maxWidth);
                            maxHeight += tn.Bounds.Height;

                            calculate(tn.Nodes);
                        }
                    };

                    calculate(treeNodes);

                    maxWidth += System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
                    maxHeight += System.Windows.Forms.SystemInformation.HorizontalScrollBarHeight;

                    treeView.SetBounds(0, 0, (int)maxWidth, (int)maxHeight, System.Windows.Forms.BoundsSpecified.Size);

                    cmbCustomDropDown.DropSize =
                        new System.Drawing.Size(
                            Math.Max((int)maxWidth, cmbCustomDropDown.DropSize.Width),
                            Math.Max((int)maxHeight, cmbCustomDropDown.DropSize.Height)
                            );
                }
                finally
                {
                    if (localGraphics != null)
                    {
                        localGraphics.Dispose();
                    }
                }
            }
        }
        #endregion

        #region SelectedValue


        /// <summary>
        /// Gets or sets the selected value.
        /// </summary>
        /// <value>
        /// The selected value.
        /// </value>
        public FOG.Interfaces.IFogRunoffSourceAreaType SelectedAreaType
        {
            get
            {
                DisplayedItem item = (DisplayedItem)(IsSimple ? this.cmbMain.SelectedItem : this.cmbCustomDropDown.SelectedItem);
                if (item == null)
                {
                    return null;
                }
                return
                    IsSimple ?
                    item.AreaTypes.FirstOrDefault() :
                    item.AreaType;
            }
            set
            {
            }
        }
        public int SelectedGroupIndex
        {
            get
            {
                if (IsSimple)
                {
                    return cmbMain.SelectedIndex;
                }
                var treeView = this.cmbCustomDropDown.DropDownControl as System.Windows.Forms.TreeView;
                if (treeView != null)
                {
                    var selectedNode = treeView.SelectedNode;
                    if (selectedNode != null)
                    {
                        if (selectedNode.Level == 0)
                        {
                            return selectedNode.Index;
                        }
                        else
                        {
                            return selectedNode.Parent.Index;
                        }
                    }
                }
                return -1;
            }
        }
        #endregion

        #region ShowOnlySelectedItem


        /// <summary>
        /// Gets or sets the value indicating whether only selected item is visible
        /// </summary>
        public bool ShowOnlySelectedItem
        {
            get { return this.chkShowCurrentOnly.Checked; }
            set
            {
                IsInternalChange = true;
                try
                {
                    this.chkShowCurrentOnly.Checked = value;
                }
                finally
                {
                    IsInternalChange = false;
                }
            }
        }
        #endregion

        private bool m_isComboboxOnlyMode;
        public bool IsComboboxOnlyMode
        {
            get
            {
                return m_isComboboxOnlyMode;
            }
            set
            {
                if (m_isComboboxOnlyMode != value)
                {
                    m_isComboboxOnlyMode = value;
                    UpdateControlView();
                }
                if (m_isComboboxOnlyMode)
                {
                    ShowOnlySelectedItem = false;
                }
            }
        }
        private void UpdateControlView()
        {
            this.chkShowCurrentOnly.Enabled = !m_isComboboxOnlyMode;
        }

        private void chkShowCurrentOnly_CheckedChanged(object sender, EventArgs e)
        {
            EventHandler handler = this.VisibilityCheckboxValueChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        private void cmbMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            EventHandler handler = this.SelectedCatchmentTypeChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        private bool m_isTreeViewEvent;
        private void cmbCustomDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_isTreeViewEvent)
            {
                if (this.cmbCustomDropDown.SelectedItem is DisplayedItem)
                {
                    DisplayedItem item = (DisplayedItem)this.cmbCustomDropDown.SelectedItem;
                    System.Windows.Forms.TreeView treeView = this.cmbCustomDropDown.DropDownControl as System.Windows.Forms.TreeView;
                    if (treeView != null)
                    {
                        treeView.SelectedNode = treeView.Nodes.Find(item.Name, true).FirstOrDefault();
                    }
                }
            }

            EventHandler handler = this.SelectedCatchmentTypeChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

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

        private void ShowCurrentOnlyOnVisibleChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                var handler = ActivationChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.m_treeView != null)
                {
                    this.m_treeView.Dispose();
                }

                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CatchmentTypeComboboxControl));
            this.chkShowCurrentOnly = new System.Windows.Forms.CheckBox();
            this.cmbMain = new FOG.Common.FOGBaseCombobox();
            this.cmbCustomDropDown = new FOG.Common.CustomComboBox();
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
            this.cmbMain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbMain, "cmbMain");
            this.cmbMain.Name = "cmbMain";
            // 
            // cmbCustomDropDown
            // 
            this.cmbCustomDropDown.AllowResizeDropDown = false;
            this.cmbCustomDropDown.ControlSize = new System.Drawing.Size(1, 1);
            this.cmbCustomDropDown.DropDownControl = null;
            this.cmbCustomDropDown.DropDownSizeMode = FOG.Common.CustomComboBox.SizeMode.SizeToFit;
            this.cmbCustomDropDown.DropSize = new System.Drawing.Size(155, 106);
            resources.ApplyResources(this.cmbCustomDropDown, "cmbCustomDropDown");
            this.cmbCustomDropDown.Name = "cmbCustomDropDown";
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkShowCurrentOnly);
            this.Controls.Add(this.cmbMain);
            this.Controls.Add(this.cmbCustomDropDown);
            this.DoubleBuffered = true;
            this.Name = "CatchmentTypeComboboxControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox chkShowCurrentOnly;
        private FOG.Common.FOGBaseCombobox cmbMain;
        private FOG.Common.CustomComboBox cmbCustomDropDown;
        private System.Windows.Forms.TreeView m_treeView;
        private System.Windows.Forms.Timer m_timerAutoFocus;
    }
}
