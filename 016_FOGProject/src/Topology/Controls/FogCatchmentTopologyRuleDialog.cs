/*
 * Lets the user create or edit a topology rule. The user enters a name, picks a rule type from the
 * topology's RuleTypesInfo, sets an area for gap rules, and checks feature classes in a tree
 * grouped by the topology's default groups. The constructor that takes a topology fills the combo
 * box and the tree. SetRuleBeingEdited must be called after that constructor: it loads an existing
 * rule and locks its type. On OK, GetOrCreateRule either updates the edited rule object in place
 * or creates a new rule from the selected type info, and stores the result in Rule. Rule names are
 * checked for uniqueness against all of the topology's rules while the name box is validating.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.Topology.Rules;
using FOG.Common;
using System;
using System.Linq;
using System.Windows.Forms;
using FOG.Common.Properties;

namespace FOG.Project.Topology.Controls
{
    /// <summary>
    /// Окно создания/редактирования правил для наземных и подземных структур
    /// </summary>
    public class FogCatchmentTopologyRuleDialog : StandardApplicationDialog
    {
        #region members

        /// <summary>
        /// Null when the parameterless constructor is used alone. txtRuleName_Validating checks for
        /// this, but the tree-filling code and IsInFogWorkspace dereference it directly.
        /// </summary>
        private readonly IFogTopology m_topology;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox txtRuleName;
        private System.Windows.Forms.ComboBox cmbRuleTypes;
        private System.Windows.Forms.TreeView trvFeatureClasses;
        private System.Windows.Forms.GroupBox grbDescription;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.GroupBox grbProperties;
        private System.Windows.Forms.Label lblArea;
        private FOG.Common.FogNumericControl numArea;
        private System.Windows.Forms.GroupBox grbFeatureClasses;
        private System.Windows.Forms.Button btnHelp;

        #endregion members

        #region constructor

        /// <summary>
        /// Конструктор формы правил для наземных и подземных структур
        /// </summary>
        public FogCatchmentTopologyRuleDialog()
        {
            InitializeComponent();

            // These replace the designer's Min of double.MinValue and null Value, so the area
            // cannot be negative and starts at 5.
            numArea.Min = 0d;
            numArea.Value = 5d;

            DialogHelpCode = FogHelpCodes.DesktopUpdateTopologyRuleOrAddNewRule;
        }

        /// <summary>
        /// Конструктор формы правил для наземных и подземных структур
        /// </summary>
        /// <param name="topology">Топология (для нас только левые структуры - наземные и подземные)</param>
        public FogCatchmentTopologyRuleDialog(IFogTopology topology)
            : this()
        {
            m_topology = topology;

            // The type infos become the data source. Name is what is shown, and Type is the value,
            // which lets SetRuleBeingEdited select an entry through SelectedValue.
            cmbRuleTypes.DataSource = (m_topology.RuleTypesInfo
                .Select(ruleTypeDescription => ruleTypeDescription)).ToArray();
            cmbRuleTypes.DisplayMember = "Name";
            cmbRuleTypes.ValueMember = "Type";

            // Called once by hand so the area box, description, tree and OK button match the
            // initially selected type. The handler is attached only afterwards, for later changes.
            cmbRuleTypes_SelectedIndexChanged(cmbRuleTypes, EventArgs.Empty);

            cmbRuleTypes.SelectedIndexChanged += cmbRuleTypes_SelectedIndexChanged;

            FillTopologyGroupsTree();
        }

        #endregion constructor

        #region "methods"

        /// <summary>
        /// Отображение групп в дереве
        /// </summary>
        private void FillTopologyGroupsTree()
        {
            trvFeatureClasses.BeginUpdate();

            // Each group becomes an expanded top-level node. Each of its classes becomes a child
            // node whose Tag holds the IFeatureClass; SelectedFeatureClasses and
            // SetRuleBeingEdited later read that Tag and compare it by reference.
            foreach (IFogTopologyGroup topologyGroup in m_topology.GetDefaultTopologyGroups())
            {
                TreeNode groupNode = new TreeNode(topologyGroup.Name);

                foreach (IFeatureClass featureclass in topologyGroup.Classes)
                {
                    TreeNode featureClassNode = new TreeNode()
                    {
                        Text = FogTopologyFeatureClass.GetFeatureClassName(featureclass),
                        Tag = featureclass
                    };

                    groupNode.Nodes.Add(featureClassNode);
                }

                trvFeatureClasses.Nodes.Add(groupNode);
                groupNode.Expand();
            }

            trvFeatureClasses.EndUpdate();
        }

        private void CheckOkButtonEnableState()
        {
            btnOK.Enabled = (txtRuleName.TextLength > 0) && (RuleType != FogTopologyRuleType.None);
        }

        #endregion "methods"

        #region "properties"

        /// <summary>
        /// Non-null only after SetRuleBeingEdited. It makes GetOrCreateRule update this object
        /// instead of creating a new one, and lets the rule's own name pass the uniqueness check.
        /// </summary>
        private IFogTopologyRule RuleToEdit { get; set; }

        /// <summary>
        /// Set only by the OK handler, and reset to null in OnLoad.
        /// </summary>
        public IFogTopologyRule Rule { get; private set; }

        /// <summary>
        /// Создает правила топологии в соответствии с введёнными значениями
        /// </summary>
        /// <returns>Правило топологии, или пустой указатель в случае ошибки</returns>
        private IFogTopologyRule GetOrCreateRule()
        {
            if (RuleTypeInfo == null)
            {
                return null;
            }

            // When editing, the caller's rule object is changed directly. A created rule that is
            // not a FogTopologyRule becomes null through the as-cast and yields a null result.
            FogTopologyRule rule = RuleToEdit != null
                ? (FogTopologyRule)RuleToEdit
                : RuleTypeInfo.CreateRule() as FogTopologyRule;

            if (rule == null)
            {
                return null;
            }

            // Cвойства, характерные для правила топологии
            rule.Name = RuleName;
            rule.Type = RuleType;
            // The class list is rebuilt entirely from the checked leaf nodes. Each class is
            // wrapped with IsEditable true only when it lives in the topology structure's own
            // workspace.
            rule.Classes = SelectedFeatureClasses
                .Where(featureClass => featureClass != null)
                .Select(featureClass => (IFogTopologyFeatureClass)new FogTopologyFeatureClass()
                {
                    FeatureClass = featureClass,
                    IsEditable = IsInFogWorkspace(featureClass)
                }).ToArray();

            // Area is non-null only for the Gap type, so the area is written only when the type is
            // Gap and the rule implements IFogTopologyGapRule.
            if (rule is IFogTopologyGapRule && Area != null)
            {
                ((IFogTopologyGapRule)rule).Area = Area.Value;
            }

            return rule;
        }

        private bool IsInFogWorkspace(IFeatureClass featureClass)
        {
            var workspace = GdbUtils.GetWorkspaceByFeatureClass(featureClass);
            // The two workspaces are compared with the == operator on the retrieved objects.
            return workspace == ((IFogDbContext)m_topology.Structure).Workspace;
        }

        /// <summary>
        /// Relies on the combo box and tree already being filled by the topology constructor.
        /// Setting SelectedValue raises the type-change handler, which updates the dependent
        /// controls. A type value not defined in the enum leaves the current selection unchanged.
        /// </summary>
        public void SetRuleBeingEdited(IFogTopologyRule rule)
        {
            RuleToEdit = rule;

            txtRuleName.Text = rule.Name ?? string.Empty;

            if (Enum.IsDefined(typeof (FogTopologyRuleType), rule.Type))
            {
                cmbRuleTypes.SelectedValue = rule.Type;
            }

            if (rule is IFogTopologyGapRule)
            {
                numArea.Value = ((IFogTopologyGapRule)rule).Area;
            }

            if (rule.TopologyFeatureClasses != null)
            {
                foreach (IFogTopologyFeatureClass featureClass in rule.TopologyFeatureClasses)
                {
                    if (featureClass.FeatureClass == null)
                    {
                        continue;
                    }

                    // A feature class that appears under several groups is checked in every group.
                    // Checking a leaf raises AfterCheck, but leaves have no children, so nothing
                    // cascades.
                    foreach (TreeNode groupNode in trvFeatureClasses.Nodes)
                    {
                        foreach (TreeNode childNode in groupNode.Nodes)
                        {
                            if (childNode.Tag == featureClass.FeatureClass)
                            {
                                childNode.Checked = true;
                            }
                        }
                    }
                }
            }

            // A group node is checked only when it has children and all of them are checked. Its
            // AfterCheck then sets the children to checked, which they already are.
            foreach (TreeNode groupNode in trvFeatureClasses.Nodes)
            {
                if ((groupNode.Nodes.Count > 0) && groupNode.Nodes.OfType<TreeNode>().All(childNode => childNode.Checked))
                {
                    groupNode.Checked = true;
                }
            }

            // Не позволяем изменять тип правила
            cmbRuleTypes.Enabled = false;
        }

        private String RuleName
        {
            get { return txtRuleName.Text.Trim(); }
        }

        private IFogTopologyRuleTypeInfo RuleTypeInfo
        {
            get { return (IFogTopologyRuleTypeInfo)cmbRuleTypes.SelectedItem; }
        }

        private FogTopologyRuleType RuleType
        {
            get { return ((IFogTopologyRuleTypeInfo)cmbRuleTypes.SelectedItem).Type; }
        }

        private IFeatureClass[] SelectedFeatureClasses
        {
            get
            {
                // Flattens groups into their child nodes and keeps the checked children. A group's
                // own check is not read directly, and nodes whose Tag is not an IFeatureClass are
                // dropped.
                return trvFeatureClasses.Nodes.OfType<TreeNode>()
                    .SelectMany(node => node.Nodes.OfType<TreeNode>(), (node, childNode) => new { node, childNode })
                    .Where(pair => pair.childNode.Checked)
                    .Select(pair => pair.childNode.Tag)
                    .OfType<IFeatureClass>()
                    .ToArray();
            }
        }

        private Double? Area
        {
            get
            {
                return (RuleType == FogTopologyRuleType.Gap) ? numArea.DoubleValue : (Double?)null;
            }
        }
        #endregion "properties"

        #region events

        /// <summary>
        /// Событие, возникающее при загрузке формы
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Clears any result from an earlier showing so that only a new OK sets it.
            Rule = null;

            // Only for a modeless form: shows a size grip on sizable borders and turns on
            // KeyPreview so OnKeyDown receives Escape before the child controls do.
            if (!Modal)
            {
                if (FormBorderStyle == FormBorderStyle.Sizable || FormBorderStyle == FormBorderStyle.SizableToolWindow)
                {
                    SizeGripStyle = SizeGripStyle.Show;
                }
                KeyPreview = true;
            }
        }

        /// <summary>
        /// Событие, возникающее при нажатии клавиши на клиавиатуре
        /// (используется для закрытия окна клавишей "ESC" в случае, если окно - не диалог)
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && !Modal && e.KeyCode == Keys.Escape)
            {
                btnCancel.PerformClick();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Событие, возникающее при освобождении памяти контролов
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Событие, возникающее при изменении выбранного типа правил кластера
        /// </summary>
        private void cmbRuleTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            var ruleTypeInfo = (IFogTopologyRuleTypeInfo)cmbRuleTypes.SelectedItem;

            // The area input is enabled only for Gap, and the tree is disabled for the None type.
            lblArea.Enabled = numArea.Enabled = ruleTypeInfo.Type == FogTopologyRuleType.Gap;

            txtDescription.Text = ruleTypeInfo.Description;

            trvFeatureClasses.Enabled = (ruleTypeInfo.Type != FogTopologyRuleType.None);

            CheckOkButtonEnableState();
        }

        /// <summary>
        /// Событие, возникающее при начале редактирования названия правила
        /// </summary>
        private void txtRuleName_TextChanged(object sender, EventArgs e)
        {
            CheckOkButtonEnableState();
        }

        /// <summary>
        /// Событие, возникающее при завершении редактирования названия правила
        /// </summary>
        private void txtRuleName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The comparison ignores case under the current culture, so "Rule1" and "rule1" count
            // as the same name.
            const StringComparison stringComparison = StringComparison.CurrentCultureIgnoreCase;

            if (m_topology == null)
            {
                return;
            }

            var newRuleName = RuleName;

            // При редактировании правила, ignore own rule name
            if ((RuleToEdit != null) && string.Equals(RuleToEdit.Name, newRuleName, stringComparison))
            {
                return;
            }

            if (m_topology.AllRules.Any(rule => string.Equals(rule.Name, newRuleName, stringComparison)))
            {
                // Cancelling the Validating event keeps focus in the name box. Cancel and Help
                // have CausesValidation set to false, so they still work while a duplicate name is
                // entered.
                e.Cancel = true;
                CommonUtils.ShowWarningMessage(this, FOG.Common.Properties.Resources.ITEM_EXISTS);
            }
        }

        /// <summary>
        /// Событие, возникающее при нажатии на кнопку "Отмена"
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Событие, возникающее при нажатии на кнопку "ОК"
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            // Rule can be null here, when no type is selected or creation fails, yet DialogResult
            // is still OK.
            Rule = GetOrCreateRule();
            Close();
        }

        /// <summary>
        /// Событие, возникающее при нажатии на кнопку "Помощь"
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Событие, возникающее при проверке/снятии проверки с элемента дерева
        /// </summary>
        private void TreeNodeAfterCheck(object sender, TreeViewEventArgs e)
        {
            // Copies a parent's check state to all of its children. Each child raises AfterCheck
            // in turn but has no children, so the cascade stops after one level. Unchecking a
            // single child does not clear its parent.
            if (e.Node.Nodes.Count > 0)
            {
                foreach (TreeNode childNode in e.Node.Nodes)
                {
                    childNode.Checked = e.Node.Checked;
                }
            }
        }

        #endregion events

        #region forms

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label lblRuleName;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FogCatchmentTopologyRuleDialog));
            this.txtRuleName = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.cmbRuleTypes = new System.Windows.Forms.ComboBox();
            this.trvFeatureClasses = new System.Windows.Forms.TreeView();
            this.grbDescription = new System.Windows.Forms.GroupBox();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.grbProperties = new System.Windows.Forms.GroupBox();
            this.lblArea = new System.Windows.Forms.Label();
            this.numArea = new FOG.Common.FogNumericControl(this.components);
            this.grbFeatureClasses = new System.Windows.Forms.GroupBox();
            this.btnHelp = new System.Windows.Forms.Button();
            System.Windows.Forms.Label lblBasicRuleType;
            lblRuleName = new System.Windows.Forms.Label();
            lblBasicRuleType = new System.Windows.Forms.Label();
            this.grbDescription.SuspendLayout();
            this.grbProperties.SuspendLayout();
            this.grbFeatureClasses.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblRuleName
            // 
            resources.ApplyResources(lblRuleName, "lblRuleName");
            lblRuleName.Name = "lblRuleName";
            // 
            // lblBasicRuleType
            // 
            resources.ApplyResources(lblBasicRuleType, "lblRuleType");
            lblBasicRuleType.Name = "lblRuleType";
            // 
            // txtRuleName
            // 
            resources.ApplyResources(this.txtRuleName, "txtRuleName");
            this.txtRuleName.Name = "txtRuleName";
            this.txtRuleName.TextChanged += new System.EventHandler(this.txtRuleName_TextChanged);
            this.txtRuleName.Validating += new System.ComponentModel.CancelEventHandler(this.txtRuleName_Validating);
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
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // cmbRuleTypes
            // 
            resources.ApplyResources(this.cmbRuleTypes, "cmbRuleTypes");
            this.cmbRuleTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRuleTypes.FormattingEnabled = true;
            this.cmbRuleTypes.Name = "cmbRuleTypes";
            // 
            // trvFeatureClasses
            // 
            this.trvFeatureClasses.CheckBoxes = true;
            resources.ApplyResources(this.trvFeatureClasses, "trvFeatureClasses");
            this.trvFeatureClasses.Name = "trvFeatureClasses";
            this.trvFeatureClasses.ShowNodeToolTips = true;
            this.trvFeatureClasses.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TreeNodeAfterCheck);
            // 
            // grbDescription
            // 
            resources.ApplyResources(this.grbDescription, "grbDescription");
            this.grbDescription.Controls.Add(this.txtDescription);
            this.grbDescription.Name = "grbDescription";
            this.grbDescription.TabStop = false;
            // 
            // txtDescription
            // 
            resources.ApplyResources(this.txtDescription, "txtDescription");
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ReadOnly = true;
            // 
            // grbProperties
            // 
            resources.ApplyResources(this.grbProperties, "grbProperties");
            this.grbProperties.Controls.Add(this.txtRuleName);
            this.grbProperties.Controls.Add(lblRuleName);
            this.grbProperties.Controls.Add(this.lblArea);
            this.grbProperties.Controls.Add(this.numArea);
            this.grbProperties.Controls.Add(this.cmbRuleTypes);
            this.grbProperties.Controls.Add(lblBasicRuleType);
            this.grbProperties.Name = "grbProperties";
            this.grbProperties.TabStop = false;
            // 
            // lblArea
            // 
            resources.ApplyResources(this.lblArea, "lblArea");
            this.lblArea.Name = "lblArea";
            // 
            // numArea
            // 
            resources.ApplyResources(this.numArea, "numArea");
            this.numArea.Max = double.MaxValue;
            this.numArea.Min = double.MinValue;
            this.numArea.Name = "numArea";
            this.numArea.Precision = 2;
            this.numArea.Value = null;
            // 
            // grbFeatureClasses
            // 
            resources.ApplyResources(this.grbFeatureClasses, "grbFeatureClasses");
            this.grbFeatureClasses.Controls.Add(this.trvFeatureClasses);
            this.grbFeatureClasses.Name = "grbFeatureClasses";
            this.grbFeatureClasses.TabStop = false;
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.CausesValidation = false;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // FogCatchmentTopologyRuleDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.grbFeatureClasses);
            this.Controls.Add(this.grbProperties);
            this.Controls.Add(this.grbDescription);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "FogCatchmentTopologyRuleDialog";
            this.grbDescription.ResumeLayout(false);
            this.grbDescription.PerformLayout();
            this.grbProperties.ResumeLayout(false);
            this.grbProperties.PerformLayout();
            this.grbFeatureClasses.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion forms
    }
}
