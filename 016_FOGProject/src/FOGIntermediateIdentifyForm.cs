/*
 * Modal dialog that lists object names in a tree grouped by layer, flashes the matching map
 * feature as the user moves through it, and on OK reports the chosen object's group name, ID and
 * OID. The two-argument constructor stores the project and name selection and wires the selection
 * events. OnLoad fills the tree from them, and OnFormClosing reads the selected node into the
 * Selected properties. Built with the parameterless constructor, the tree stays empty.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project
{
    public partial class FOGIntermediateIdentifyForm : StandardApplicationDialog
    {
        private FOG.Interfaces.ICalveNia m_project;
        private readonly IFOGObjectNameSelection m_objectNameSelection;

        public FOGIntermediateIdentifyForm()
        {
            InitializeComponent();
            DialogHelpCode = (FogHelpCodes)1657;
        }

        public FOGIntermediateIdentifyForm(FOG.Interfaces.ICalveNia project, IFOGObjectNameSelection objectNameSelection) : this()
        {
            m_project = project;
            m_objectNameSelection = objectNameSelection;
            // Single clicks are handled in NodeMouseClick because AfterSelect does not fire when
            // the already selected node is clicked again; AfterSelect only covers keyboard moves.
            treeViewFeatures.AfterSelect += treeViewFeatures_AfterSelect;
            treeViewFeatures.NodeMouseClick +=treeViewFeatures_NodeMouseClick;
        }

        /// <summary>
        /// These are set only when the dialog closes with OK and a node selected; otherwise they
        /// keep their defaults (null, null and 0).
        /// </summary>
        public string SelectedGroupName { get; private set; }
        public string SelectedId { get; private set; }
        public int SelectedOid { get; private set; }

        /// <summary>
        /// Builds one top node per non-empty group, ordered by layer name and tagged with the
        /// group's ListGroup, each holding one child per object name sorted by ID ignoring case in
        /// the current culture and tagged with that IFOGObjectName. Empty groups are filtered out,
        /// so every top node has at least one child.
        /// </summary>
        private void PopulateTreeView()
        {
            if (m_project == null || m_objectNameSelection == null)
            {
                return;
            }
            treeViewFeatures.BeginUpdate();
            var items = from groupName in m_objectNameSelection.GroupNames
                let objectNamesList = m_objectNameSelection.GetAllFromGroup(groupName)
                where objectNamesList.Count > 0
                let layerName = m_project.Structure[groupName].LayerName
                orderby layerName
                select
                    new
                    {
                        Name = layerName,
                        ObjectGroup = objectNamesList.ListGroup,
                        ObjectNamesList = objectNamesList.OrderBy(objectName => objectName.ID,StringComparer.CurrentCultureIgnoreCase)
                    };
            foreach (var item in items)
            {
                var node = treeViewFeatures.Nodes.Add(item.Name);
                node.Tag = item.ObjectGroup;
                foreach (var objectName in item.ObjectNamesList)
                {
                    node.Nodes.Add(objectName.ID).Tag = objectName;
                }
            }
            treeViewFeatures.EndUpdate();
        }

        /// <summary>
        /// Looks up the project element for the name's group, fetches the feature with the name's
        /// OID from its feature class and flashes its shape on the default map; a null name,
        /// unknown group or missing feature does nothing.
        /// </summary>
        private void FlashSelectedNodeFeature(IFOGObjectName objectName)
        {
            if (objectName != null)
            {
                var element = m_project.Structure[objectName.ParentGroup.GroupName];
                if (element != null)
                {
                    var pFeature = GdbUtils.GetFeature(element.ESRIFeatureClass, objectName.OID);
                    if (pFeature != null)
                    {
                        ApplicationContext.Current.DefaultMapContext.FlashGeometry(pFeature.Shape, 300);
                    }
                }
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            this.PopulateTreeView();

            base.OnLoad(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Only an OK close by the user with a non-empty tree is validated; Cancel, other close
            // reasons or an empty tree close without setting the Selected properties.
            if (e.CloseReason == CloseReason.UserClosing
                && DialogResult == DialogResult.OK
                && treeViewFeatures.Nodes.Count > 0)
            {
                var selectedNode = treeViewFeatures.SelectedNode;
                if (selectedNode == null)
                {
                    CommonUtils.ShowWarningMessage(this, Resources.YOU_SHOULD_SELECT_SOME_ITEM);
                    e.Cancel = true;
                    return;
                }
                // A selected top (layer) node stands for its first child, that is, the first
                // object by ID in that layer.
                if (selectedNode.Parent==null)
                {
                    if (selectedNode.Nodes.Count>0)
                    {
                        var objName = selectedNode.Nodes[0].Tag as IFOGObjectName;
                        SelectedGroupName = objName.ParentGroup.GroupName;
                        SelectedId = objName.ID;
                        SelectedOid = objName.OID;
                    }
                }
                else
                {

                    var objName = selectedNode.Tag as IFOGObjectName;
                    SelectedGroupName = objName.ParentGroup.GroupName;
                    SelectedId = objName.ID;
                    SelectedOid = objName.OID;
                }
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            m_project = null;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Escape goes through the Cancel button so it takes the same path as clicking it,
            // unless a control already handled the key.
            if (!e.Handled && e.KeyCode == Keys.Escape)
            {
                btnCancel.PerformClick();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void treeViewFeatures_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only keyboard navigation onto an object (child) node flashes here; mouse-driven
            // selection is handled by NodeMouseClick.
            if (e.Action == TreeViewAction.ByKeyboard && e.Node.Parent != null)
            {
                FlashSelectedNodeFeature(e.Node.Tag as IFOGObjectName);
            }
        }

        private void treeViewFeatures_NodeMouseClick(Object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The Bounds test ignores clicks outside the node's label, such as on the expand
                // glyph or empty row space; top nodes never flash.
                if (e.Node.Bounds.Contains(e.Location) && e.Node.Parent != null)
                {
                    FlashSelectedNodeFeature(e.Node.Tag as IFOGObjectName);
                }
            }
        }

        private void treeViewFeatures_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Double-clicking an object node's label accepts the dialog as if OK were pressed.
                if (e.Node.Bounds.Contains(e.Location) && e.Node.Parent != null)
                {
                    btnOK.PerformClick();
                }
            }
        }
    }
}
