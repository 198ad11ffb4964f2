/*
 * Represents one edge of the network view, either a Rohr or a Haltung, as a Go labeled link. Each
 * link carries its element type, its name, its colour state, a tooltip text and its own
 * context-menu handler. The constructor applies the default colour or a colour stored in the
 * database, then builds the tooltip from cached query tables. Those tables are static, shared by
 * all links, and reloaded when the active database changes. ResetColor and SetColor wrap every
 * real colour change between InfoFarbeAufgegeben and InfoFarbeErhalten calls on the network view.
 * Menus come from DiagramMenuHandler, which puts an optional info-window entry before the
 * inherited common items.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Northwoods.Go;
using Evdania.Gui.Controls;
using System.Data;
using System.Xml;

namespace Evdania.Viewer.Core
{
    /// <summary>
    /// Kante des Viewer
    /// </summary>
	public class DiagramLink : Northwoods.Go.GoLabeledLink, IEvdaniaNetzElement, IEvdaniaNetzansichtLSLink
	{
		/// <summary>
		/// Settings taken from the view in the constructor. Colour and width are read from them, so
		/// this field must be assigned before ResetColor runs.
		/// </summary>
		ProduktabhaengigeEinstellung prodEinst;

        private string m_Art;
        /// <summary>
        /// Typ der Kante (Rohr oder Haltung)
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
        /// Set only in the constructor. The value 0 marks a Rohr, and both IstRohr and the colour
        /// lookup in ResetColor test for it.
        /// </summary>
        public int ElementtypNummer
        {
            get { return m_ElementtypNummer; }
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


		public DiagramLink(NetzansichtView view, int ElementtypNummer, string art, string name,
			List<XmlNode> diagramme, Dictionary<int, XmlNode> infos)
		{
			m_Art = art;
			m_Name = name;
			// Must come before ResetColor, which reads the colour and width from these settings.
			prodEinst = view.Einstellungen;

            // Also needed by ResetColor, which chooses the colour by whether this number is 0.
            m_ElementtypNummer = ElementtypNummer;

            // Applies the default colour and the normal width; a colour stored in the database may
            // override both below.
            ResetColor();

			menu = new DiagramMenuHandler(ElementtypNummer, name, diagramme, infos);
			HighlightPen = new Pen(Brushes.Black, 2);
			HighlightPenColor = Color.Black;

			// The arrow head sits at the ToNode end, so the drawing shows the link's direction.
			this.ToArrow = true;
			this.ToArrowLength = 2.5f;
			this.ToArrowShaftLength = 2.5f;
			this.ToArrowWidth = 1.5f;

			// A colour stored under this name in the active database replaces the default and uses
			// the wider coloured width. It is set directly, without the InfoFarbe notifications
			// that SetColor sends.
			if (ViewerManager.Manager.AktuelleDatenbank.DictKantenFarbe.ContainsKey(name))
			{
				PenColor = ViewerManager.Manager.AktuelleDatenbank.DictKantenFarbe[name];
				PenWidth = prodEinst.KanteWidthEingefaerbt;
			}

            // Runs last, after Art and Name are set, because the text starts with them.
            UpdateTooltipText();
			
		}


        /// <summary>
        /// aktualisiert den anzuzeigenden ToolTip-Text
        /// </summary>
        private void UpdateTooltipText()
        {
            // The base text "Art: Name" is always kept, and the try block only appends values. Any
            // exception thrown while reading, such as a name missing from the EXTRAN dictionary,
            // leaves just the base text.
            stdTooltipText = m_Art + ": " + m_Name;

            try
            {
                // Only Haltung links get extra lines; every other kind shows the base text alone.
                if (m_Art.Equals("Haltung"))
                {
                    // In EXTRAN mode the maximum flow is shown. For example, DURCHFLUSS 0.12345
                    // becomes a second line "0.123 cbm/s" (three decimals, formatted in the
                    // current culture).
                    if (ViewerManager.Manager.AktuelleDatenbank.CurrentMode.Programmname.Equals("EXTRAN"))
                    {
                        DataRow dr = DictTooltipExtran[m_Name];
                        double d;
                        if (double.TryParse(dr["DURCHFLUSS"].ToString(), out d))
                        {
                            stdTooltipText += "\n  " + d.ToString("N03") + " cbm/s";
                        }
                    }
                    else
                    {
                        int type=-1;
                        string itemName;
                        // Linear scan for the row with this name. Only the first matching row
                        // counts, because every branch below ends with break.
                        foreach (DataRow dr in TooltipTypeElseFilled.Rows)
                        {
                            itemName = dr["NAME"].ToString();
                            if (itemName.Equals(m_Name))
                            {
                                // If PROFILTYP does not parse, TryParse sets type to 0, so the
                                // height/width branch is taken.
                                int.TryParse(dr["PROFILTYP"].ToString(), out type);

                                // Type 1 shows only a diameter. GEOM1 is GEOMETRIE1 scaled by 1000
                                // in the query, so a stored 0.3 appears as 300.
                                if (type == 1)
                                {    // rund
                                    double d;
                                    if (!double.TryParse(dr["GEOM1"].ToString(), out d))
                                        break;
                                    stdTooltipText += "\n  " + Properties.Resources.Durchmesser_AbkFuerTooltip 
                                        + "\t" + d.ToString("N00");
                                    break;
                                }
                                // Other profiles show GEOM1 / GEOM2; for example, 0.8 and 0.6
                                // appear as "800 / 600". Both values must parse, otherwise nothing
                                // is appended.
                                double h, w;
                                if (!double.TryParse(dr["GEOM1"].ToString(), out h)
                                    || !double.TryParse(dr["GEOM2"].ToString(), out w))
                                    break;
                                stdTooltipText += "\n  " + h.ToString("N00") 
                                    + " / " + w.ToString("N00");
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
		/// Replaces the handler with one built from new diagram and info lists, keeping this link's
		/// type number and name.
		/// </summary>
		public void ResetMenueHandler(List<XmlNode> diagramme, Dictionary<int, XmlNode> infos)
		{
			menu = new DiagramMenuHandler(m_ElementtypNummer, m_Name, diagramme, infos);
		}

		/// <summary>
		/// Restores the type's default colour and the normal width. The view is told the old colour
		/// is given up before the change and the new one is held after it, but only when the colour
		/// really differs. The width is reset every time.
		/// </summary>
		public void ResetColor()
		{
			Color c = prodEinst.getKantenFarbe(m_ElementtypNummer == 0);
			if (this.PenColor != c)
			{
				if (ViewerManager.Manager.Netzansicht != null)
				{
					ViewerManager.Manager.Netzansicht.InfoFarbeAufgegeben(this);
				}

				PenColor = c;

				if (ViewerManager.Manager.Netzansicht != null)
				{
					ViewerManager.Manager.Netzansicht.InfoFarbeErhalten(this);
				}
			}

			PenWidth = prodEinst.KanteWidth;
		}

		/// <summary>
		/// Uses the same notification order as ResetColor, but with a colour chosen by the caller
		/// and the wider coloured width.
		/// </summary>
		public void SetColor(Color farbe)
		{
			if (this.PenColor != farbe)
			{
				if (ViewerManager.Manager.Netzansicht != null)
				{
					ViewerManager.Manager.Netzansicht.InfoFarbeAufgegeben(this);
				}

				PenColor = farbe;

				if (ViewerManager.Manager.Netzansicht != null)
				{
					ViewerManager.Manager.Netzansicht.InfoFarbeErhalten(this);
				}
			}

			PenWidth = prodEinst.KanteWidthEingefaerbt;
		}


        /// <summary>
        /// Es wird ein ContextMenu zurückgegeben, das alle Elemente der aktuellen Selektion umfasst.
        /// Bei Auswahl eines MenuItems der 2. Ebene wird das eigentlichen Element angesprochen.
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override GoContextMenu GetContextMenu(GoView view)
        {
            // With exactly one selected object, this link's own handler menu is returned
            // unchanged.
            if (view.Selection.Count == 1)
            {
                return menu.GetContextMenu(view);
            }

            // For a multi-selection, each selected DiagramLink gets one submenu titled "Art: Name"
            // that holds its handler's items. Selected objects of other kinds add nothing.
            GoContextMenu cm = new GoContextMenu(view);
            string title;
            List<MenuItem> subMenu;

            MenuItem miSub;
            // Backwards walks the selection in reverse order, which sets the order of the
            // submenus.
            foreach (GoObject go in view.Selection.Backwards)
            {
                title = "";
                subMenu = null;
                if (go is DiagramLink)
                {
                    title = (go as DiagramLink).Art + ": " + (go as DiagramLink).Name;
                    subMenu = (go as DiagramLink).menu.GetContextMenuItems(view);
                }
                else if (go is GoLabeledLink && (go as GoLabeledLink).SelectionObject is DiagramLink)
                {
                    title = ((go as GoLabeledLink).SelectionObject as DiagramLink).Art + ": " +
                        ((go as GoLabeledLink).SelectionObject as DiagramLink).Name;
                    subMenu = ((go as GoLabeledLink).SelectionObject as DiagramLink).menu.GetContextMenuItems(view);
                }

                // subMenu stays null only for unmatched objects. GetContextMenuItems returns an
                // empty list rather than null, so a matched link always gets a titled entry, even
                // if it is empty.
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



		#region static methods
		

		/// <summary>
		/// sucht die Kante mit dem angegebenen Namen auf dem Document
		/// returns null, wenn keine gefunden wurde 
		/// </summary>
		/// <param name="name"></param>
		/// <param name="document"></param>
		/// <returns></returns>
		public static DiagramLink FindLink(string name, GoDocument document)
		{
			// Linear search over the document's objects. Returns the first DiagramLink whose Name
			// equals the argument (ordinal comparison), or null.
			foreach (GoObject go in document)
			{
				if (go is DiagramLink && (go as DiagramLink).Name == name)
				{
					return go as DiagramLink;
				}
			}
			return null;
		}

		/// <summary>
		/// Same lookup, typed as GoObject; null when no link has this name.
		/// </summary>
		public static GoObject FindGoObject(string name, GoDocument document)
		{
			return FindLink(name, document);
		}

        /// <summary>
        /// setzt die Kanten mit den im angegebenen Array enthaltenen Namen auf Highlight (liest Datenbank aus)
        /// </summary>
        /// <param name="liste"></param>
        /// <param name="view"></param>
        public static void SelectList(List<string> liste, GoView view)
		{
			DiagramLink dl;
            // Names without a matching link are skipped. Each name triggers a full document scan,
            // so the cost grows with list length times document size.
            foreach (string name in liste)
			{
				dl = FindLink(name, view.Document);
				if (dl != null)
				{
					dl.Highlight = true;
				}
			}
		}

        /// <summary>
        /// löscht die Makierung bei Kanten, deren Namen im angegebenen Array vorkommen
        /// </summary>
        /// <param name="liste"></param>
        /// <param name="view"></param>
        public static void DeSelectList(List<string> liste, GoView view)
		{
            // Each name goes through DeSelect, which also ignores unknown names.
            foreach (string name in liste)
			{
				DeSelect(name, view);
			}
		}

        public static void DeSelect(string name, GoView view)
        {
            DiagramLink dl = FindLink(name, view.Document);
            if (dl != null)
            {
                dl.Highlight = false;
            }
        }
		#endregion

        #region IEvdaniaNetzElement members

        public string GetNetzElementToolTip(GoView view)
        {
            return this.GetToolTip(view);
        }

        public void SetNetzElementToolTip(string tooltipText)
        {
            // Overrides only the Go tooltip. stdTooltipText keeps the computed text, and
            // ResetTooptip rebuilds and reapplies it.
            this.ToolTipText = tooltipText;
        }

        public void ResetTooptip()
        {
            UpdateTooltipText();
        }
        #endregion

        #region static members

        /// <summary>
        /// Informationen zur Anzeige der ToolTips, die aus der DB gelesen werden sollen
        /// </summary>
        private static Dictionary<string, DataRow> _dictTooltipExtran = null;
        /// <summary>
        /// Name-to-row map of the EXTRAN maximum values, rebuilt when it is empty or when the
        /// active database differs from tooltipDB. tooltipDB is set only after the loop, so
        /// TooltipTypeExtran still sees the old stamp and reloads its table first.
        /// </summary>
        private Dictionary<string, DataRow> DictTooltipExtran
        {
            get
            {
                if (_dictTooltipExtran == null
                    || ViewerManager.Manager.AktuelleDatenbank != tooltipDB)
                {
                    _dictTooltipExtran = new Dictionary<string, DataRow>();
                    foreach (DataRow dr in TooltipTypeExtran.Rows)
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
        /// Reloads MAXWERTHALTUNGEN whenever the stamp differs. tooltipDB is updated only by
        /// DictTooltipExtran, which reads this property before setting it.
        /// </summary>
        private DataTable TooltipTypeExtran
        {
            get
            {
                if (_dtTooltipExtran == null || ViewerManager.Manager.AktuelleDatenbank != tooltipDB)
                {
                    _dtTooltipExtran = ViewerManager.Manager.AktuelleDatenbank.DB.GetTableBySQL(
                        "SELECT NAME, DURCHFLUSS FROM MAXWERTHALTUNGEN");
                }
                return _dtTooltipExtran;
            }
        }
        private static DataTable _dtTooltipTypeElse;
        private static DatenbankManager _dbTooltipTypeElse = null;
        private DataTable TooltipTypeElseFilled
        {
            get
            {
                // Like the EXTRAN cache, this table is reloaded whenever the database switches.
                if (_dtTooltipTypeElse == null
                    || ViewerManager.Manager.AktuelleDatenbank != _dbTooltipTypeElse)
                {
                    // The geometry columns are multiplied by 1000 inside the query, so the tooltip
                    // formats the scaled values.
                    _dtTooltipTypeElse = ViewerManager.Manager.AktuelleDatenbank.DB.GetTableBySQL(
                        "SELECT NAME, PROFILTYP, GEOMETRIE1 * 1000 AS GEOM1, GEOMETRIE2 * 1000 AS GEOM2 FROM ROHR");
                    // This stamp is kept apart from tooltipDB, so this table and the EXTRAN caches
                    // reload independently.
                    _dbTooltipTypeElse = ViewerManager.Manager.AktuelleDatenbank;
                }
                return _dtTooltipTypeElse;
            }
        }

        /// <summary>
        /// The database the EXTRAN caches were last built for. Being static, it is shared by every
        /// DiagramLink.
        /// </summary>
        private static DatenbankManager tooltipDB = null;

        #endregion




        #region IEvdaniaNetzansichtLSLink Members

        public IEvdaniaNetzansichtLSNode FromEvdaniaNode
        {
            // null when the source node is not a DiagramNode; the same holds for the target below.
            get { return this.FromNode as DiagramNode; }
        }

        public IEvdaniaNetzansichtLSNode ToEvdaniaNode
        {
            get { return this.ToNode as DiagramNode; }
        }

        public bool IstRohr
        {
            get { 
                // True only for type 0, the same test ResetColor uses to choose the edge colour.
                if (ElementtypNummer == 0)
				{
                    return true;
                }
                return false;
            }
        }

        public bool IsLinkEqual(IEvdaniaNetzansichtLSLink otherLink)
        {
            // Reference equality: true only when both refer to the same link object.
            return (this == otherLink);
        }

        #endregion

        private int m_ElementtypNummer;
    }

    /// <summary>
    /// Builds the context menu for a link or node: an optional info-window entry with tag -1,
    /// followed by the inherited common items. Clicks are routed back through this handler.
    /// </summary>
    class DiagramMenuHandler : ContextMenuHandler
    {
        /// <summary>
        /// Set by GetContextMenu for every view except an overview. contextMenuItem_Click uses it
        /// to restore the suspended tool of the view the menu was last built for.
        /// </summary>
        private GoView m_View;

        /// <summary>
        /// Viewerinternes XML-Node der Info-Datei passend zum Elementtyp
        /// </summary>
        private XmlNode m_Info;
		/// <summary>
		/// Viewerinternes XML-Node der Info-Datei passend zum Elementtyp
		/// </summary>
		public XmlNode MenueInfo
		{
			get { return m_Info; }
			set { m_Info = value; }
		}

		/// <summary>
		/// Captures the active database at construction. m_Info stays null when infos is null or
		/// has no entry for this type number, and then no info entry is offered.
		/// </summary>
		public DiagramMenuHandler(int number, string name, List<XmlNode> diagramme, Dictionary<int, XmlNode> infos)
		{
            m_Name = name;
			m_DiagrammListe = diagramme;
			m_ElementtypNummer = number;
			m_Datenbank = ViewerManager.Manager.AktuelleDatenbank;

			// falls in der Erweiterung der Diagramme (Infos.xml) nichts angegeben ist
			// nichts machen
			if (infos != null && infos.ContainsKey(number))
			{
				m_Info = infos[number];
			}
			else
				m_Info = null;
		}


		/// <summary>
        /// stellt das aktuelle Contextmenu anhand der Parameter zusammen
        /// view ist dabei entweder die NetzansichtView oder die TechnischerNetzplanView
		/// </summary>
		/// <param name="view"></param>
        /// <returns></returns>
        public GoContextMenu GetContextMenu(GoView view)
        {
            // Overview views get no menu; GetContextMenuItems turns this null into an empty list.
            if (view is GoOverview)
            {
                return null;
            }

            m_View = view;

            cm = new GoContextMenu(view);
            // Tag handed to the inherited common items. The info item uses -1 so ShowItem can tell
            // it apart.
            int tag = 0;

            MenuItem miExtra;
            if (m_Info != null)
            {
                // The label comes from the DisplayName attribute of the info node.
                miExtra = new MenuItem(m_Info.SelectSingleNode("@DisplayName").Value);
                miExtra.Click += new EventHandler(contextMenuItem_Click);
                miExtra.Tag = -1;
                cm.MenuItems.Add(miExtra);
            }

            addCommonMenuItems(tag);

            return cm as GoContextMenu;
        }

        /// <summary>
        /// Gibt eine Liste der MenuItems zurück, für DiagramLink (da anders als bei DiagramNode
        /// Handler nicht als ContextMenu sondern als MenuItems zurückgegeben werden müssen)
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        internal List<MenuItem> GetContextMenuItems(GoView view)
        {
            List<MenuItem> ret = new List<MenuItem>();

            // Builds a full menu and lifts its items into a list, so they can hang under a submenu
            // in a multi-selection menu.
            GoContextMenu handlerResult = GetContextMenu(view);
            if (handlerResult != null)
            {
                foreach (MenuItem item in handlerResult.MenuItems)
                {
                    ret.Add(item);
                }
            }

            return ret;
        }

        /// <summary>
        /// (Änderung von Anzeigeeinstellungen der Viewer-Ansichten)
        /// der Viewer reagiert auf den Click auf einen Eintrag im Kontextmenü
        /// </summary>
        protected override void ShowItem(MenuItem item, int tag)
        {
            // Tag -1 is the info entry added in GetContextMenu; every other tag goes to the
            // inherited handling.
            if (tag == -1)
            {
                ShowInfofenster();
                return;
            }
            
            base.ShowItem(item, tag);
        }


        internal void ShowInfofenster()
        {
            if (m_Info == null)
            {
                return;
            }
            // Uses the database that is active now, not the one captured in the constructor.
            ViewerManager.Manager.AktuelleDatenbank.ShowInfoDialog(m_Name, m_Info);
        }

        public override void contextMenuItem_Click(object sender, EventArgs e)
        {
            // After the base handling, a NetzansichtView with a suspended Pan or Zoom tool gets
            // that tool back. Other views, and the value None, leave the tool unchanged.
            base.contextMenuItem_Click(sender, e);
            if (m_View is NetzansichtView && (m_View as NetzansichtView).suspendedNetzansichtTool != ESuspendedViewTool.None)
            {
                if ((m_View as NetzansichtView).suspendedNetzansichtTool == ESuspendedViewTool.Pan)
                {
                    (m_View as NetzansichtView).SetToolPan();
                }
                else if ((m_View as NetzansichtView).suspendedNetzansichtTool == ESuspendedViewTool.Zoom)
                {
                    (m_View as NetzansichtView).SetToolZooming();
                }
            }
        }
    }

}
