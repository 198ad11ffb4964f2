using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using Evdania.Viewer.Core;

namespace Evdania.Gui.Controls
{
    /// <summary>
    /// Context menu of a network element (node, link) or table row: one entry per curve diagram
    /// defined for the element's type; choosing one shows that curve of the element.
    /// </summary>
    public class ContextMenuHandler
    {
        /// <summary>Name of the element the menu is for.</summary>
        protected internal string m_Name;

        /// <summary>Number of the element type; only diagrams of this type are offered.</summary>
        protected internal int m_ElementtypNummer = -1;

        /// <summary>The diagram definitions (XML nodes with DisplayName and SQL) that can be offered.</summary>
        protected internal List<XmlNode> m_DiagrammListe;

        /// <summary>The database the curves are read from.</summary>
        protected internal IViewerDatenbankManager m_Datenbank;

        /// <summary>The menu being built.</summary>
        protected ContextMenu cm;

        private readonly List<XmlNode> m_Angeboten = new List<XmlNode>();

        /// <summary>
        /// Adds one entry per diagram of the element type; entry tags count up from the given
        /// tag (negative tags are kept for the callers' own entries).
        /// </summary>
        protected void addCommonMenuItems(int tag)
        {
            m_Angeboten.Clear();
            if (m_DiagrammListe == null)
            {
                return;
            }
            foreach (XmlNode diagramm in m_DiagrammListe)
            {
                if (!HelperClass.CheckDiagramPassend(diagramm, m_ElementtypNummer, ViewerManager.Manager.AktuelleDatenbank?.CurrentMode))
                {
                    continue;
                }
                XmlNode name = diagramm.SelectSingleNode("@DisplayName");
                var item = new MenuItem(name == null ? diagramm.Name : name.Value);
                item.Tag = tag + m_Angeboten.Count;
                item.Click += new EventHandler(contextMenuItem_Click);
                m_Angeboten.Add(diagramm);
                cm.MenuItems.Add(item);
            }
        }

        public virtual void contextMenuItem_Click(object sender, EventArgs e)
        {
            var item = sender as MenuItem;
            if (item != null && item.Tag is int)
            {
                ShowItem(item, (int)item.Tag);
            }
        }

        /// <summary>Shows the curve of the diagram with the given entry tag for the element.</summary>
        protected virtual void ShowItem(MenuItem item, int tag)
        {
            if (tag < 0 || tag >= m_Angeboten.Count)
            {
                return;
            }
            XmlNode diagramm = m_Angeboten[tag];
            List<DataTable> tables = FrmSelectGraph.ReadGanglinienTables(diagramm, m_Name, null);
            if (tables.Count == 0 || tables[0].Rows.Count == 0)
            {
                MessageBox.Show(string.Format(Viewer.Core.Properties.Resources.KeineGanglinie, m_Name));
                return;
            }
            var graph = new UcShowGraph(tables, m_Name, null, m_Datenbank == null ? string.Empty : m_Datenbank.Basename,
                ViewerManager.Manager.IsGLmitKonstanten, diagramm, m_ElementtypNummer);
            graph.PlaceUserControl();
        }
    }
}
