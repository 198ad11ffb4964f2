/*
 * Links a table's DataTable with the selection in a GoView net view, in both directions. Callers
 * set the write-only properties. FilterTabelle turns the selected nodes or links into a RowFilter,
 * and SelectNetz selects the diagram objects named in the filtered rows. Both go through
 * FilterMoeglich, which, when object type or column is missing, reads them once from the ViewModus
 * XML configuration and caches the outcome.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Evdania.IO;
using Evdania.Viewer.Core.Properties;

using Northwoods.Go;

namespace Evdania.Viewer.Core
{
	public class SelectionTabelleNetz : ISelectionTabelleNetz
	{
		GoView m_View;
		string m_Tabelle;
		string m_TabelleAnsicht;
		string m_Column;
		string m_Objekttyp;
		DataTable m_DataTable;
		ViewModus m_ViewModus;
		/// <summary>
		/// Caches the result of the first ReadViewModus call made through FilterMoeglich; it is not
		/// reset when the properties change later.
		/// </summary>
		bool? m_bReadViewModus = null;
		
		public string Objekttyp { set { m_Objekttyp = value; } }
		public string Column { set { m_Column = value; } }
		public string Tabelle { set { m_Tabelle = value; } }
		public string TabelleAnsicht { set { m_TabelleAnsicht = value; } }
		public DataTable DataTable { set { m_DataTable = value; } }
		public ViewModus ViewModus { set { m_ViewModus = value; } }
		
		public SelectionTabelleNetz(GoView view)
		{
			m_View = view;
		}
		
		bool FilterMoeglich()
		{
			bool bOk = true;
			if (m_Tabelle == null)
			{
				return false;
			}
			if (m_DataTable == null)
			{
				return false;
			}
			if (m_ViewModus == null)
			{
				return false;
			}
			
			// The configuration is consulted only while object type or column is still unset.
			if (m_Objekttyp == null || m_Column == null)
			{
				if (m_bReadViewModus == null)
				{
					m_bReadViewModus = ReadViewModus();
				}
				bOk = m_bReadViewModus.Value;
			}
			
			return bOk;
		}
		
		public bool FilterVorhanden()
		{
			bool bOk = FilterMoeglich();
			if (bOk)
			{
				bOk = m_View.Selection.Count > 0;
			}
			return bOk;
		}
		
		public bool FilterTabelle()
		{
			bool bOk = FilterMoeglich();
			if (!bOk)
			{
				return false;
			}

			List<string> liste = new List<string>();

			// Names are collected only for "Knoten" or "Kante"; any other object type leaves the
			// list empty.
			if (m_Objekttyp == "Knoten")
			{
				foreach (GoObject obj in m_View.Selection)
				{
					if (obj is DiagramNode)
					{
						liste.Add(((DiagramNode)obj).Name);
					}
				}
			}
			else if (m_Objekttyp == "Kante")
			{
				foreach (GoObject obj in m_View.Selection)
				{
					if (obj is DiagramLink)
					{
						liste.Add((obj as DiagramLink).Name);
					}
				}
			}

			// With column NAME and selected K1 and A'B, the filter becomes NAME in ('K1','A''B').
			StringBuilder filter = new StringBuilder();
			foreach (string name in liste)
			{
				if (filter.Length == 0)
				{
					filter.Append(m_Column + " in (");
				}
				else
				{
					filter.Append(",");
				}
				filter.Append("'");
				filter.Append(name != null ? name.Replace("'", "''") : null);
				filter.Append("'");
			}

			// With no usable selection, a notice is shown and the empty filter clears the view, so
			// all rows show again and the result stays true.
			if (liste.Count > 0)
			{
				filter.Append(")");
			}
			else
			{
				MessageBox.Show(Resources.KeineSelektionVorhanden);
			}

			// An invalid expression, such as a column missing from the table, makes the assignment
			// throw; this is reported and returns false.
			try
			{
				m_DataTable.DefaultView.RowFilter = filter.ToString();
			}
			catch (Exception ex)
			{
				MessageBox.Show(Resources.FehlerImFilterausdruck + ": " + ex.Message);
				Evdania.IO.Logger.Log.Message(ex);
				bOk = false;
			}
			
			return bOk;
		}
		
		public bool SelectNetz()
		{
			bool bOk = FilterMoeglich();
			if (!bOk)
			{
				return false;
			}
			
			if (m_DataTable.DefaultView.RowFilter == null)
			{
				return true;
			}
			
			// The selection is cleared and rebuilt from the filtered rows; names not found in the
			// document are skipped, and other object types leave the selection untouched.
			DataRow[] dataRows = m_DataTable.Select(m_DataTable.DefaultView.RowFilter);
			if (m_Objekttyp == "Kante")
			{
				m_View.Selection.Clear();

				foreach (DataRow row in dataRows)
				{
                    GoObject container = DiagramLink.FindGoObject(row[m_Column].ToString(), m_View.Document);
					if (container != null)
					{
						m_View.Selection.Add(container);
					}
				}
			}
			else if (m_Objekttyp == "Knoten")
			{
				m_View.Selection.Clear();

				foreach (DataRow row in dataRows)
				{
					DiagramNode circle = DiagramNode.FindNode(row[m_Column].ToString(), m_View.Document);
					if (circle != null)
					{
						m_View.Selection.Add(circle);
					}
				}
			}
			
			return bOk;
		}
		
		public bool ReadViewModus()
		{
			bool bOk = true;
			
			try
			{
				string pfad;
				XmlNode ansicht = null;
				// With TabelleAnsicht set, it is used as the element name. Otherwise Tabelle is
				// tried first and then Ansicht, for example
				// /Viewdefinition/Tabelle[@Name="X"]/@Name.
				if (m_TabelleAnsicht != null)
				{
					pfad = String.Format("/Viewdefinition/{0}[@Name=\"{1}\"]", m_TabelleAnsicht, m_Tabelle);
					ansicht = m_ViewModus.Config.SelectSingleNode(pfad + "/@Name");
				}
				else
				{
					pfad = String.Format("/Viewdefinition/Tabelle[@Name=\"{0}\"]", m_Tabelle);
					ansicht = m_ViewModus.Config.SelectSingleNode(pfad + "/@Name");
					if (ansicht == null)
					{
						pfad = String.Format("/Viewdefinition/Ansicht[@Name=\"{0}\"]", m_Tabelle);
						ansicht = m_ViewModus.Config.SelectSingleNode(pfad + "/@Name");
					}
				}
					
				if (ansicht != null)
				{				
					// pfad is absolute, so it is evaluated from the document root even though the
					// call is made on the attribute node.
					XmlNode objekttyp = ansicht.SelectSingleNode(pfad + "/@Objekttyp");
					
					if (objekttyp != null)
					{
						m_Objekttyp = objekttyp.Value;
					}
					
					XmlNode pkeyspalte = ansicht.SelectSingleNode(pfad + "/@PKeySpalte");
					if (pkeyspalte != null)
					{
						m_Column = pkeyspalte.Value;
					}
				}
				// The column defaults to NAME, but a missing object type, like any exception,
				// makes the result false.
				if (m_Column == null)
				{
					m_Column = "NAME";
				}
				
				
				if (m_Objekttyp == null)
				{
					bOk = false;
				}
			}
			catch (Exception)
			{
				return false;
			}
			return bOk;
		}
	}
}
