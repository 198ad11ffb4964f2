using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using Evdania.Extran.Database;
using Evdania.Gui.Controls;
using Evdania.IO;
using Evdania.Viewer.Core.Properties;

using Northwoods.Go;

namespace Evdania.Viewer.Core
{
	/// <summary>
	/// Verwaltet die Menüpunkte des Kontextmenüs bei einem Rechtsklick auf eine Knoten-, Kanten- oder Tabellenzelle.
	/// </summary>
	class TableMenuHandler : ContextMenuHandler
	{		
		/// <summary>
		/// Infodatei eines Knotens oder einer Kante
		/// </summary>
		private XmlNode m_Info = null;
		
		/// <summary>
		/// Konstruktor.
		/// </summary>
		public TableMenuHandler(DatenbankManager db)
		{
			m_Datenbank = db;
			IsKante = false;
			IsKnoten = false;
		}
		
		/// <summary>
		/// Zeigt das Infofenster zum aktuell markierten Knoten bzw. der Kante an.
		/// Dies geschieht bei der Aktion 'InfoAufRufen'.
		/// </summary>
		internal void ShowInfofenster ()
		{
			if (m_Info == null)
			{
				return;
			}

			ViewerManager.Manager.AktuelleDatenbank.ShowInfoDialog(m_Name, m_Info);
		}

		/// <summary>
		/// Köntrolliert je nach Kontextmenüentry, welche Aktion aufgerufen wird.
		/// </summary>
		protected override void ShowItem(MenuItem item, int tag)
		{
			switch (tag) {
				 
				case -1:
					ShowInfofenster ();
					break;
				default:
					base.ShowItem (item, tag);
					break;
			}
		}

		/// <summary>
		/// Stellt das Kontextmenü zur Verfügung.
		/// </summary>
		/// <returns>Kontextmenü</returns>
		public ContextMenu GetContextMenu()
		{
			// The info entry is reset on every call so a previous element's info is not shown for
			// the current one.
			m_Info = null;
			Dictionary<int, XmlNode> dic = null;
			if (IsKnoten)
			{
				dic = m_Datenbank.GetListeAllerKnotenInfos ();
			}
			else if (IsKante)
			{
				dic = m_Datenbank.GetListeAllerKantenInfos ();
			}

			// The info node is looked up by element type number in the node or link info list; an
			// unknown number leaves the info item out.
			if (dic != null && dic.ContainsKey(m_ElementtypNummer))
			{
				m_Info = dic[m_ElementtypNummer];
			}
			
			cm = new ContextMenu();

			if (m_Info != null && HelperClassGeneral.HE7intern())
			{
			    MenuItem menuItem_Info = new MenuItem(m_Info.SelectSingleNode("@DisplayName").Value);
			    menuItem_Info.Click += new EventHandler(contextMenuItem_Click);
			    // Tag -1 routes the click to ShowInfofenster in ShowItem; all other tags go to the
			    // base handler.
			    menuItem_Info.Tag = -1;
			    cm.MenuItems.Add(menuItem_Info);
			}
			
			addCommonMenuItems(0);
			
			if (IsKante || IsKnoten)
			{
				// The zoom entry, with its separator, is only offered for nodes or links while the
				// viewer itself is running.
				if (ViewerManager.Manager.IsHeViewerStarted)
				{
					MenuItem mit1 = new MenuItem("-");
					mit1.Tag = -3;
					cm.MenuItems.Add(mit1);
					
					MenuItem mit2 = new MenuItem(Resources.Zoom);
					mit2.Tag = -5;
					mit2.Click += new EventHandler(item_Click);
					cm.MenuItems.Add(mit2);
				}
			}
		
			return cm;
		}

		void item_Click ( object sender, EventArgs e )
		{
			bool? bKnoten = null;
			if (IsKnoten)
			{
				bKnoten = true;
			}
			// IsKante is checked after IsKnoten, so if both are set the element is treated as a
			// link; if neither is set null is passed.
			if (IsKante)
			{
				bKnoten = false;
			}
			
			ZoomToName.Zoom(NetzansichtOwner, bKnoten, m_Name);
			
		}
		/// <summary>
		/// Zu verwendendes Element in der Netzansicht. Der Bezeichner ist hier gleich dem Knoten- bzw. Kantennamen.
		/// </summary>
		public string ElementName { get { return m_Name; } set { m_Name = value; } }
		public bool IsKnoten{set; get;}
		public bool IsKante{set; get;}
		public IEvdaniaSucheInNetzansicht NetzansichtOwner { set;get;}
		public int ElementtypNummer{set{m_ElementtypNummer = value;}get{return m_ElementtypNummer;}}
	}
}
