/*
 * Keeps a TreeView of the open databases, with one root node per DatenbankManager held in m_Knoten
 * and the tables and views of its mode as child nodes. Root nodes carry the manager in Tag, while
 * child nodes carry a string array of name, display name and kind. The click handlers tell the two
 * apart by Tag and walk up to the root to find the database. ViewerManager supplies the active
 * database and carries out activation and closing. MarkActiveDatabase has to run again whenever
 * the active database changes, so the bold marking stays current.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Evdania.HEManagerInterface;
using Evdania.Gui.Controls;
using Evdania.Viewer.Core;
using Evdania.Viewer.ManagerInterface;

namespace Evdania.HE_Viewer.Controls
{
    /// <summary>
    /// The tree of the open databases and their tables and views; a double click opens the table,
    /// the context menu closes a database or shows its information.
    /// </summary>
    public class UcTreeView : UserControl, IUcTreeView
    {
        public TreeView treeViewControl = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        /// <summary>
        /// One root node per database; the dictionary is what keeps a database from being added
        /// twice.
        /// </summary>
        private readonly Dictionary<DatenbankManager, TreeNode> m_Knoten = new Dictionary<DatenbankManager, TreeNode>();

        public UcTreeView()
        {
            Controls.Add(treeViewControl);
            treeViewControl.NodeMouseDoubleClick += Knoten_DoubleClick;
            treeViewControl.NodeMouseClick += Knoten_Click;
        }

        /// <summary>
        /// Write-only from outside; a null manager leaves no database marked active, and activation
        /// and closing do nothing.
        /// </summary>
        public IViewer2Fog ViewerManager { private get; set; }
        public bool IsInterneDarstellung { get; set; }
        public string PrefixActiveDbNode { get; set; } = "> ";
        public bool IsContextMenuItemInfo { get; set; } = true;
        public bool IsContextMenuItemCloseDb { get; set; } = true;
        public bool IsChangeActiveDbAllowed { get; set; } = true;

        /// <summary>Hands out the manager a new viewer window gets; null lets the window manage itself.</summary>
        public GetUcManager UcManagerDelegate { get; set; }

        public void AddDBNodeToTreeView(DatenbankManager db)
        {
            // A database already in the tree is ignored, so repeated calls keep a single root
            // node.
            if (m_Knoten.ContainsKey(db)) return;
            var node = new TreeNode(db.Basename) { Tag = db, ToolTipText = db.Dateiname };
            m_Knoten[db] = node;
            treeViewControl.Nodes.Add(node);
            MarkActiveDatabase();
        }

        public void RemoveDBNodeFromTreeView(DatenbankManager db)
        {
            TreeNode node;
            if (m_Knoten.TryGetValue(db, out node))
            {
                // The node leaves both the tree and the dictionary, so a later AddDBNodeToTreeView
                // adds it again.
                treeViewControl.Nodes.Remove(node);
                m_Knoten.Remove(db);
            }
        }

        /// <summary>Shows the active database first in bold, with the prefix before its name.</summary>
        public void MarkActiveDatabase()
        {
            // The active database is matched by file name; with no manager this is null and no
            // node is marked.
            string aktiv = ViewerManager?.ActiveDatabase;
            foreach (KeyValuePair<DatenbankManager, TreeNode> k in m_Knoten)
            {
                bool istAktiv = k.Key.Dateiname == aktiv;
                k.Value.Text = (istAktiv ? PrefixActiveDbNode : string.Empty) + k.Key.Basename;
                // A null NodeFont lets the node fall back to the tree's own font.
                k.Value.NodeFont = istAktiv ? new System.Drawing.Font(treeViewControl.Font, System.Drawing.FontStyle.Bold) : null;
            }
        }

        /// <summary>Lists the tables and views of the mode under the database and counts their rows.</summary>
        public void DisplayTables(DatenbankManager db, ViewModus mode, ref Dictionary<string, TableInfo> uebersicht)
        {
            // The dictionary is passed by ref so that a caller passing null gets a new one. An
            // existing one is cleared, so it only ever holds the entries of this database.
            if (uebersicht == null) uebersicht = new Dictionary<string, TableInfo>();
            uebersicht.Clear();
            AddDBNodeToTreeView(db);
            TreeNode dbNode = m_Knoten[db];
            // The child nodes are rebuilt from scratch on every call.
            dbNode.Nodes.Clear();
            // Without a configuration the database node stays empty and so does the overview.
            if (mode?.Config == null) return;
            // Tables are listed before views; this order decides which entry wins when a name
            // occurs twice.
            foreach (string art in new[] { "Tabelle", "Ansicht" })
            {
                foreach (XmlNode definition in mode.Config.SelectNodes("/Viewdefinition/" + art))
                {
                    string name = definition.Attributes?["Name"]?.Value;
                    // Nameless definitions are skipped, and so are repeated names, so a view named
                    // like a table is not listed.
                    if (string.IsNullOrEmpty(name) || uebersicht.ContainsKey(name)) continue;
                    string anzeige = definition.Attributes["DisplayName"]?.Value ?? name;
                    int anzahl = 0;
                    try
                    {
                        // Only tables that exist are counted; views and missing tables show 0, and
                        // a failed count is logged and also left at 0.
                        anzahl = art == "Tabelle" && db.DB.TableExists(name) ? db.DB.GetRowCountFromSelectCount(name) : 0;
                    }
                    catch (Exception e)
                    {
                        Evdania.IO.Logger.Log.Message(e);
                    }
                    uebersicht[name] = new TableInfo { Name = name, Anzahl = anzahl };
                    // For example, a table shown as "Knoten" with 12 rows becomes the node "Knoten
                    // (12)". The tag order name, display name, kind is the order
                    // Knoten_DoubleClick reads.
                    dbNode.Nodes.Add(new TreeNode(string.Format("{0} ({1})", anzeige, anzahl)) { Tag = new[] { name, anzeige, art } });
                }
            }
            dbNode.Expand();
        }

        /// <summary>
        /// Walks from the node up through its parents and returns the first manager found in a Tag,
        /// or null if there is none.
        /// </summary>
        private static DatenbankManager DatenbankVon(TreeNode node)
        {
            for (TreeNode n = node; n != null; n = n.Parent)
            {
                if (n.Tag is DatenbankManager) return (DatenbankManager)n.Tag;
            }
            return null;
        }

        private void Knoten_DoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only child nodes carry a string array, so double clicks on a root node return here.
            var tabelle = e.Node.Tag as string[];
            DatenbankManager db = DatenbankVon(e.Node);
            if (tabelle == null || db == null) return;
            UcShowTable uc = db.ShowTable(tabelle[0], tabelle[1], tabelle[2], null);
            // The delegate is applied only when the new window has no manager of its own.
            if (uc != null && UcManagerDelegate != null && uc.UcManager == null) uc.SetCustomUcManager(UcManagerDelegate);
        }

        private void Knoten_Click(object sender, TreeNodeMouseClickEventArgs e)
        {
            DatenbankManager db = DatenbankVon(e.Node);
            if (db == null) return;
            // Only a click on the root node itself counts, and a left click changes the active
            // database only when IsChangeActiveDbAllowed is set.
            if (e.Button == MouseButtons.Left && e.Node.Tag == db && IsChangeActiveDbAllowed)
            {
                ViewerManager?.SetActiveDatabase(db.Dateiname);
                MarkActiveDatabase();
            }
            else if (e.Button == MouseButtons.Right && e.Node.Tag == db)
            {
                var menu = new ContextMenu();
                if (IsContextMenuItemInfo) menu.MenuItems.Add("Info", (s, a) => MessageBox.Show(db.GetDBKurzinfo(), db.Basename));
                // Closing goes through the viewer manager with a one-element list holding this
                // database's file name.
                if (IsContextMenuItemCloseDb) menu.MenuItems.Add("Schließen", (s, a) => ViewerManager?.CloseDatabase(new List<string> { db.Dateiname }));
                menu.Show(treeViewControl, e.Location);
            }
        }
    }
}
