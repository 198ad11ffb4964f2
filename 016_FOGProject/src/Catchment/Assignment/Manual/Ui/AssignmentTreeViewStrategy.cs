using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.Catchment.Assignment.Manual.Model;

namespace FOG.Project.Catchment.Assignment.Manual.Ui
{
    /// <summary>
    /// Manual Assignment TreeView Strategy.
    /// </summary>
    internal class AssignmentTreeViewStrategy : IDisposable
    {
        /// <summary>
        /// Finalizes an instance of the <see cref="AssignmentTreeViewStrategy"/> class.
        /// </summary>
        ~AssignmentTreeViewStrategy()
        {
            // Finalizer path only unhooks events; it passes false so GC.SuppressFinalize is not
            // called again.
            Dispose(false);
        }

        /// <summary>
        /// Gets or sets the Tree.
        /// </summary>
        /// <returns>The Tree.</returns>
        public TreeView Tree { get; set; }

        /// <summary>
        /// Gets or sets the AssignmentGroupCollection.
        /// </summary>
        /// <returns>The AssignmentGroupCollection.</returns>
        public IManualAssignmentSourceComponentCollection AssignmentGroupCollection { get; set; }
        /// <summary>
        /// Receives component error texts as nodes are added and whenever check states change.
        /// </summary>
        public IWarningReportingStrategy WarningStrategy { get; set; }
        /// <summary>
        /// Invoked only for left clicks inside a node's text bounds; receives null when the node's
        /// tag is not a ManualAssignmentComponent.
        /// </summary>
        public Action<IManualAssignmentComponent> NodeClick { get; set; }

        /// <summary>
        /// Initializes the TreeView.
        /// </summary>
        public void Initialize()
        {
            // Tree, AssignmentGroupCollection and WarningStrategy must be set before this call,
            // otherwise it throws on the null property.
            Tree.NodeMouseClick += OnNodeMouseClick;
            Tree.AfterCheck += AfterTreeNodeCheckBoxChecked;

            // From here on the tree mirrors the collection; Dispose removes all three handlers.
            AssignmentGroupCollection.Changed += OnAssignmentGroupCollectionChanged;
        }

