/*
 * Shows the workspaces a map uses as a tree built from their path names, and returns the one the
 * user picks. Setting FocusMap asks CartoUtils for the map's workspaces, passing ModelWorkspace.
 * Each PathName is split on '/', '\' and ':' into a ParseTreeNode hierarchy. Chains of
 * single-child nodes without a workspace are then merged, and the result is copied into the
 * TreeView with each node's Tag holding its workspace. Start editing accepts only a node that
 * carries a workspace: it stores it in SelectedWorkspace and closes with OK; otherwise a message
 * is shown and the dialog stays open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project;

namespace Fog.Extension.Base
{
	public sealed class WorkspaceToEditDialog : StandardApplicationDialog
	{
		private IMap m_focusMap;
		private IContainer components;
		private Button btnStartEditing;
		private TreeView tvWorkspaces;
		private Label label1;
		private CheckBox chkShowEditorTools;
		private Button btnClose;
		private Button btnHelp;

		public WorkspaceToEditDialog()
		{
			InitializeComponent();
			DialogHelpCode = FogHelpCodes.WORKSPACE_TO_EDIT;
		}

		public IWorkspace SelectedWorkspace { get; private set; }

		public IWorkspace ModelWorkspace { get; set; }

		public bool ShowEditorToolbar => chkShowEditorTools.Checked;

		public IMap FocusMap
		{
			get => m_focusMap;
			set
			{
				// ModelWorkspace is read when the map is assigned, so it must be set before
				// FocusMap to have any effect; a null map leaves the tree unchanged.
				m_focusMap = value;
				if (m_focusMap != null)
				{
					var workspaces = CartoUtils.GetWorkspaces(m_focusMap, ModelWorkspace);
					FillTree(workspaces);
				}
			}
		}

		private void FillTree(IEnumerable<IWorkspace> workspaces)
		{
			// The root has an empty name, which RemovePureIntermediateNodes never merges, so the
			// root itself is never shown.
			var pathTree = new ParseTreeNode(string.Empty);
			foreach (var w in workspaces)
			{
				var path = w.PathName;
				// The returned node is the one for the last path segment; two workspaces with the
				// same path land on the same node and the later one replaces the earlier.
				var node = ParseTreeNode.AddValuesToNode(pathTree, path, 0);
				node.Workspace = w;
			}

			pathTree.RemovePureIntermediateNodes();
			tvWorkspaces.Nodes.Clear();
			foreach (var node in pathTree.Children)
			{
				// Top-level entries show their FullName so a root such as a drive keeps its
				// separators; deeper levels show only their own name.
				AddNodeToTree(node, tvWorkspaces.Nodes, true);
			}

			tvWorkspaces.Sort();
			tvWorkspaces.ExpandAll();
		}

		private void AddNodeToTree(ParseTreeNode parsedNode, TreeNodeCollection nodeCollection, bool useFullPath)
		{
			var newNode = nodeCollection.Add(useFullPath ? parsedNode.FullName : parsedNode.Name);
			newNode.Tag = parsedNode.Workspace;
			foreach (var node in parsedNode.Children)
			{
				AddNodeToTree(node, newNode.Nodes, false);
			}
		}

		/// <summary>
		/// Yields null when nothing is selected or the selected node is an intermediate path level
		/// with no workspace in its Tag.
		/// </summary>
		private IWorkspace GetSelectedWorkspace()
			=> tvWorkspaces.SelectedNode?.Tag as IWorkspace;

		private void btnStartEditing_Click(object sender, EventArgs e)
		{
			SelectedWorkspace = GetSelectedWorkspace();
			if (SelectedWorkspace == null)
			{
				CommonUtils.ShowMessage(this, Resources.SELECT_NODE_WITH_WORKSPACE, Resources.EDITING_CAPTION,
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btnHelp_Click(object sender, EventArgs e) => ShowHelp();

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(WorkspaceToEditDialog));
			btnStartEditing = new Button();
			tvWorkspaces = new TreeView();
			label1 = new Label();
			chkShowEditorTools = new CheckBox();
			btnClose = new Button();
			btnHelp = new Button();
			SuspendLayout();
			// 
			// btnStartEditing
			// 
			btnStartEditing.AccessibleDescription = null;
			btnStartEditing.AccessibleName = null;
			resources.ApplyResources(btnStartEditing, "btnStartEditing");
			btnStartEditing.BackgroundImage = null;
			btnStartEditing.Font = null;
			btnStartEditing.Name = "btnStartEditing";
			btnStartEditing.UseVisualStyleBackColor = true;
			btnStartEditing.Click += btnStartEditing_Click;
			// 
			// tvWorkspaces
			// 
			tvWorkspaces.AccessibleDescription = null;
			tvWorkspaces.AccessibleName = null;
			resources.ApplyResources(tvWorkspaces, "tvWorkspaces");
			tvWorkspaces.BackgroundImage = null;
			tvWorkspaces.Font = null;
			tvWorkspaces.Name = "tvWorkspaces";
			tvWorkspaces.PathSeparator = "|\\|";
			// 
			// label1
			// 
			label1.AccessibleDescription = null;
			label1.AccessibleName = null;
			resources.ApplyResources(label1, "label1");
			label1.Font = null;
			label1.Name = "label1";
			// 
			// chkShowEditorTools
			// 
			chkShowEditorTools.AccessibleDescription = null;
			chkShowEditorTools.AccessibleName = null;
			resources.ApplyResources(chkShowEditorTools, "chkShowEditorTools");
			chkShowEditorTools.BackgroundImage = null;
			chkShowEditorTools.Checked = true;
			chkShowEditorTools.CheckState = CheckState.Checked;
			chkShowEditorTools.Font = null;
			chkShowEditorTools.Name = "chkShowEditorTools";
			chkShowEditorTools.UseVisualStyleBackColor = true;
			// 
			// btnClose
			// 
			btnClose.AccessibleDescription = null;
			btnClose.AccessibleName = null;
			resources.ApplyResources(btnClose, "btnClose");
			btnClose.BackgroundImage = null;
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.Font = null;
			btnClose.Name = "btnClose";
			btnClose.UseVisualStyleBackColor = true;
			btnClose.Click += btnClose_Click;
			// 
			// btnHelp
			// 
			btnHelp.AccessibleDescription = null;
			btnHelp.AccessibleName = null;
			resources.ApplyResources(btnHelp, "btnHelp");
			btnHelp.BackgroundImage = null;
			btnHelp.Font = null;
			btnHelp.Name = "btnHelp";
			btnHelp.UseVisualStyleBackColor = true;
			btnHelp.Click += btnHelp_Click;
			// 
			// WorkspaceToEditDialog
			// 
			AcceptButton = btnStartEditing;
			AccessibleDescription = null;
			AccessibleName = null;
			AutoScaleMode = AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			BackgroundImage = null;
			CancelButton = btnClose;
			Controls.Add(btnHelp);
			Controls.Add(btnClose);
			Controls.Add(chkShowEditorTools);
			Controls.Add(label1);
			Controls.Add(tvWorkspaces);
			Controls.Add(btnStartEditing);
			Font = null;
			Name = "WorkspaceToEditDialog";
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Path tree used only while filling the dialog; children keep insertion order in Children
		/// and are looked up by segment name through the dictionary.
		/// </summary>
		private class ParseTreeNode
		{
			private static readonly char[] PATH_SEPARATORS = {'/', '\\', ':'};

			/// <summary>
			/// Uses the default case-sensitive comparer, so segments that differ only in case
			/// become separate siblings.
			/// </summary>
			private readonly Dictionary<string, ParseTreeNode> m_childrenByName = new Dictionary<string, ParseTreeNode>();

			public ParseTreeNode(string name)
			{
				Name = name;
				Children = new List<ParseTreeNode>();
			}

			public string Name { get; set; }

			public string FullName { get; set; }

			public List<ParseTreeNode> Children { get; private set; }

			public IWorkspace Workspace { get; set; }

			public void AddChild(ParseTreeNode node)
			{
				// A second child with an existing name is ignored, which keeps Children and the
				// dictionary in step.
				if (!m_childrenByName.ContainsKey(node.Name))
				{
					Children.Add(node);
					m_childrenByName[node.Name] = node;
				}
			}

			public ParseTreeNode this[string name]
			{
				get
				{
					m_childrenByName.TryGetValue(name, out var node);
					return node;
				}
			}

			/// <summary>
			/// For "C:\a\b\ws1" and "C:\a\b\ws2", node "C" has the single child "a" and no
			/// workspace, so it absorbs it and becomes "C:\a", then "C:\a\b"; that node has two
			/// children and stops merging, leaving ws1 and ws2 beneath it.
			/// </summary>
			public void RemovePureIntermediateNodes()
			{
				if (!string.IsNullOrEmpty(Name) && Children.Count == 1 && Workspace == null)
				{
					var child = Children[0];
					Workspace = child.Workspace;
					Children = child.Children;
					// Finds where this node's own name starts inside its FullName, so the merged
					// name keeps everything from that point in the child's FullName, separators
					// included.
					var index = FullName.LastIndexOf(Name);
					Name = child.FullName.Substring(index);
					FullName = child.FullName;
					RemovePureIntermediateNodes();
				}
				else
				{
					foreach (var child in Children)
					{
						child.RemovePureIntermediateNodes();
					}
				}
			}

			/// <summary>
			/// Walks the path one segment per call from currentIndex and returns the node for the
			/// last non-empty segment. Empty segments, such as the gap between ':' and '\' in
			/// "C:\", stay on the current node. A new node's FullName is the path prefix up to the
			/// end of its segment.
			/// </summary>
			public static ParseTreeNode AddValuesToNode(ParseTreeNode node, string pathToParse, int currentIndex)
			{
				ParseTreeNode child = null;
				var separatorIndex = pathToParse.IndexOfAny(PATH_SEPARATORS, currentIndex);
				if (separatorIndex < 0)
				{
					separatorIndex = pathToParse.Length;
				}

				var part = pathToParse.Substring(currentIndex, separatorIndex - currentIndex);
				if (string.IsNullOrEmpty(part))
				{
					child = node;
				}
				else
				{
					child = node[part];
					if (child == null)
					{
						child = new ParseTreeNode(part)
						{
							FullName = pathToParse.Substring(0, separatorIndex)
						};
						node.AddChild(child);
					}
				}

				// Recursion continues only while characters remain after the separator, so a
				// trailing separator ends the walk at the current child.
				return separatorIndex < pathToParse.Length - 1
					? AddValuesToNode(child, pathToParse, separatorIndex + 1) : child;
			}
		}
	}
}
