/*
 * Shows a three-level map of tables, classes and identifiers with their duplicate counts as a tree
 * on the left, and fills the list on the right with the entries for the selected node. Assigning
 * TableNameWithIds rebuilds the tree. Each tree node's Tag holds its dictionary key, and selection
 * handling walks up to the root node to find which table's data to read.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;

namespace FOG.Project
{
    internal sealed class FOGNotUniqueIdentifiersDialog : StandardApplicationDialog
    {
        /// <summary>
        /// Outer key is a table, middle key a class, inner key an identifier mapped to how many
        /// times it occurs.
        /// </summary>
        private IDictionary<string, IDictionary<string, IDictionary<string, int>>> m_tableNameWithIds;
        
        #region Designer Fields
        
        private IContainer components;
        private Button btnClose;
        private SplitContainer splitContainer;
        private TreeView trvClasses;
        private ListView ltvIDDuplicates;
        private ColumnHeader idColumn;
        private ColumnHeader duplicateCountColumn;
        
        #endregion
        
        /// <summary>
        /// Setting this rebuilds the tree at once, so assign it after construction and before
        /// showing the dialog.
        /// </summary>
        public IDictionary<string, IDictionary<string, IDictionary<string, int>>> TableNameWithIds {
	        get { return m_tableNameWithIds; }
	        set {
		        m_tableNameWithIds = value;
		        UpdateControlContents();
	        }
        }
        
        public FOGNotUniqueIdentifiersDialog(): base() {
        	InitializeComponent();
        	btnClose.Click += btnClose_Click;
        	trvClasses.AfterSelect += trvClasses_AfterSelect;
        }
        
        /// <summary>
        /// Escape is handled here only for modeless use, because a modal dialog already closes
        /// through CancelButton.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
        	base.OnKeyDown(e);
        	if (!e.Handled && !Modal)
        	{
        		if (e.KeyCode == Keys.Escape)
        		{
        			btnClose.PerformClick();
        		}
        	}
        }
        
        /// <summary>
        /// The list's Tag remembers the FullPath of the node last shown, so selecting the same node
        /// again does not rebuild the list.
        /// </summary>
        private void trvClasses_AfterSelect(object sender, TreeViewEventArgs e)
        {
        	string tag = (string)ltvIDDuplicates.Tag;
        	if (tag == null || tag != e.Node.FullPath)
        	{
				TreeNode topNode = e.Node;
				while (topNode.Parent != null)
				{
					topNode = topNode.Parent;
				}
				
				// The root node's Tag is the table key, set in UpdateControlContents.
				IDictionary<string, IDictionary<string, int>> classIds = m_tableNameWithIds[(string)topNode.Tag];
				ltvIDDuplicates.BeginUpdate();
				ltvIDDuplicates.Items.Clear();
				
				ListViewItem lvItem;
				// A root node lists its classes with their identifier counts; for example, table T
				// holding class A with ids x:2 and y:3 shows the row "A, 2".
				if (topNode.Level == e.Node.Level)
				{
					foreach (KeyValuePair<string, IDictionary<string,int>> pair in classIds)
					{
						// Items join the single group built in InitializeComponent, although
						// ShowGroups is off.
						lvItem = new ListViewItem(ltvIDDuplicates.Groups[0]);
						lvItem.Text = pair.Key;
						lvItem.SubItems.Add(pair.Value.Count.ToString());
						ltvIDDuplicates.Items.Add(lvItem);
					}
				}
				else
				{
					// A class node uses its own key. An identifier node uses its parent's key, so
					// selecting x under A lists the same rows as A: "x, 2" and "y, 3".
					IDictionary<string, int> d = e.Node.Parent.Level == topNode.Level ? classIds[(string)e.Node.Tag] : classIds[(string)e.Node.Parent.Tag];
					
					if (d != null)
					{
						foreach (KeyValuePair<string, int> pair in d)
						{
							lvItem = new ListViewItem(ltvIDDuplicates.Groups[0]);
							lvItem.Text = pair.Key;
							lvItem.SubItems.Add(pair.Value.ToString());
							ltvIDDuplicates.Items.Add(lvItem);
						}
					}
				}
				
				ltvIDDuplicates.EndUpdate();
				ltvIDDuplicates.Tag = e.Node.FullPath;
			}
        }
        
        private void btnClose_Click(object sender, System.EventArgs e)
        {
        	DialogResult = DialogResult.Cancel;
        	Close();
        }
        
        /// <summary>
        /// Builds nodes labelled "key (count)", where the count is the number of child entries, or
        /// the duplicate count on identifier nodes. A null or empty map leaves the tree empty.
        /// </summary>
        private void UpdateControlContents()
        {
        	trvClasses.BeginUpdate();
        	trvClasses.Nodes.Clear();
        	if (m_tableNameWithIds != null && m_tableNameWithIds.Count > 0)
        	{
	        	TreeNode tnParent, tnDSName, tnClass;
	        	
			 	foreach (KeyValuePair<string, IDictionary<string, IDictionary<string, int>>> pair1 in m_tableNameWithIds)
				{
					tnParent = trvClasses.Nodes.Add(string.Format("{0} ({1})", pair1.Key, pair1.Value.Count));
					tnParent.Tag = pair1.Key;
					
				 	foreach (KeyValuePair<string, IDictionary<string, int>> classPair in pair1.Value)
					{
						tnDSName = tnParent.Nodes.Add(string.Format("{0} ({1})", classPair.Key, classPair.Value.Count));
						tnDSName.Tag = classPair.Key;
						
						foreach (KeyValuePair<string, int> pair in classPair.Value)
						{
							tnClass = tnDSName.Nodes.Add(string.Format("{0} ({1})", pair.Key, pair.Value));
							tnClass.Tag = pair.Key;
						}
					}
				}
	        }
        	trvClasses.EndUpdate();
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
        	ComponentResourceManager resources = new ComponentResourceManager(typeof(FOGNotUniqueIdentifiersDialog));
        	btnClose = new Button();
        	splitContainer = new SplitContainer();
        	trvClasses = new TreeView();
        	ltvIDDuplicates = new ListView();
        	idColumn = new ColumnHeader();
        	duplicateCountColumn = new ColumnHeader();
        	splitContainer.Panel1.SuspendLayout();
        	splitContainer.Panel2.SuspendLayout();
        	splitContainer.SuspendLayout();
        	SuspendLayout();
        	// 
        	// btnClose
        	// 
        	btnClose.AccessibleDescription = null;
        	btnClose.AccessibleName = null;
        	resources.ApplyResources(btnClose, "btnClose");
        	btnClose.BackgroundImage = null;
        	btnClose.CausesValidation = false;
        	btnClose.DialogResult = DialogResult.Cancel;
        	btnClose.Font = null;
        	btnClose.Name = "btnClose";
        	btnClose.UseVisualStyleBackColor = true;
        	// 
        	// splitContainer
        	// 
        	splitContainer.AccessibleDescription = null;
        	splitContainer.AccessibleName = null;
        	resources.ApplyResources(splitContainer, "splitContainer");
        	splitContainer.BackgroundImage = null;
        	splitContainer.Font = null;
        	splitContainer.Name = "splitContainer";
        	// 
        	// splitContainer.Panel1
        	// 
        	splitContainer.Panel1.AccessibleDescription = null;
        	splitContainer.Panel1.AccessibleName = null;
        	resources.ApplyResources(splitContainer.Panel1, "splitContainer.Panel1");
        	splitContainer.Panel1.BackgroundImage = null;
        	splitContainer.Panel1.Controls.Add(trvClasses);
        	splitContainer.Panel1.Font = null;
        	// 
        	// splitContainer.Panel2
        	// 
        	splitContainer.Panel2.AccessibleDescription = null;
        	splitContainer.Panel2.AccessibleName = null;
        	resources.ApplyResources(splitContainer.Panel2, "splitContainer.Panel2");
        	splitContainer.Panel2.BackgroundImage = null;
        	splitContainer.Panel2.Controls.Add(ltvIDDuplicates);
        	splitContainer.Panel2.Font = null;
        	// 
        	// trvClasses
        	// 
        	trvClasses.AccessibleDescription = null;
        	trvClasses.AccessibleName = null;
        	resources.ApplyResources(trvClasses, "trvClasses");
        	trvClasses.BackgroundImage = null;
        	trvClasses.Font = null;
        	trvClasses.Name = "trvClasses";
        	// 
        	// ltvIDDuplicates
        	// 
        	ltvIDDuplicates.AccessibleDescription = null;
        	ltvIDDuplicates.AccessibleName = null;
        	resources.ApplyResources(ltvIDDuplicates, "ltvIDDuplicates");
        	ltvIDDuplicates.BackgroundImage = null;
        	ltvIDDuplicates.Columns.AddRange(new ColumnHeader[] { idColumn, duplicateCountColumn });
        	ltvIDDuplicates.Font = null;
        	ltvIDDuplicates.FullRowSelect = true;
        	ltvIDDuplicates.GridLines = true;
        	// The group is built from its header text: a deserialized empty ListViewGroup has no item list on Mono.
        	ltvIDDuplicates.Groups.AddRange(new ListViewGroup[] { new ListViewGroup(resources.GetString("ltvIDDuplicates.Groups.Header"), HorizontalAlignment.Left) });
        	ltvIDDuplicates.MultiSelect = false;
        	ltvIDDuplicates.Name = "ltvIDDuplicates";
        	ltvIDDuplicates.ShowGroups = false;
        	ltvIDDuplicates.UseCompatibleStateImageBehavior = false;
        	ltvIDDuplicates.View = View.Details;
        	// 
        	// idColumn
        	// 
        	resources.ApplyResources(idColumn, "idColumn");
        	// 
        	// duplicateCountColumn
        	// 
        	resources.ApplyResources(duplicateCountColumn, "duplicateCountColumn");
        	// 
        	// FOGNotUniqueIdentifiersDialog
        	// 
        	AccessibleDescription = null;
        	AccessibleName = null;
        	resources.ApplyResources(this, "$this");
        	AutoScaleMode = AutoScaleMode.Font;
        	BackgroundImage = null;
        	CancelButton = btnClose;
        	Controls.Add(splitContainer);
        	Controls.Add(btnClose);
        	Font = null;
        	Name = "FOGNotUniqueIdentifiersDialog";
        	splitContainer.Panel1.ResumeLayout(false);
        	splitContainer.Panel2.ResumeLayout(false);
        	splitContainer.ResumeLayout(false);
        	ResumeLayout(false);
        }
    }
}