        /// <summary>
        /// Gets whether this instance is empty or not.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Counts root (source) nodes only, so a tree holding nothing but roots without
                // targets is still not empty.
                return Tree.Nodes.Count == 0;
            }
        }

        /// <summary>
        /// Called when the tree is modified.
        /// </summary>
        public event EventHandler TreeViewModified;

        /// <summary>
        /// Calls the event <see cref="TreeViewModified"/>.
        /// </summary>
        private void OnTreeViewModified()
        {
            EventHandler handler = TreeViewModified;

            if (handler != null)
            {
                handler(Tree, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called when the assignment group collection is changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e"><see cref="ManualAssignmentChangedEventArgs"/> instance containing the event data.</param>
        private void OnAssignmentGroupCollectionChanged(object sender, ManualAssignmentChangedEventArgs e)
        {
            // disable event handler:
            Tree.AfterCheck -= AfterTreeNodeCheckBoxChecked;
            
            // AfterCheck is detached for the whole update, so Checked values set while building
            // nodes never write back to target assignments.
            try
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangeAction.AddRange:
                        AddAssignmentComponents(e);
                        break;

                    case NotifyCollectionChangeAction.Add:
                        AddAssignmentComponent(e);
                        break;

                    case NotifyCollectionChangeAction.Remove:
                        RemoveAssignmentComponent(e);
                        break;

                    case NotifyCollectionChangeAction.Clear:
                        CleanAssignmentComponents();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure while syncing is shown to the user instead of propagating to the
                // raiser of the collection event.
                CommonUtils.ShowErrorMessage(Tree, ex.ToString());
            }
            finally
            {
                // enable event handler:
                Tree.AfterCheck += AfterTreeNodeCheckBoxChecked;
            }   
        }

        /// <summary>
        /// Adds assignment components to the tree view.
        /// </summary>
        /// <param name="e"><see cref="ManualAssignmentChangedEventArgs"/> instance containing the event data.</param>
        private void AddAssignmentComponents(ManualAssignmentChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // The first new item decides the level of the whole range: all items are assumed to be
            // sources, or all targets of the same source.
            var newItem = e.NewItems.FirstOrDefault();
            if (newItem == null)
            {
                return;
            }

            TreeNode parentNode = null;
            TreeNodeCollection treeNodeCollection = null;
            // Anything that is not a target is treated as a root-level source.
            bool isSource = !(newItem is IManualAssignmentTarget);

            if (isSource)
            {
                treeNodeCollection = Tree.Nodes;
            }
            else
            {
                string nodeKey = GetNodeKey(((IManualAssignmentTarget)newItem).AssignmentSource);
                // Targets whose source node is not in the tree yet are dropped without any
                // message.
                parentNode = Tree.Nodes[nodeKey];

                if (parentNode != null)
                {
                    treeNodeCollection = parentNode.Nodes;
                }
            }

            if (treeNodeCollection != null)
            {
                PopulateTreeView(parentNode, e.NewItems, treeNodeCollection);
            }

            // refresh last selected node [PIMS 3484]:
            if (Tree.Nodes.Count > 0)
            {
                TreeNode lastRootNode = Tree.Nodes[Tree.Nodes.Count - 1];
                // Reassigning the same text forces the node to repaint its label.
                lastRootNode.Text = lastRootNode.Text;
                lastRootNode.Expand();
                lastRootNode.EnsureVisible();
            }

            OnTreeViewModified();
        }

        /// <summary>
        /// Adds the assignment component.
        /// </summary>
        /// <param name="e"><see cref="ManualAssignmentChangedEventArgs"/> instance containing the event data.</param>
        /// <exception cref="ArgumentOutOfRangeException">e</exception>
        private void AddAssignmentComponent(ManualAssignmentChangedEventArgs e)
        {
            // A missing item is ignored rather than reported.
            if (e == null || e.NewItem == null)
            {
                return;
            }

            var newItem = e.NewItem;
            var nodeKey = GetNodeKey(newItem);

            // check whether we are talking about a source or a target to be added
            IManualAssignmentComponent sourceElement = newItem is IManualAssignmentTarget
                                                           ? ((IManualAssignmentTarget)newItem).AssignmentSource
                                                           : null;

            // For a source, parentNode is its own existing node; for a target, it is the node of
            // its source.
            var parentNode = sourceElement == null
                                 ? Tree.Nodes[nodeKey]
                                 : Tree.Nodes[GetNodeKey(sourceElement)];

            // check args; when sourceElement is null this needs to be a source
            bool isSource = parentNode == null;
            // A null parentNode means either a new source, or a target whose source node is
            // missing, which ends in this exception.
            if (isSource && !(e.NewItem is IManualAssignmentSource))
            {
                throw new ArgumentOutOfRangeException("e", "New item is supposed to be source");
            }

            // An item whose node already exists at root level (a re-added source) fails here
            // because it is not a target.
            if (!isSource && !(e.NewItem is IManualAssignmentTarget))
            {
                throw new ArgumentOutOfRangeException("e", "New item is supposed to be target");
            }

            foreach (var error in newItem.Errors)
            {
                // Warnings are added unconditionally here, even when the node is unchecked;
                // UpdateAllWarnings later reports checked nodes only.
                WarningStrategy.AddWarning(error.ErrorText);
            }

            if (isSource)
            {
                // treat this newItem as parent
                var parent = (IManualAssignmentSource)e.NewItem;
                parentNode = CreateTreeNode(nodeKey, null, e.NewItem);
                Tree.Nodes.Add(parentNode);
                // Child target nodes of the new source are created from its current
                // AssignmentTargets.
                PopulateTreeView(parentNode, parent.AssignmentTargets);
            }
            else
            {
                // newItem is in fact a target, add it as child
                var item = (IManualAssignmentTarget)e.NewItem;

                // Get assignment
                var connection = item.Assignment;

                var treeNode = CreateTreeNode(nodeKey, connection, e.NewItem);

                // add new item to the parent node
                parentNode.Nodes.Add(treeNode);
                // A checked child forces the parent checked; an unchecked child never unchecks it.
                parentNode.Checked |= treeNode.Checked;
                // Reused so that the new target node, not its source, is expanded and scrolled
                // into view.
                parentNode = treeNode;
            }

            // Runs while AfterCheck is detached, so warnings are not recomputed here.
            parentNode.ExpandAll();
            parentNode.EnsureVisible();
            OnTreeViewModified();
        }

        /// <summary>
        /// Populates the tree view.
        /// </summary>
        /// <param name="parentTreeNode">The parent node.</param>
        /// <param name="assignmentComponents">The components.</param>
        /// <param name="treeNodeCollectionToExtend">
        /// The delta at the second level must be added to the parent treenode nodes collection and not to the own collection.
        /// This argument allows to specify this collection.
        /// </param>
        private void PopulateTreeView(TreeNode parentTreeNode, System.Collections.Generic.IEnumerable<IManualAssignmentComponent> assignmentComponents, TreeNodeCollection treeNodeCollectionToExtend = null)
        {
            // Null or empty input leaves the tree unchanged.
            if (assignmentComponents == null)
            {
                return;
            }

            if (!assignmentComponents.Any())
            {
                return;
            }

            if (treeNodeCollectionToExtend == null)
            {
                // Without an explicit collection the children go under parentTreeNode, which then
                // must not be null.
                treeNodeCollectionToExtend = parentTreeNode.Nodes;
            }

            foreach (var assignmentComponent in assignmentComponents)
            {
                string nodeKey = GetNodeKey(assignmentComponent);

                // No need to process node if it already there.
                // It is possible on add a new connection that was created internally 
                // by connection command when target was not connected and then its was auto-assinged to any other source.
                if (treeNodeCollectionToExtend.ContainsKey(nodeKey))
                {
                    // Keys are unique per collection, so an already present component is skipped
                    // and its warnings are not added again.
                    continue;
                }

                IFogRunoffSourceAssignment connection = assignmentComponent is IManualAssignmentTarget
                                                     ? ((IManualAssignmentTarget)assignmentComponent).Assignment
                                                     : null;

                // Sources get a null connection, so their nodes start unchecked with no lock
                // suffix or colour.
                TreeNode treeNode = CreateTreeNode(nodeKey, connection, assignmentComponent);

                treeNodeCollectionToExtend.Add(treeNode);
                
                foreach (var error in assignmentComponent.Errors)
                {
                    WarningStrategy.AddWarning(error.ErrorText);
                }

                // sync node checked state of current node with parent node:
                if (parentTreeNode != null)
                {
                    // Parent check state is an OR over its children: one checked child is enough.
                    parentTreeNode.Checked |= treeNode.Checked;
                }

                if (assignmentComponent is IManualAssignmentSource)
                {
                    var assignmentSource = ((IManualAssignmentSource)assignmentComponent);
                    // recursively populate children:
                    PopulateTreeView(treeNode, assignmentSource.AssignmentTargets);
                }
            }
        }

        /// <summary>
        /// Node key becomes the TreeNode name; tags hold the component for click, check and warning
        /// handling.
        /// </summary>
        private TreeNode CreateTreeNode(string key, IFogRunoffSourceAssignment connection, IManualAssignmentComponent assignmentComponent)
        {
            TreeNode node = new TreeNode
            {
                Name = key,
                Text = (connection != null && connection.IsLocked) ? string.Format("{0} {1}", assignmentComponent.ID, Resources.MANUAL_ASSIGNMENT_LOCKED_POSTFIX) : assignmentComponent.ID,
                Checked = (connection != null && connection.IsAssigned),
            };

            // Rows with status New are shown in green.
            if (connection != null
                && connection.Status == FogRowStatuses.New)
            {
                node.ForeColor = Color.Green;
            }

            node.Tag = assignmentComponent;

            return node;
        }

        /// <summary>
        /// Removes the assignment component.
        /// </summary>
        /// <param name="e"><see cref="ManualAssignmentChangedEventArgs"/> instance containing the event data.</param>
        private void RemoveAssignmentComponent(ManualAssignmentChangedEventArgs e)
        {
            // Assumes e and OldItem are non-null; unlike the add paths there is no guard.
            var oldItem = e.OldItem;

            // clear selected node for treeview
            Tree.SelectedNode = null;

            // get node key
            var nodeKey = GetNodeKey(oldItem);

            // check whether we are talking about a source or a target to be added
            IManualAssignmentComponent sourceElement = oldItem is IManualAssignmentTarget
                                                       ? ((IManualAssignmentTarget)oldItem).AssignmentSource
                                                       : null;
            // No source means a root node; removing it also removes its child target nodes.
            if (sourceElement == null)
            {
                Tree.Nodes.RemoveByKey(nodeKey);
                return;
            }

            var parentKey = GetNodeKey(sourceElement);
            // get treenode by key
            var parentNode = Tree.Nodes[parentKey];
            if (parentNode != null)
            {
                // A target whose source node is gone is left alone silently.
                parentNode.Nodes.RemoveByKey(nodeKey);
            }
        }

        /// <summary>
        /// Cleans all assignment components.
        /// </summary>
        private void CleanAssignmentComponents()
        {
            // clear selected node for treeview
            Tree.SelectedNode = null;

            // BeginUpdate/EndUpdate bracket the clear so the tree repaints once.
            Tree.BeginUpdate();
            try
            {
                Tree.Nodes.Clear();
            }
            catch (AccessViolationException)
            {
                // When clean tree while window init refresh then exeption is break execution.
                // It is very needed for user interface that storage and field widget be updated anyway.
                // just handle it and do it later.       
            }
            // Reached even after the swallowed exception, so warnings are still reset and
            // listeners notified.
            Tree.EndUpdate();
            WarningStrategy.ResetWarningControl();
            OnTreeViewModified();
        }

        /// <summary>
        /// Called when a node is mouse clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e"><see cref="TreeNodeMouseClickEventArgs"/> instance containing the event data.</param>
        private void OnNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (NodeClick != null)
            {
                if (e.Button == MouseButtons.Left)
                {
                    TreeNode node = e.Node;
                    if (node != null)
                    {
                        // Bounds covers the label only, so clicks on the checkbox or expander are
                        // not passed on.
                        if (node.Bounds.Contains(e.Location))
                        {
                            NodeClick(node.Tag as ManualAssignmentComponent);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called when the tree node checkbox is checked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e"><see cref="TreeViewEventArgs"/> instance containing the event data.</param>
        private void AfterTreeNodeCheckBoxChecked(object sender, TreeViewEventArgs e)
        {
            // Sets IsAssigned on the target first, then cascades to children and parent, whose own
            // AfterCheck calls repeat this per node but do not cascade to children again.
            TreeNode node = e.Node;
            var assignmentComponent = node.Tag as IManualAssignmentComponent;
            // Checked state processed only by target.
            if (assignmentComponent != null)
            {
                if (assignmentComponent is IManualAssignmentTarget)
                {
                    var target = (IManualAssignmentTarget)assignmentComponent;
                    // The check box writes straight into the assignment model; sources have no
                    // state of their own.
                    target.Assignment.IsAssigned = node.Checked;
                }

                // recursively enable all children:
                if (!m_reentrancyLocker && node.GetNodeCount(false) > 0)
                {
                    // avoid re-entrancy in case of parent/child node!
                    m_reentrancyLocker = true;
                    try
                    {
                        foreach (TreeNode childNode in node.Nodes)
                        {
                            // Each child assignment follows its parent, checked or unchecked.
                            childNode.Checked = node.Checked;
                        }
                    }
                    finally
                    {
                        // The flag is cleared after cascading, so this outer call still refreshes
                        // warnings below.
                        m_reentrancyLocker = false;
                    }
                }

                // enable parent node if this node is enabled
                m_reentrancyLocker = true;
                try
                {
                    // Parent rule: unchecked only once no child is checked, checked as soon as one
                    // child is.
                    TreeNode parent = node.Parent;
                    if (parent != null)
                    {
                        if (parent.Checked && !node.Checked)
                        {
                            if (parent.Nodes.Cast<TreeNode>().All(n => !n.Checked))
                            {
                                parent.Checked = false;
                            }
                        }

                        if (!parent.Checked && node.Checked)
                        {
                            parent.Checked = true;
                        }
                    }
                }
                finally
                {
                    m_reentrancyLocker = false;
                }
            }

            // Nested handler calls raised by the cascades skip the warning refresh; only the
            // outermost call rebuilds it.
            if (!m_reentrancyLocker)
            {
                UpdateAllWarnings();
            }
        }

        /// <summary>
        /// Rebuilds the warning box from scratch from every checked node in the tree.
        /// </summary>
        public void UpdateAllWarnings()
        {
            // clear warnings
            WarningStrategy.ClearWarnings();

            // add all warning
            AddErrorsRecursive(Tree.Nodes);

            // reset warning control
            WarningStrategy.ResetWarningControlIfEmpty();
        }

        /// <summary>
        /// Recursive add errors to warning control.
        /// </summary>
        /// <param name="nodes">Initial tree node structure.</param>
        private void AddErrorsRecursive(TreeNodeCollection nodes)
        {
            // An unchecked node is skipped together with its whole subtree, even checked children.
            foreach (var treeNode in nodes.Cast<TreeNode>().Where(treeNode => treeNode.Checked))
            {
                var component = treeNode.Tag as IManualAssignmentComponent;

                if (component != null)
                {
                    foreach (var error in component.Errors)
                    {
                        WarningStrategy.AddWarning(error.ErrorText);
                    }
                }

                // just scan all inder nodes
                AddErrorsRecursive(treeNode.Nodes);
            }
        }

        /// <summary>
        /// Gets the node key.
        /// </summary>
        /// <param name="assignmentComponent">The component.</param>
        /// <returns></returns>
        private static string GetNodeKey(IManualAssignmentComponent assignmentComponent)
        {
            if (assignmentComponent == null)
            {
                return null;
            }

            // Example: element internal name "Roofs" and ID "17" give key "Roofs_17"; the key is
            // unique only as long as that pair is.
            return string.Format("{0}_{1}", assignmentComponent.Element.InternalName, assignmentComponent.ID);
        }

        /// <summary>
        /// Dispose data.
        /// </summary>
        public void Dispose()
        {
            // No other fields are released; only event handlers are detached.
            Dispose(true);
        }

        /// <summary>
        /// Disposes data.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the explicit Dispose call stops the finalizer.
                GC.SuppressFinalize(this);
            }

            // unregister events
            if (Tree != null)
            {
                Tree.NodeMouseClick -= OnNodeMouseClick;
                Tree.AfterCheck -= AfterTreeNodeCheckBoxChecked;
            }

            if (AssignmentGroupCollection != null)
            {
                AssignmentGroupCollection.Changed -= OnAssignmentGroupCollectionChanged;
            }
        }

        /// <summary>
        /// Used for lock recursive methods.
        /// </summary>
        private bool m_reentrancyLocker;
    }
}
