/*
 * A dialog for picking a configured table, typing an element and a column, and on OK appending one
 * ViewdefinitionSpalte to the list the caller passed in. The table choices come from the Tabelle
 * nodes of the configuration, and definitionen maps each display name back to the real table name
 * for the SQL. The static helpers prepare a three-column DataTable for a grid and fill it from
 * such a list, splitting each DisplayName back into element and column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using C1.Win.C1TrueDBGrid;
using Evdania.Viewer.Core.Viewer;

namespace Evdania.Viewer.Core
{
    /// <summary>
    /// Adds values of single elements to the mass evaluation: a table of the configuration, an
    /// element and a column; each becomes a column of the evaluation.
    /// </summary>
    public class FrmMassenauswertgErw : FrmDialogBasis
    {
        public FrmMassenauswertgErw(FileInfo configFile, List<ViewdefinitionSpalte> elementwerte, string verzeichnis, List<string> datenbanken)
        {
            Text = "Elementwerte";
            ComboBox tabellen = Feld("Tabelle:", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            TextBox element = Feld("Element:", new TextBox());
            TextBox spalte = Feld("Spalte:", new TextBox());
            var definitionen = new Dictionary<string, string>();
            if (configFile != null && configFile.Exists)
            {
                XmlDocument config = DatenbankManager.OpenXMLWithInclude(configFile.Name);
                // A missing document yields the empty child list of a fresh XmlDocument, so the
                // loop does not run.
                foreach (XmlNode t in config?.SelectNodes("/Viewdefinition/Tabelle") ?? new XmlDocument().ChildNodes)
                {
                    string name = t.Attributes?["Name"]?.Value;
                    if (string.IsNullOrEmpty(name)) continue;
                    string anzeige = t.Attributes["DisplayName"]?.Value ?? name;
                    // When two tables share a display name, the later one wins in the map,
                    // although the combo box lists both.
                    definitionen[anzeige] = name;
                    tabellen.Items.Add(anzeige);
                }
            }
            btnOK.Click += (s, e) =>
            {
                string anzeige = tabellen.SelectedItem as string;
                if (anzeige == null || string.IsNullOrWhiteSpace(element.Text) || string.IsNullOrWhiteSpace(spalte.Text))
                {
                    // Resetting DialogResult keeps the dialog open until a table, an element and a
                    // column are all filled in.
                    DialogResult = DialogResult.None;
                    return;
                }
                string tabelle = definitionen[anzeige];
                // For example, table Haltung, element H1 and column Wasserstand give the name
                // HALTUNG_H1_WASSERSTAND, the display name "H1, Wasserstand" and SELECT
                // Wasserstand FROM Haltung WHERE NAME = 'H1'. In the element, single quotes are
                // doubled.
                elementwerte.Add(new ViewdefinitionSpalte
                {
                    Name = (tabelle + "_" + element.Text.Trim() + "_" + spalte.Text.Trim()).ToUpperInvariant(),
                    TabellenDisplayName = anzeige,
                    DisplayName = element.Text.Trim() + ", " + spalte.Text.Trim(),
                    SQL = string.Format("SELECT {0} FROM {1} WHERE NAME = '{2}'", spalte.Text.Trim(), tabelle, element.Text.Trim().Replace("'", "''")),
                    Visible = true
                });
            };
        }

        /// <summary>Prepares the table of the chosen element values (table, element, value) and binds the grid to it.</summary>
        public static void InitGridSelektierteElemWerte(DataTable table, C1TrueDBGrid grid)
        {
            // Existing columns are removed first, so any earlier layout of the table is replaced.
            table.Columns.Clear();
            table.Columns.Add("Tabelle", typeof(string));
            table.Columns.Add("Element", typeof(string));
            table.Columns.Add("Wert", typeof(string));
            grid.DataSource = table;
        }

        /// <summary>Shows the element values of the list in the table.</summary>
        public static void FillGridSelektierteElemWerte(DataTable table, List<ViewdefinitionSpalte> elementwerte)
        {
            table.Rows.Clear();
            foreach (ViewdefinitionSpalte s in elementwerte)
            {
                // Splits at the first ", " only, undoing the DisplayName format built in the
                // constructor: "H1, Wasserstand" gives H1 and Wasserstand. A name without the
                // separator leaves the value column empty.
                string[] teile = (s.DisplayName ?? string.Empty).Split(new[] { ", " }, 2, StringSplitOptions.None);
                table.Rows.Add(s.TabellenDisplayName, teile[0], teile.Length > 1 ? teile[1] : string.Empty);
            }
        }
    }
}
