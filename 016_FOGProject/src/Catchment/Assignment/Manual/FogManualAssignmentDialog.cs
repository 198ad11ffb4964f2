/*
 * Lets the user pick a feature source and an assignment strategy, mirrors a manual-assignment
 * collection into a checkbox tree, and lists the error texts of checked components in a read-only
 * warnings box. The dialog performs no assignment itself: the Assign, Clear and Cancel buttons and
 * node clicks are forwarded to delegates the caller sets. The tree strategy subscribes to the
 * collection's Changed event only in OnLoad, rebuilds nodes for each change, and raises
 * TreeViewModified so the Assign button is enabled only while the tree has nodes. Checking a node
 * writes Assigned back to its row, cascades to its children and rebuilds the warnings. Closing the
 * form runs CancelClick and releases every subscription and delegate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using ExceptionHandler=FOG.Common.CommonUtils;

namespace FOG.Project.Catchment.Assignment.Manual
{
	internal partial class FogManualAssignmentDialog : StandardApplicationDialog
	{
		#region Nested types

		/// <summary>
		/// Shows a localized placeholder text until the first real warning arrives, then appends
		/// one warning per line.
		/// </summary>
		private class WarningReportingStrategy
		{
			/// <summary>
			/// True while the box holds only the placeholder, so the next AddWarning clears it and
			/// the placeholder never sits above real warnings.
			/// </summary>
			private bool m_emptyErrorField;

			public TextBox WarningTextBox { get; set; }

			/// <summary>
			/// Run after a full rebuild so that an empty box gets the placeholder back.
			/// </summary>
			public void ResetWarningControlIfEmpty()
			{
				if (string.IsNullOrEmpty(WarningTextBox.Text))
				{
					ResetWarningControl();
				}
			}

			public void ResetWarningControl()
			{
				WarningTextBox.Text = Resources.MANUAL_ASSIGNMENT_NO_WARNING;
				m_emptyErrorField = true;
			}

			/// <summary>
			/// Null or empty text is ignored. Example: after ResetWarningControl, AddWarning("a")
			/// clears the placeholder and leaves "a" plus a newline; AddWarning("b") then appends
			/// "b" below it.
			/// </summary>
			public void AddWarning([CanBeNull] string warning)
			{
				if (string.IsNullOrEmpty(warning))
				{
					return;
				}

				if (m_emptyErrorField)
				{
					ClearWarnings();
				}

				AddWarningCore(warning);

				m_emptyErrorField = false;
			}

			private void AddWarningCore([CanBeNull] string warning)
			{
				if (string.IsNullOrEmpty(warning))
				{
					return;
				}

				WarningTextBox.AppendText(warning);
				WarningTextBox.AppendText(Environment.NewLine);
			}

			/// <summary>
			/// Does not touch the flag and leaves the box empty, so callers follow it with
			/// ResetWarningControlIfEmpty, as UpdateAllWarnings does.
			/// </summary>
			public void ClearWarnings()
			{
				WarningTextBox.Clear();
			}
		}

		/// <summary>
		/// Keeps the TreeView in step with the assignment collection. Each node is named by
		/// GetNodeKey and carries its component in Tag, so the handlers can find nodes by key and
		/// get back to rows. Tree, AssignmentGroupCollection and WarningStrategy must be set before
		/// Initialize.
		/// </summary>
		private class AssignmentTreeViewStrategy : IDisposable
		{
			/// <summary>
			/// Dispose(false) still detaches the tree and collection handlers.
			/// </summary>
			~AssignmentTreeViewStrategy()
			{
				Dispose(false);
			}

			public TreeView Tree { get; set; }

			public IManualAssignmentComponentCollection AssignmentGroupCollection { get; set; }

			public WarningReportingStrategy WarningStrategy { get; set; }

			public bool IsEmpty
			{
				get { return Tree.Nodes.Count == 0; }
			}

			/// <summary>
			/// Fires when the TreeView is modified. If the TreeView contains no elements (such as after
			/// a Clear()), Tree.Nodes.Count == 0
			/// </summary>
			public event EventHandler TreeViewModified;

			/// <summary>
			/// Copied from the dialog in OnLoad and called for left clicks on a node label.
			/// </summary>
			public Action<IManualAssignmentComponent> NodeClick { get; set; }

			private void OnTreeViewModified()
			{
				var handler = TreeViewModified;
				if (handler != null)
				{
					handler(Tree, EventArgs.Empty);
				}
			}

			/// <summary>
			/// Run once, after the properties are set; every further call adds each handler again.
			/// </summary>
			public void Initialize()
			{
				Tree.NodeMouseClick += OnNodeMouseClick;
				Tree.AfterCheck += AfterTreeNodeCheckBoxChecked;
				AssignmentGroupCollection.Changed += OnAssignmentGroupCollectionChanged;
			}

			/// <summary>
			/// AfterCheck is detached while nodes are built, because setting Checked on new nodes
			/// would otherwise write rows and rebuild warnings once per node. The finally block
			/// reattaches it, and errors are shown in a message box instead of reaching the code
			/// that raised Changed. Other actions are ignored.
			/// </summary>
			private void OnAssignmentGroupCollectionChanged(object sender, ManualAssignmentChangedEventArgs e)
			{
				Tree.AfterCheck -= AfterTreeNodeCheckBoxChecked;
				try
				{
					switch (e.Action)
					{
						case NotifyCollectionChangeAction.AddRange:
							AddAssignments(e);
							break;
						case NotifyCollectionChangeAction.Add:
							AddAssignment(e);
							break;
						case NotifyCollectionChangeAction.Remove:
							RemoveAssignment(e);
							break;
						case NotifyCollectionChangeAction.Reset:
							ResetAssignments();
							break;
					}
				}
				catch (Exception ex)
				{
					ExceptionHandler.ShowErrorMessage(Tree, ex.ToString());
				}
				finally
				{
					Tree.AfterCheck += AfterTreeNodeCheckBoxChecked;
				}
			}

			/// <summary>
			/// With no Owner the items go to the root. Otherwise they go under the top-level node
			/// keyed by the owner, since the string indexer searches only that one collection. If
			/// that node is missing, nothing is added, but the last root node is still revealed and
			/// the event still fires.
			/// </summary>
			private void AddAssignments(ManualAssignmentChangedEventArgs e)
			{
				if (e == null)
				{
					return;
				}

				TreeNode ownerTreeNode = null;
				TreeNodeCollection treeNodesToExtend = null;
				if (e.Owner == null)
				{
					treeNodesToExtend = Tree.Nodes;
				}
				else
				{
					string ownerKey = GetNodeKey(e.Owner);
					ownerTreeNode = Tree.Nodes[ownerKey];
					if (ownerTreeNode != null)
					{
						treeNodesToExtend = ownerTreeNode.Nodes;
					}
				}

				if (treeNodesToExtend != null)
				{
					IList<IManualAssignmentComponent> newItems = e.NewItems;
					PopulateTreeView(treeNodesToExtend, ownerTreeNode, newItems);
				}

				if (Tree.Nodes.Count > 0)
				{
					TreeNode lastTreeNode = Tree.Nodes[Tree.Nodes.Count - 1];
					lastTreeNode.Text = lastTreeNode.Text;
					lastTreeNode.Expand();
					lastTreeNode.EnsureVisible();
				}

				OnTreeViewModified();
			}

			/// <summary>
			/// With no Owner, the item's own key is looked up at the top level; with an Owner, the
			/// owner's key is. If no node is found, an unchecked top-level node is created. If one
			/// is found, the item becomes its child, and the parent's row and checkbox are OR-ed
			/// with the item's Assigned, so a checked child checks its parent but an unchecked one
			/// never unchecks it.
			/// </summary>
			private void AddAssignment(ManualAssignmentChangedEventArgs e)
			{
				if (e == null || e.NewItem == null)
				{
					return;
				}

				string key = GetNodeKey(e.NewItem);

				IManualAssignmentComponent owner = e.Owner;
				TreeNode mainTreeNode = owner == null ? Tree.Nodes[key] : Tree.Nodes[GetNodeKey(owner)];

				if (mainTreeNode == null)
				{
					mainTreeNode = CreateTreeNode(key, e.NewItem.ID, false, false, false, e.NewItem);
					Tree.Nodes.Add(mainTreeNode);
				}
				else
				{
					IFogConnectionTableRow row = e.NewItem.ConnectionRow;
					((IManualAssignmentComponent) mainTreeNode.Tag).ConnectionRow.Assigned |= row.Assigned;
					mainTreeNode.Checked |= row.Assigned;

					TreeNode childTreeNode = CreateTreeNode
						(key, e.NewItem.ID, row.Locked, row.Assigned, row.Created, e.NewItem);
					mainTreeNode.Nodes.Add(childTreeNode);
					mainTreeNode = childTreeNode;
				}

				foreach (IAreaAssignmentError error in e.NewItem.Errors)
				{
					WarningStrategy.AddWarning(error.ErrorText);
				}

				PopulateTreeView(mainTreeNode.Nodes, mainTreeNode, e.NewItem.AssignmentTargets);

				mainTreeNode.ExpandAll();
				mainTreeNode.EnsureVisible();

				OnTreeViewModified();
			}

			/// <summary>
			/// Recursively adds one node per target and skips keys already in the target
			/// collection, so a repeated event adds no duplicates. Only nodes with a parent are
			/// coloured as new. Example: if the parent is unchecked and the second of two children
			/// has Assigned set, the parent row and checkbox become true when that child is added.
			/// </summary>
			private void PopulateTreeView(TreeNodeCollection treeNodeCollectionToExtend,
				TreeNode parentTreeNode, IList<IManualAssignmentComponent> assignmentTargets)
			{
				if (assignmentTargets.Count <= 0)
				{
					return;
				}
				foreach (IManualAssignmentComponent targetIngredient in assignmentTargets)
				{
					string key = GetNodeKey(targetIngredient);
					if (treeNodeCollectionToExtend.ContainsKey(key))
					{
						continue;
					}

					IFogConnectionTableRow row = targetIngredient.ConnectionRow;

					TreeNode subChildNode = CreateTreeNode
						(key, targetIngredient.ID, row.Locked, row.Assigned, parentTreeNode != null && row.Created,
						targetIngredient);
					treeNodeCollectionToExtend.Add(subChildNode);

					foreach (IAreaAssignmentError error in targetIngredient.Errors)
					{
						WarningStrategy.AddWarning(error.ErrorText);
					}

					if (parentTreeNode != null)
					{
						((IManualAssignmentComponent) parentTreeNode.Tag).ConnectionRow.Assigned |= subChildNode.Checked;
						parentTreeNode.Checked |= subChildNode.Checked;
					}

					if (targetIngredient.AssignmentTargets.Count > 0)
					{
						PopulateTreeView(subChildNode.Nodes, subChildNode, targetIngredient.AssignmentTargets);
					}
				}
			}

			/// <summary>
			/// Locked rows get the localized postfix after a space, new rows are drawn green, and
			/// the Tag keeps the component for the handlers.
			/// </summary>
			private TreeNode CreateTreeNode
				(string key, string text, bool addLockedPostfix, bool isChecked, bool isNew, object tag)
			{
				TreeNode treeNode = new TreeNode
				                    	{
				                    		Name = key,
				                    		Text = addLockedPostfix
				                    		       	? string.Format
				                    		       	  	("{0} {1}", text, Resources.MANUAL_ASSIGNMENT_LOCKED_POSTFIX)
				                    		       	: text,
				                    		Checked = isChecked
				                    	};

				if (isNew)
				{
					treeNode.ForeColor = Color.Green;
				}

				treeNode.Tag = tag;
				return treeNode;
			}

			/// <summary>
			/// Clears the selection before removing a node. A node with an owner is removed only
			/// from the children of the top-level owner node. No TreeViewModified is raised here,
			/// so the Assign button keeps its state.
			/// </summary>
			private void RemoveAssignment(ManualAssignmentChangedEventArgs e)
			{
				Tree.SelectedNode = null;
				string key = GetNodeKey(e.OldItem);

				IManualAssignmentComponent owner = e.Owner;
				if (owner == null)
				{
					Tree.Nodes.RemoveByKey(key);
					return;
				}

				string ownerKey = GetNodeKey(owner);
				TreeNode parentTreeNode = Tree.Nodes[ownerKey];
				if (parentTreeNode != null)
				{
					parentTreeNode.Nodes.RemoveByKey(key);
				}
			}

			/// <summary>
			/// Clears every node in one BeginUpdate/EndUpdate pass, puts the warnings back to the
			/// placeholder and raises TreeViewModified, which disables Assign.
			/// </summary>
			private void ResetAssignments()
			{
				Tree.SelectedNode = null;
				Tree.BeginUpdate();
				try
				{
					Tree.Nodes.Clear();
				}
				catch (AccessViolationException) {}
				Tree.EndUpdate();
				WarningStrategy.ResetWarningControl();
				OnTreeViewModified();
			}

			/// <summary>
			/// Only left clicks inside the node's label Bounds count, so clicks on the checkbox or
			/// the expander are ignored. A Tag that is not a ManualAssignmentComponent reaches the
			/// delegate as null.
			/// </summary>
			private void OnNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
			{
				if (NodeClick == null || e.Button != MouseButtons.Left)
				{
					return;
				}

				TreeNode node = e.Node;

				if (node == null || !node.Bounds.Contains(e.Location))
				{
					return;
				}

				NodeClick((node.Tag as ManualAssignmentComponent));
			}

			/// <summary>
			/// Set while a node pushes its state to its children; each child's Checked change
			/// raises AfterCheck again, and those nested calls return early instead of rebuilding
			/// warnings. The finally block clears it after the loop.
			/// </summary>
			private bool m_reentrancyLocker;

			/// <summary>
			/// Example: checking a node with two leaf children sets its row's Assigned, checks both
			/// children (each nested call writes its own row and returns early), and then rebuilds
			/// the warnings once.
			/// </summary>
			private void AfterTreeNodeCheckBoxChecked(object sender, TreeViewEventArgs e)
			{
				TreeNode node = e.Node;
				ManualAssignmentComponent group = node.Tag as ManualAssignmentComponent;
				if (group != null)
				{
					group.ConnectionRow.Assigned = node.Checked;

					if (node.GetNodeCount(false) > 0)
					{
						m_reentrancyLocker = true;
						try
						{
							foreach (TreeNode child in node.Nodes)
							{
								child.Checked = node.Checked;
							}
						}
						finally
						{
							m_reentrancyLocker = false;
						}
					}
				}

				if (m_reentrancyLocker)
				{
					return;
				}

				UpdateAllWarnings();
			}

			/// <summary>
			/// This updates all of the warnings in the tree recursively. This is necessary over the deeper
			/// recursive calls to ensure any already caught warnings are not duplicated.
			/// </summary>
			public void UpdateAllWarnings()
			{
				// Clears first so that warnings already shown are not listed twice, walks the
				// tree, and restores the placeholder if nothing was added.
				WarningStrategy.ClearWarnings();

				AddErrorsRecursive(Tree.Nodes);

				WarningStrategy.ResetWarningControlIfEmpty();
			}

			/// <summary>
			/// The filter runs before the recursion, so an unchecked node hides the errors of its
			/// whole subtree.
			/// </summary>
			private void AddErrorsRecursive(TreeNodeCollection nodes)
			{
				foreach (TreeNode node in nodes.Cast<TreeNode>().Where(treeNode => treeNode.Checked))
				{
					ManualAssignmentComponent assignmentGroup = node.Tag as ManualAssignmentComponent;
					if (assignmentGroup != null)
					{
						foreach (IAreaAssignmentError error in assignmentGroup.Errors)
						{
							WarningStrategy.AddWarning(error.ErrorText);
						}
					}

					AddErrorsRecursive(node.Nodes);
				}
			}

			/// <summary>
			/// Builds "InternalName_ID" from the component's element and ID; for example "Layer"
			/// and "7" give "Layer_7". A null component gives a null key.
			/// </summary>
			private static string GetNodeKey(IManualAssignmentComponent group)
			{
				if (group == null)
				{
					return null;
				}

				return string.Format("{0}_{1}", ((IFogDataLayerSet) group.Element).InternalName, group.ID);
			}

			#region IDisposable Members

			public void Dispose()
			{
				Dispose(true);
			}

			/// <summary>
			/// Removing a handler that is not attached has no effect, so a second call does no
			/// harm.
			/// </summary>
			private void Dispose(bool disposing)
			{
				if (disposing)
				{
					// Use SupressFinalize in case a subclass
					// of this type implements a finalizer
					GC.SuppressFinalize(this);
				}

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

			#endregion
		}

		#endregion

		#region Private members

		/// <summary>
		/// Backing list for Assignments and data source of the feature combo.
		/// </summary>
		private IList<IFogManualAssignmentGroupBySource> m_assignmentFeatures;
		private WarningReportingStrategy m_warningStrategy;
		private AssignmentTreeViewStrategy m_assignmentTreeStrategy;

		#endregion

		#region Constructor

		/// <summary>
		/// Wires the buttons and builds both strategies, but the collection is not watched until
		/// OnLoad runs Initialize. The warnings box starts with the placeholder.
		/// </summary>
		public FogManualAssignmentDialog([NotNull] IManualAssignmentComponentCollection assignmentGroups)
		{
			InitializeComponent();

			btnAssign.Click += Assign_Click;
			btnClear.Click += Clear_Click;
			cmbFeature.SelectedIndexChanged += Feature_SelectedIndexChanged;

			m_warningStrategy = new WarningReportingStrategy {WarningTextBox = txtWarnings};
			m_assignmentTreeStrategy = new AssignmentTreeViewStrategy
			                           	{
			                           		AssignmentGroupCollection = assignmentGroups,
			                           		Tree = trvAssignments,
			                           		WarningStrategy = m_warningStrategy
			                           	};

			m_assignmentTreeStrategy.TreeViewModified += OnTreeViewModified;

			DialogHelpCode = FogHelpCodes.Assign_DcDwDzManually;

			m_warningStrategy.ResetWarningControl();
		}

		/// <summary>
		/// Assign is enabled only while the tree has at least one node.
		/// </summary>
		private void OnTreeViewModified(object sender, EventArgs e)
		{
			btnAssign.Enabled = !m_assignmentTreeStrategy.IsEmpty;
		}

		#endregion

		/// <summary>
		/// NodeClick is copied at load time, so assigning the dialog's NodeClick later does not
		/// reach the tree.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			m_assignmentTreeStrategy.NodeClick = NodeClick;
			m_assignmentTreeStrategy.Initialize();
		}

		public void UpdateAllWarnings()
		{
			m_assignmentTreeStrategy.UpdateAllWarnings();
		}

		#region Public Members

		/// <summary>
		/// Each delegate is invoked only if set; NullifyMembers clears them all.
		/// </summary>
		public MethodInvoker AssignClick { get; set; }
		public MethodInvoker ClearClick { get; set; }
		public MethodInvoker CancelClick { get; set; }

		public Action<IManualAssignmentComponent> NodeClick { get; set; }

		/// <summary>
		/// The DataSource is cleared before DisplayMember changes and is then bound again, so the
		/// combo reloads the new list. Nothing is bound once the combo is disposed.
		/// </summary>
		public IList<IFogManualAssignmentGroupBySource> Assignments
		{
			get { return m_assignmentFeatures; }
			set
			{
				m_assignmentFeatures = value;
				if
					(!cmbFeature.Disposing && !cmbFeature.IsDisposed)
				{
					cmbFeature.DataSource = null;

					cmbFeature.DisplayMember = m_assignmentFeatures != null ? "DisplayName" : string.Empty;
					cmbFeature.DataSource = m_assignmentFeatures;
				}
			}
		}

		/// <summary>
		/// Null while the combo is disposed or has no handle yet, for example before the form is
		/// shown.
		/// </summary>
		public IFogManualAssignmentGroupBySource CurrentAssignmentFeatureClass
		{
			get
			{
				return cmbFeature.Disposing || cmbFeature.IsDisposed || !cmbFeature.IsHandleCreated
				       	? null
				       	: cmbFeature.SelectedItem as IFogManualAssignmentGroupBySource;
			}
		}

		public IFogManualAssignmentStrategy CurrentAssignmentStrategy
		{
			get
			{
				return cmbType.Disposing || cmbType.IsDisposed || !cmbType.IsHandleCreated
				       	? null
				       	: cmbType.SelectedItem as IFogManualAssignmentStrategy;
			}
		}

		#endregion

		#region UI Methods

		/// <summary>
		/// Runs on close and again on Dispose; the second time the strategy is already null, so it
		/// is disposed only once.
		/// </summary>
		private void NullifyMembers()
		{
			if (m_assignmentTreeStrategy != null)
			{
				m_assignmentTreeStrategy.Dispose();
			}

			m_assignmentTreeStrategy = null;
			m_warningStrategy = null;
			AssignClick = null;
			CancelClick = null;
			ClearClick = null;
			NodeClick = null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				NullifyMembers();

				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// CancelClick runs on every close, whatever the DialogResult is, before the delegates are
		/// released.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);

			if (CancelClick != null)
			{
				CancelClick();
			}

			NullifyMembers();
		}

		private void Clear_Click(object sender, EventArgs e)
		{
			if (ClearClick != null)
			{
				ClearClick();
			}
		}

		private void Assign_Click(object sender, EventArgs e)
		{
			if (AssignClick != null)
			{
				AssignClick();
			}
		}

		private void Help_Click(object sender, EventArgs e)
		{
			ShowHelp();
		}

		/// <summary>
		/// Close leads to OnFormClosed, which calls CancelClick.
		/// </summary>
		private void Cancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// The combo's Tag keeps the last handled index, starting at -1, so repeated events for the
		/// same index are skipped. Pressing Clear first forwards to ClearClick, then the strategy
		/// list is rebuilt for the new feature.
		/// </summary>
		private void Feature_SelectedIndexChanged(object sender, EventArgs e)
		{
			int previousIndex = Convert.ToInt32(cmbFeature.Tag ?? -1);

			if (previousIndex == cmbFeature.SelectedIndex)
			{
				return;
			}
			cmbFeature.Tag = cmbFeature.SelectedIndex;

			btnClear.PerformClick();

			// Read before the DataSource is cleared, because clearing drops the selection.
			IFogManualAssignmentStrategy previousStrategy = (IFogManualAssignmentStrategy) cmbType.SelectedItem;
			cmbType.DataSource = null;

			IFogManualAssignmentGroupBySource selectedItem = cmbFeature.SelectedItem as IFogManualAssignmentGroupBySource;
			if (selectedItem == null)
			{
				return;
			}

			IList<IFogManualAssignmentStrategy> assignmentStrategies = selectedItem.AssignmentStrategies;
			// With no strategies the type combo stays empty.
			if (assignmentStrategies == null || assignmentStrategies.Count <= 0)
			{
				return;
			}

			cmbType.DisplayMember = "DisplayName";
			cmbType.DataSource = assignmentStrategies;

			if (previousStrategy == null)
			{
				return;
			}

			// The previous strategy is selected again when a strategy with the same display name,
			// ignoring case, exists for the new feature; otherwise the selection set by binding
			// stays.
			string prevAssignmentName = previousStrategy.DisplayName;
			IFogManualAssignmentStrategy strategy = assignmentStrategies.FirstOrDefault
				(assignment => string.Equals
				               	(assignment.DisplayName,
				               	 prevAssignmentName, StringComparison.CurrentCultureIgnoreCase));

			if (strategy != null)
			{
				cmbType.SelectedItem = strategy;
			}
		}

		#endregion
	}
}
