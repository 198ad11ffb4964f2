/*
 * Represents one node of the network view, either a Schacht or a Knoten, as a Go basic node. Each
 * node carries its element type, its name, its fill-colour state, a tooltip text and a
 * DiagramMenuHandler. ResetColor and SetColor notify the network view around real colour changes,
 * and SetSize resizes the shape while keeping its location. Tooltips come from static query caches
 * shared by all nodes and reloaded when the active database changes. Static helpers find a node by
 * name, list a node's other links, and collect every simple path between two nodes by depth-first
 * search, storing each path as a Netzpfad of node and link names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Northwoods.Go;
using Evdania.Gui.Controls;
using System.Data;
using System.Linq;
using System.Xml;

namespace Evdania.Viewer.Core
{
    /// <summary>
    /// Knoten des Viewer
    /// </summary>
	public class DiagramNode : Northwoods.Go.GoBasicNode, IEvdaniaNetzElement, IEvdaniaNetzansichtLSNode
	{
		/// <summary>
		/// Must be set first, because the size, colour and border steps in the constructor all read
		/// it.
		/// </summary>
		ProduktabhaengigeEinstellung prodEinst;

        private string m_Art;
        /// <summary>
        /// Typ des Knoten (Schacht, Knoten)
        /// </summary>
        public string Art
        {
            get { return m_Art; }
            set { m_Art = value; }
        }

        private string m_Name;
        /// <summary>
        /// Name des Netzelements
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Writable here, but changing it does not recolour the node until ResetColor is called.
        /// </summary>
        private int m_ElementtypNummer;
        public int ElementtypNummer
        {
            get { return m_ElementtypNummer; }
            set { m_ElementtypNummer = value; }
        }

        private DiagramMenuHandler menu;
        /// <summary>
        /// Referenz auf das Kontextmenu der Haltung/des Rohrs
        /// </summary>
        internal DiagramMenuHandler MenueHandler
        {
            get { return menu; }
        }

        /// <summary>
        /// StandardTooltipText
        /// </summary>
        private string stdTooltipText;
        /// <summary>
        /// Standard-Text für den ToolTip
        /// </summary>
        public string StandardTooltipText
        {
            get { return stdTooltipText; }
        }


		/// <summary>
		/// One shared pen, used for every node drawn without a border.
		/// </summary>
		static Pen emptyPen = new Pen(Color.Empty);

		public DiagramNode(NetzansichtView view, int ElementtypNumber, string art, string name,
			List<XmlNode> diagramme, Dictionary<int, XmlNode> infos)
		{
			prodEinst = view.Einstellungen;

			AutoRescales = true;

			// Starts at the normal size without moving the node's location.
			SetSizeKeepingLocation(new SizeF(prodEinst.KnotenSize, prodEinst.KnotenSize));
			// The port is not drawn, so only the shape is visible.
			Port.Style = GoPortStyle.None;

			// Must come before ResetColor, which picks the fill by this number.
			m_ElementtypNummer = ElementtypNumber;
			
			this.ResetColor();
			this.Shape.BrushForeColor = Shape.BrushColor;
			if (!prodEinst.KnotenMitUmrandung)
			{
				this.Pen = emptyPen;
			}
			m_Art = art;
			m_Name = name;

			menu = new DiagramMenuHandler(ElementtypNumber, name, diagramme, infos);

			// A colour stored under this name in the active database overrides the default fill
			// and enlarges the node to the coloured size. It is set directly, without the
			// notifications that SetColor sends.
			if (ViewerManager.Manager.AktuelleDatenbank.DictKnotenFarbe.ContainsKey(name))
			{
				Shape.BrushColor = ViewerManager.Manager.AktuelleDatenbank.DictKnotenFarbe[name];
				SetSize(prodEinst.KnotenSizeEingefaerbt);
			}

            UpdateTooltipText();
		}

        /// <summary>
        /// aktualisiert den anzuzeigenden ToolTip-Text
        /// </summary>
        private void UpdateTooltipText()
        {
            // The base text "Art: Name" is always kept, and extra lines are added only for
            // Schacht. Any exception while reading, such as a name absent from the EXTRAN
            // dictionary, leaves only the base text.
            stdTooltipText = m_Art + ": " + m_Name;

            try
            {
                if (m_Art.Equals("Schacht"))
                {
                    // EXTRAN mode shows two maximum values. For example, WASSERSTAND 123.456 and
                    // WASSERSTANDSOHLE 1.2 give the lines "123.46 m NN" and "1.20 m". If either
                    // value fails to parse, neither line is added.
                    if (ViewerManager.Manager.AktuelleDatenbank.CurrentMode.Programmname.Equals("EXTRAN"))
                    {
                        DataRow dr = DictTooltipExtran[m_Name];
                        double d1, d2;
                        if (double.TryParse(dr["WASSERSTAND"].ToString(), out d1)
                            && double.TryParse(dr["WASSERSTANDSOHLE"].ToString(), out d2))
                        {
                            stdTooltipText += "\n  " + d1.ToString("N02") + " m NN";
                            stdTooltipText += "\n  " + d2.ToString("N02") + " m";
                        }
                    }
                    else
                    {
                        string itemName;
                        double d1, d2;
                        // The first row with this name decides. Both heights must parse or nothing
                        // is appended; for example, 105.5 and 102.25 appear as 105.50 and 102.25
                        // after their abbreviations.
                        foreach (DataRow dr in TooltipTypeElseFilled.Rows)
                        {
                            itemName = dr["NAME"].ToString();
                            if (itemName.Equals(m_Name))
                            {
                                if (!double.TryParse(dr["DECKELHOEHE"].ToString(), out d1)
                                    || !double.TryParse(dr["SOHLHOEHE"].ToString(), out d2))
                                    break;
                                stdTooltipText += "\n  " + Properties.Resources.Deckelhoehe_AbkFuerTooltip
                                    + "\t" + d1.ToString("N02")
                                    + "\n  " + Properties.Resources.Sohlhoehe_AbkFuerTooltip
                                    + "\t" + d2.ToString("N02");
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs even after an exception, so the Go tooltip is always set to stdTooltipText.
                base.ToolTipText = stdTooltipText;
            }
        }

        /// <summary>
        /// Replaces the handler with one built from new lists, keeping this node's type number and
        /// name.
        /// </summary>
        public void ResetMenueHandler(List<XmlNode> diagramme, Dictionary<int, XmlNode> infos)
        {
            menu = new DiagramMenuHandler(m_ElementtypNummer, m_Name, diagramme, infos);
        }

        /// <summary>
        /// Es wird ein ContextMenu zurückgegeben, das alle Elemente der aktuellen Selektion umfasst.
        /// Bei Auswahl eines MenuItems der 2. Ebene wird das eigentlichen Element angesprochen.
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override GoContextMenu GetContextMenu(GoView view)
        {
            // With exactly one selected object, this node's handler menu is returned directly.
            if (view.Selection.Count == 1)
            {
                return menu.GetContextMenu(view);
            }

            // For a multi-selection, each selected DiagramNode gets one submenu titled "Art:
            // Name". Selected links and other objects add nothing here.
            GoContextMenu cm = new GoContextMenu(view);
            string title;
            List<MenuItem> subMenu;

            MenuItem miSub;
            foreach (GoObject go in view.Selection.Backwards)
            {
                title = "";
                subMenu = null;
                if (go is DiagramNode)
                {
                    title = (go as DiagramNode).Art + ": " + (go as DiagramNode).Name;
                    subMenu = (go as DiagramNode).menu.GetContextMenuItems(view);
                }

                if (subMenu != null)
                {
                    miSub = new MenuItem(title);
                    cm.MenuItems.Add(miSub);

                    foreach (MenuItem item in subMenu)
                    {
                        miSub.MenuItems.Add(item);
                    }
                }
            }
            return cm;
		}




		/// <summary>
		/// Restores the type's default fill and the normal size. The view is notified only when the
		/// colour changes, while the size is reset through SetSize every time.
		/// </summary>
		public void ResetColor()
		{
			Color c = prodEinst.getKnotenFarbe(m_ElementtypNummer);

			if (c != Shape.BrushColor)
			{
				if (ViewerManager.Manager.Netzansicht != null)
				{
					ViewerManager.Manager.Netzansicht.InfoFarbeAufgegeben(this);
				}

				Shape.BrushColor = c;

				if (ViewerManager.Manager.Netzansicht != null)
				{
					ViewerManager.Manager.Netzansicht.InfoFarbeErhalten(this);
				}
			}

			SetSize(prodEinst.KnotenSize);
		}

		/// <summary>
		/// Applies a fill chosen by the caller and the enlarged coloured size, with the same
		/// notification order as ResetColor.
		/// </summary>
		public void SetColor(Color farbe)
		{
			if (farbe != Shape.BrushColor)
			{
				if (ViewerManager.Manager.Netzansicht != null)
				{
					ViewerManager.Manager.Netzansicht.InfoFarbeAufgegeben(this);
				}

				Shape.BrushColor = farbe;

				if (ViewerManager.Manager.Netzansicht != null)
				{
					ViewerManager.Manager.Netzansicht.InfoFarbeErhalten(this);
				}
			}

			SetSize(prodEinst.KnotenSizeEingefaerbt);
		}

        #region static methods
        /// <summary>
        /// sucht den Knoten mit dem angegebenen Namen auf dem Document
        /// ACHTUNG: kein Unterschied zwischen Schacht & Knoten (der erste, auf den getroffen wird, wird genommen,
        /// im Netz existiert sowieso maximal ein Element)
        /// </summary>
        /// <param name="name"></param>
        /// <param name="document"></param>
        /// <returns></returns>
        public static DiagramNode FindNode(string name, GoDocument document)
        {
            // Linear scan returning the first DiagramNode whose Name matches (ordinal comparison),
            // or null.
            foreach (GoObject go in document)
            {
                if (go is DiagramNode && (go as DiagramNode).Name == name)
                {
                    return go as DiagramNode;
                }
            }
            return null;
        }

        /// <summary>
        /// sucht alle Pfade zwischen 2 Knoten
        /// returns true, wenn mindestens 1 Pfad gefunden
        /// </summary>
        /// <param name="start"></param>
        /// <param name="ende"></param>
        /// <param name="nurRohre">wenn nur Rohre gesucht werden sollen</param>
        /// <param name="listeKnoten">Referenz auf im aktuellen Pfad genommene Knoten</param>
        /// <param name="listeKanten">Referenz auf im aktuellen Pfad genommene Kanten</param>
        /// <returns></returns>
        public static bool GetListPaths(DiagramNode start, DiagramNode ende, bool nurRohre,
                                    List<string> listeKnoten, List<string> listeKanten,
                                    DiagramLink prevKante, 
                                    ref List<Netzpfad> gefundenePfade, ref bool grenzeErreicht)
        {
            // Depth-first search over simple paths. listeKnoten and listeKanten act as shared
            // stacks for the current path: each call pushes its start node, and each link is
            // pushed before recursing and popped afterwards. A copy of the stacks goes into
            // gefundenePfade each time ende is reached. pathFound reports whether this call or any
            // deeper call reached ende.
            bool pathFound = false;

            if (listeKanten == null)
            {
                listeKanten = new List<string>();
            }
            if (listeKnoten == null)
            {
                listeKnoten = new List<string>();
            }

            // Entering ende as start ends the branch. The caller has already appended ende and
            // pops it again after this returns.
            if (start == ende)
            {
                return false;
            }
            // Visited nodes are marked by name, so a name already on the path is never entered
            // twice.
            if (listeKnoten.Contains(start.Name))
            {
                return false;
            }
            listeKnoten.Add(start.Name);

            GoLabeledLink glLink;
            DiagramLink link;
            IGoNode foundNode;
            Netzpfad np;
            // Example for the chain A–B–C, searched from A to C: A pushes [A], and link AB leads
            // to B with links [AB]. B pushes [A,B], skips AB as prevKante, and link BC reaches C,
            // so [A,B,C] and [AB,BC] are stored. On return, C and BC are popped, then B and AB,
            // leaving [A] and returning true.
            foreach (IGoLink igoLink in start.Links)
            {
                glLink = (GoLabeledLink)igoLink;
                if (glLink is DiagramLink)
                {
                    link = glLink as DiagramLink;
                    // Skips the link the search just arrived on, so it does not step straight
                    // back.
                    if (prevKante != link)
                    {
                        foundNode = null;
                        // A link is followed whichever way it points, so the search treats the
                        // network as undirected.
                        if (link.FromNode == start)
                        {
                            foundNode = link.ToNode;
                        }
                        else if (link.ToNode == start)
                        {
                            foundNode = link.FromNode;
                        }

                        //fals die aktuully getestete Kante an einem Knoten gleichen Namens anliegt, in den bereits im Pfad aufgenommen wurde,
                        // wird diese nicht berücksichtigt
                        if (foundNode != null)
                        {
                            if (!(foundNode is DiagramNode))
                            {
                                pathFound = false;
                            }
                            if (!listeKnoten.Contains((foundNode as DiagramNode).Name))
                            {
                                // With nurRohre set, only type-0 links (Rohre) are followed.
                                if (!nurRohre || link.ElementtypNummer == 0)
                                {
                                    // A link name already on the path ends this call with false,
                                    // without trying the remaining links.
                                    if (listeKanten.Contains(link.Name)) // Kante schon genommen
                                    {
                                        return false;
                                    }
                                    listeKanten.Add(link.Name);

                                    if (foundNode == ende)
                                    {
                                        listeKnoten.Add(ende.Name);
                                        pathFound = true;

                                        if (gefundenePfade == null)
                                        {
                                            gefundenePfade = new List<Netzpfad>();
                                        }
                                        // Copies the lists, because the originals keep changing
                                        // while the search backtracks.
                                        np = new Netzpfad(new List<string>(listeKnoten.ToArray()),
                                                                new List<string>(listeKanten.ToArray()));

                                        gefundenePfade.Add(np);
                                    }

                                    // Depth limit: a path is extended only while fewer than 50
                                    // links are on the stack.
                                    if (listeKanten.Count < 50)
                                    {
                                        //recurrence
                                        if (GetListPaths(foundNode as DiagramNode, ende, nurRohre,
                                            listeKnoten, listeKanten, link, ref gefundenePfade, ref grenzeErreicht))
                                        {
                                            pathFound = true;
                                        }

                                        {
                                            // The node pushed by the recursive call, or the ende
                                            // appended above, is on top exactly when nodes
                                            // outnumber links by one. Popping it and then this
                                            // link restores the lists to their state before this
                                            // link.
                                            if (listeKnoten.Count == listeKanten.Count + 1)
                                            {
                                                listeKnoten.RemoveAt(listeKnoten.Count - 1);
                                            }
                                            if (listeKanten.Count > 0)
                                            {
                                                listeKanten.RemoveAt(listeKanten.Count - 1);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Limit reached: undoes this link, and also ende if it was
                                        // just appended. Then it sets grenzeErreicht and returns
                                        // false, abandoning the node's remaining links.
                                        if (listeKanten.Count > 0)
                                        {
                                            listeKanten.RemoveAt(listeKanten.Count - 1);
                                        }
                                        if (listeKnoten.Count == listeKanten.Count + 2)
                                        {
                                            listeKnoten.RemoveAt(listeKnoten.Count - 1);
                                        }
                                        grenzeErreicht = true;
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return pathFound;
        }

        /// <summary>
        /// Returns the names of every link at knoten except kanteKnown. A null knoten gives an
        /// empty list, and a null kanteKnown gives all links. Each link is read as a DiagramLink to
        /// get its name.
        /// </summary>
        internal static List<string> GetAlleAnderenKanten(DiagramNode knoten, DiagramLink kanteKnown)
        {
            List<string> ret = new List<string>();
            if (knoten != null)
            {
                GoLabeledLink glLink;
                foreach(IGoLink igoLink in knoten.Links)
                {
                    glLink = (GoLabeledLink)igoLink;
                    if (kanteKnown == null || glLink != kanteKnown)
                    {
                        ret.Add((glLink as DiagramLink).Name);
                    }
                }
            }
            return ret;
        }
        #endregion

        #region IEvdaniaNetzElement members

        public string GetNetzElementToolTip(GoView view)
        {
            return this.GetToolTip(view);
        }

        public void SetNetzElementToolTip(string tooltipText)
        {
            this.ToolTipText = tooltipText;
        }

        public void ResetTooptip()
        {
            UpdateTooltipText();
        }
        #endregion

        #region private methods
        /// <summary>
        /// Resizes only when the height differs, then restores Location so the resize does not move
        /// the node.
        /// </summary>
        private void SetSize(float size)
        {
            if (size != this.Shape.Size.Height)
            {
                PointF pointf = this.Location;
                this.Shape.Size = new SizeF(size, size);
                this.Location = pointf;
            }
        }
        #endregion

        #region static members

        /// <summary>
        /// Informationen zur Anzeige der ToolTips, die aus der DB gelesen werden sollen
        /// </summary>
        private static Dictionary<string, DataRow> _dictTooltipExtran = null;
        /// <summary>
        /// Rebuilt when empty or when the active database differs from tooltipDB. The stamp is set
        /// after the loop, so TooltipTypeExtran sees the old stamp and reloads MAXWERTSCHACHT
        /// first.
        /// </summary>
        private Dictionary<string, DataRow> DictTooltipExtran
        {
            get
            {
                if (_dictTooltipExtran == null
                    || ViewerManager.Manager.AktuelleDatenbank != tooltipDB)
                {
                    _dictTooltipExtran = new Dictionary<string, DataRow>();
                    foreach(DataRow dr in TooltipTypeExtran.Rows)
                    {
                        _dictTooltipExtran.Add(dr["NAME"].ToString(), dr);
                    }
                    tooltipDB = ViewerManager.Manager.AktuelleDatenbank;
                }
                return _dictTooltipExtran;
            }
        }

        private static DataTable _dtTooltipExtran;
        /// <summary>
        /// tooltipDB is updated only by DictTooltipExtran, which reads this property before setting
        /// it.
        /// </summary>
        private DataTable TooltipTypeExtran
        {
            get
            {
                if (_dtTooltipExtran == null || ViewerManager.Manager.AktuelleDatenbank != tooltipDB)
                {
                    _dtTooltipExtran = ViewerManager.Manager.AktuelleDatenbank.DB.GetTableBySQL(
                        "SELECT NAME, WASSERSTAND, WASSERSTANDSOHLE FROM MAXWERTSCHACHT");
                }
                return _dtTooltipExtran;
            }
        }
        private static DataTable _dtTooltipTypeElse;
        private DataTable TooltipTypeElseFilled
        {
            get
            {
                // Reloaded when the active database changes.
                if (_dtTooltipTypeElse == null || ViewerManager.Manager.AktuelleDatenbank != tooltipDBElse)
                {
                    _dtTooltipTypeElse = ViewerManager.Manager.AktuelleDatenbank.DB.GetTableBySQL(
                        "SELECT NAME, DECKELHOEHE, SOHLHOEHE FROM SCHACHT");
                    // Uses its own stamp, tooltipDBElse, so this table and the EXTRAN caches
                    // reload independently.
                    tooltipDBElse = ViewerManager.Manager.AktuelleDatenbank;
                }
                return _dtTooltipTypeElse;
            }
        }

        /// <summary>
        /// These statics belong to DiagramNode only; DiagramLink keeps separate caches and stamps.
        /// </summary>
        private static DatenbankManager tooltipDB = null;
        private static DatenbankManager tooltipDBElse = null;

        #endregion

        #region IEvdaniaNetzansichtLSNode Members

        /// <summary>
        /// Lists only links that implement IEvdaniaNetzansichtLSLink; the cast still assumes
        /// GoLabeledLink.
        /// </summary>
        public List<IEvdaniaNetzansichtLSLink> ListIthwLinks
        {
            get
            {
                List<IEvdaniaNetzansichtLSLink> retList = new List<IEvdaniaNetzansichtLSLink>();

                GoLabeledLink glLink;
                foreach (IGoLink igoLink in this.Links)
                {
                    glLink = (GoLabeledLink)igoLink;
                    if (glLink is IEvdaniaNetzansichtLSLink)
                    {
                        retList.Add(glLink as IEvdaniaNetzansichtLSLink);
                    }
                }

                return retList;
            }
        }


        public bool IsNodeEqual(IEvdaniaNetzansichtLSNode otherNode)
        {
            // Reference equality: true only when both refer to the same node object.
            return (this == otherNode);
        }

        #endregion
    }

    /// <summary>
    /// One result of GetListPaths: copied node names and link names in walk order, with the node
    /// list one entry longer than the link list, e.g. [A,B,C] and [AB,BC].
    /// </summary>
    public struct Netzpfad
    {
        public List<string> listeKnoten;
        public List<string> listeKanten;
        public Netzpfad(List<string> listeKnoten, List<string> listeKanten)
        {
            this.listeKnoten = listeKnoten;
            this.listeKanten = listeKanten;
        }
	}
}
