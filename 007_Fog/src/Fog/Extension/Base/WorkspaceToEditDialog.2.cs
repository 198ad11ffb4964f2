/*
 * Lets the user choose one of the focus map's workspaces to start editing. Setting FocusMap asks
 * CartoUtils for the workspaces. FillTree then splits each PathName at '/', '\' and ':' into a
 * ParseTreeNode tree and folds chains of single-child folders. It copies the result into the
 * TreeView, with each node's Tag holding its workspace. Start Editing accepts only a node whose
 * Tag is a workspace, exposes it through SelectedWorkspace and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project;

namespace FOG.Extension.Base
{
	public sealed class WorkspaceToEditDialog : StandardApplicationDialog
	{
		/// <summary>
		/// Node of a path-segment tree: FullName is the path prefix ending with this segment, and
		/// Workspace stays null on nodes that only group other paths.
		/// </summary>
		private class ParseTreeNode
		{
			private static readonly char[] PATH_SEPARATORS = new char[] { '/', '\\', ':' };

			public ParseTreeNode(string name)
			{
				Name = name;
				Children = new List<ParseTreeNode>();
			}

			public string Name { get; set; }

			public string FullName { get; set; }

			public List<ParseTreeNode> Children { get; private set; }

			private readonly Dictionary<string, ParseTreeNode> m_childrenByName = new Dictionary<string, ParseTreeNode>();

			public void AddChild(ParseTreeNode node)
			{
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
					ParseTreeNode result;
					m_childrenByName.TryGetValue(name, out result);
					return result;
				}
			}

			public IWorkspace Workspace { get; set; }

			/// <summary>
			/// Folds a named, workspace-less node with exactly one child into that child. Name
			/// always ends FullName, so LastIndexOf finds where it starts. For example, 'C' over
			/// 'C:\Data' becomes 'C:\Data', and 'Data' (FullName 'C:\Data') over 'C:\Data\a.gdb'
			/// becomes 'Data\a.gdb'. The root has an empty Name and is never folded.
			/// </summary>
			public void RemovePureIntermediateNodes()
			{
				if (!string.IsNullOrEmpty(Name) && Children.Count == 1  && Workspace == null)
				{
					var child = Children[0];
					Workspace = child.Workspace;
					Children = child.Children;

					var pos = FullName.LastIndexOf(Name);
					Name = child.FullName.Substring(pos);
					FullName = child.FullName;
					child = null;
					// The merged node may again have a single child, so check it anew.
					RemovePureIntermediateNodes();
				}
				else
				{
					foreach (var childNode in Children)
						childNode.RemovePureIntermediateNodes();
				}
			}

			/// <summary>
			/// Consumes one segment per call and returns the node of the last one. Empty segments,
			/// as between ':' and '\' in 'C:\Data', reuse the current node, and a trailing
			/// separator ends the walk. For example, 'C:\Data\a.gdb' yields nodes with FullNames C,
			/// C:\Data and C:\Data\a.gdb.
			/// </summary>
			public static ParseTreeNode AddValuesToNode(ParseTreeNode node, string pathToParse, int currentIndex)
			{
				ParseTreeNode resultNode = null;

				var posNext = pathToParse.IndexOfAny(PATH_SEPARATORS, currentIndex);
				if (posNext < 0)
					posNext = pathToParse.Length;

				var name = pathToParse.Substring(currentIndex, posNext - currentIndex);
				if (string.IsNullOrEmpty(name))
				{
					resultNode = node;
				}
				else
				{
					resultNode = node[name];
					if (resultNode == null)
					{
						resultNode = new ParseTreeNode(name)
						{
							FullName = pathToParse.Substring(0, posNext)
						};
						node.AddChild(resultNode);
					}
				}

				if (posNext < pathToParse.Length - 1)
					return AddValuesToNode(resultNode, pathToParse, posNext + 1);
				else
					return resultNode;
			}
		}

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

			DialogHelpCode = FogHelpCodes.StartEditing;
		}

		public IWorkspace SelectedWorkspace { get; private set; }

		/// <summary>
		/// Read when FocusMap is set, so assign it first; changing it later does not rebuild the
		/// tree.
		/// </summary>
		public IWorkspace ModelWorkspace { get; set; }

		public bool ShowEditorToolbar
		{
			get { return chkShowEditorTools.Checked; }
		}

		private IMap m_focusMap;

		public IMap FocusMap
		{
			get
			{
				return m_focusMap;
			}
			set
			{
				m_focusMap = value;
				if (value != null)
				{
					var workspaces = CartoUtils.GetWorkspaces(m_focusMap, ModelWorkspace);
					FillTree(workspaces);
				}
			}
		}

		private void FillTree(IEnumerable<IWorkspace> workspaces)
		{
			var tempRootNode = new ParseTreeNode(string.Empty);

			foreach (IWorkspace workspace in workspaces)
			{
				string fullPath = workspace.PathName;
				var node = ParseTreeNode.AddValuesToNode(tempRootNode, fullPath, 0);
				// A later workspace with the same path replaces the earlier one on that node.
				node.Workspace = workspace;
			}

			tempRootNode.RemovePureIntermediateNodes();

			tvWorkspaces.Nodes.Clear();

			// Top-level nodes show their FullName, nested ones just their Name.
			foreach (var node in tempRootNode.Children)
			{
				AddNodeToTree(node, tvWorkspaces.Nodes, true);
			}

			tvWorkspaces.Sort();
			tvWorkspaces.ExpandAll();
		}

		private void AddNodeToTree(ParseTreeNode parsedNode, TreeNodeCollection nodeCollection, bool useFullPath)
		{
			var tNode = nodeCollection.Add(useFullPath ? parsedNode.FullName : parsedNode.Name);

			// Null for grouping folders, which GetSelectedWorkspace then rejects.
			tNode.Tag = parsedNode.Workspace;

			foreach (var childParsedNode in parsedNode.Children)
			{
				AddNodeToTree(childParsedNode, tNode.Nodes, false);
			}
		}

		private IWorkspace GetSelectedWorkspace()
		{
			if (tvWorkspaces.SelectedNode == null)
				return null;
			return tvWorkspaces.SelectedNode.Tag as IWorkspace;
		}

		private void btnStartEditing_Click(object sender, EventArgs e)
		{
			SelectedWorkspace = GetSelectedWorkspace();

			// A folder node or no selection keeps the dialog open with a hint.
			if (SelectedWorkspace == null)
			{
				CommonUtils.ShowMessage(this, Common.Properties.Resources.SELECT_NODE_WITH_WORKSPACE,
						Common.Properties.Resources.EDITING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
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

		private void btnHelp_Click(object sender, EventArgs e)
		{
			ShowHelp();
		}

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
			Icon = null;
			Name = "WorkspaceToEditDialog";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
