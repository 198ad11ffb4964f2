using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using System.Xml;
using Evdania.Gui.Controls;
using System.Collections.Generic;
using System.Drawing;
using Evdania.Extran.Database;
using Evdania.Gui.Forms;
using Evdania.Viewer.Core.Viewer;
using System.Drawing.Drawing2D;
using System.Text;

namespace Evdania.Viewer.Core
{
  public class FrmShowTableVergleich : FrmShowTable
  {
		// Members
    TableVergleichWrapper wrapper = null;
    DatenbankManager aktDatenbank = null;
    string pKeySpalte = null;
    bool isSingleRowTab = false;
    private System.ComponentModel.IContainer components = null;

    #region Properties
    /// <summary>
    /// Gibt den TableManager zurück
    /// </summary>
    public EvdaniaTableManager TableManager
    {
      get { return tableManager; }
    }

    /// <summary>
    /// Set/Get, ob nur die Spalten des Modellvergleichs (Stammdaten) verglichen werden
    /// </summary>
    public bool NurStammdaten { get; set; }
    #endregion Properties

    #region Standard
    public FrmShowTableVergleich()
    {
      InitializeComponent();
			this.NurStammdaten = false;
    }

    public FrmShowTableVergleich(DatenbankManager datenbank,
      TableVergleichWrapper settingsVerglTabelle,
      string text, string title, ViewModus mode, string was, string dateiname)
      : base(datenbank, text, title, mode, was, "")
    {
      InitializeComponent();
      if (ViewerManager.Manager != null)
      {
        if (ViewerManager.Manager.Icon != null)
        {
          this.Icon = ViewerManager.Manager.Icon;
        }
      }
      this.NurStammdaten = false;
      aktDatenbank = datenbank;
      this.wrapper = settingsVerglTabelle;
      this.showAggregateValues = false;
      // Hole den Namen aus dem Manager: dieser holt ihn sich aus dem xml-File
      Text = Text + ": " + tableManager.Fenstertitel;
    }

    public FrmShowTableVergleich(DatenbankManager datenbank,
      TableVergleichWrapper settingsVerglTabelle, DbDataReader reader,
      string text, string title, ViewModus mode, string was, string dateiname)
      : base(datenbank, reader, text, title, mode, was, "")
    {
      InitializeComponent();
      this.NurStammdaten = false;
      aktDatenbank = datenbank;
      this.wrapper = settingsVerglTabelle;
      this.showAggregateValues = false;

      // Hole den Namen aus dem Manager: dieser holt ihn sich aus dem xml-File
      Text = Text + ": " + tableManager.Fenstertitel;
    }
    #endregion Standard


    #region LoadVergleichsansicht
    /// <summary>
    /// Beim Ladeformular wird die Grids neu konfiguriert.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FrmShowTableVergleich_Load(object sender, EventArgs e)
    {
      this.mnuVerglTabelle.Visible = false;
      this.btnVerglTabelle.Visible = false;

      this.grid.AllowFilter = false;
      this.grid.FilterBar = false;
      this.grid.AllowSort = false;
      this.grid.AlternatingRows = false;
      this.grid.FetchRowStyles = true;

      
      if ((wrapper.colsVisibility != null) && (wrapper.colsVisibility.Count > 0))
      {
        foreach (KeyValuePair<string, bool> item in wrapper.colsVisibility)
        {
          // The setting's key must name an existing display column, because the indexer is used
          // directly.
          this.grid.Splits[0].DisplayColumns[item.Key].Visible = item.Value;
        }
      }

      //Fuer HE7internAngemeldete werden noch weitere Spalten eingestellt
      if (HelperClassGeneral.HE7intern())
      {
        //Die Flaggenspalte sichtbar und sonst nicht modifizierbar machen, Darstellung in BF-Spalte anstatt genauem Wert
        C1.Win.C1TrueDBGrid.C1DisplayColumn colFlagVergl = this.grid.Splits[0].DisplayColumns[ColNameFlagVgl];
        colFlagVergl.Visible = true;
        colFlagVergl.DataColumn.Caption = "IDBF";
        colFlagVergl.DataColumn.ValueItems.Presentation = C1.Win.C1TrueDBGrid.PresentationEnum.Normal;
        colFlagVergl.DataColumn.ValueItems.Translate = true;
        colFlagVergl.DataColumn.ValueItems.Values.Add(new C1.Win.C1TrueDBGrid.ValueItem("False","A"));
        colFlagVergl.DataColumn.ValueItems.Values.Add(new C1.Win.C1TrueDBGrid.ValueItem("True", "B"));
      }

      // DisplayColumns in settings speichern
      HelperClassGeneral.SaveFileGridLayout(this.grid, this.uniqueFenstername);

			// The filter from the comparison settings is applied only after the layout has been
			// saved, so the saved layout does not include it.
			if ( this.wrapper.doFilter && (wrapper.gridFilter != null) && (wrapper.gridFilter.Length > 0) )
			{
				this.table.DefaultView.RowFilter = wrapper.gridFilter;
			}

      if (HelperClassGeneral.HE7intern())
      {
        mnuVergleichgruppenErzeugen.Visible = true;
      }
    }
    #endregion LoadVergleichsansicht

    /// <summary>
    /// Gibt eine Aussage, ob in das Grid Daten geladen worden sind
    /// </summary>
    /// <returns>true, falls das grid Daten enthält</returns>
    public Boolean HasRecords()
    {
      // A source that is not a DataTable counts as having records, because its row count cannot be
      // read.
      DataTable dev = this.grid.DataSource as DataTable;

      // Haben wir eine DataTable als Datenquelle?
      if (dev == null)
      {
        // Die Datenquelle ist undefiniert, möglicherweise ist sie ein DataReader
        return true;
      }

      return dev.Rows.Count > 0;
    }

    private void CreateGruppe(string gruppe, string kommentar, List<string> elemente, DatenbankManager db)
    {
      if (tableManager.Objekttyp == "Kante")
      {
        GruppenHelper gruppenHelper = new GruppenHelper(db.DB);
        int gruppenID = gruppenHelper.CreateGruppe(gruppe, kommentar);
        gruppenHelper.CreateGruppenzuordnungKanten(gruppe, gruppenID, elemente);
        // Datenbankaenderungen commiten
        gruppenHelper.Commit();
      }
      else if (tableManager.Objekttyp == "Knoten")
      {
        GruppenHelper gruppenHelper = new GruppenHelper(db.DB);
        int gruppenID = gruppenHelper.CreateGruppe(gruppe, kommentar);
        gruppenHelper.CreateGruppezuordnungKnoten(gruppe, gruppenID, elemente);
        // Datenbankaenderungen commiten
        gruppenHelper.Commit();
      }
    }

    protected override void VergleichsgruppenErzeugen()
    {
      FrmVergleichsgruppenErzeugen frmVGE = new FrmVergleichsgruppenErzeugen(this.tableManager.Fenstertitel);

      if (frmVGE.ShowDialog() == DialogResult.OK)
      {
        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

        string gruppeNew = frmVGE.GroupNew;
        string gruppeChg = frmVGE.GroupChanged;

        List<string> losePos = new List<string>();
        List<string> plusPos = new List<string>();
        List<string> changedPos = new List<string>();

        foreach (DataRow item in table.Rows)
        {
          // A FlagNew row that came from the comparison database exists only there (plus). One
          // from the current database exists only there (lose). Each list is written as a group
          // into its own database.
          if ((bool)item[ColNameFlagNew] && (bool)item[ColNameFlagVgl])
          {
            plusPos.Add(item[pKeySpalte].ToString());
          }
          if ((bool)item[ColNameFlagNew] && !(bool)item[ColNameFlagVgl])
          {
            losePos.Add(item[pKeySpalte].ToString());
          }
          // Only the copied comparison row gets a non-empty FlagDiffs, so each changed key is
          // counted once. The changed group is created in both databases.
          if ( !string.IsNullOrEmpty(item[ColNameFlagDiffs].ToString()) && (bool)item[ColNameFlagVgl])
          {
            changedPos.Add(item[pKeySpalte].ToString());
          }
        }

        // Each call opens its own GruppenHelper and commits on its own. A failure partway through
        // leaves the earlier groups saved. For object types other than Kante or Knoten, nothing is
        // written.
        CreateGruppe(gruppeNew, string.Empty, losePos, this.aktDatenbank);
        CreateGruppe(gruppeNew, string.Empty, plusPos, this.wrapper.dbVergleich);
        CreateGruppe(gruppeChg, string.Empty, changedPos, this.aktDatenbank);
        CreateGruppe(gruppeChg, string.Empty, changedPos, this.wrapper.dbVergleich);

        this.Cursor = System.Windows.Forms.Cursors.Default;
      }
    }

    /// <summary>
    /// Holt die StammdatenTabelle aus der Datenbank ein
    /// </summary>
    public override void FillDataTable()
    {
      base.FillDataTable();  // sollte Leitungstabelle laden

      //Hilfsoption: eine Tabelle mit Leitungsdaten bleibt aussen vor, wenn der Vergleich diesbzgl NICHT aktiv gedrueckt wurde.
      if (this.wrapper.dbVergleich == null)
      {
        return;
      }

      try
      {
        //PK
        this.pKeySpalte = null;

        //Vergleicht man z.B. den Regler-Info-Manager, gibt es pro Tabellenname immer nur einen Datensatz, z.B. "Einstellungen", uninteressant
        bool attrOK = false;
        XmlNode attrSingleRow = this.tableManager.XmlTabelle.Attributes.GetNamedItem("SingleRow");
        if (attrSingleRow != null)
        {
          // When SingleRow is present, parses and is true, the key search below is skipped.
          // CreateVergleichsDataTable then pairs the two rows directly, but only if the table
          // holds exactly two rows. Otherwise it uses pKeySpalte, which stays null, and reports a
          // missing key.
          attrOK = Boolean.TryParse(attrSingleRow.Value, out this.isSingleRowTab) && this.isSingleRowTab;
        }

        if (!attrOK)
        {
        //Vorsichtsmaßnahme, ob die "bessere Pk-Spalte" existiert
        TypTabelle myTyp = new TypTabelle();
        // Key priority, lowest first: the TypTabelle default, then the PKeySpalte attribute, then
        // KNOTEN and then KANTE, the last two only if nothing was found before. Each candidate is
        // used only if the column exists.
        if ((this.pKeySpalte == null) && this.table.Columns.Contains(myTyp.PKeySpalte))
        {
          this.pKeySpalte = myTyp.PKeySpalte;
        }
        if (this.tableManager.XmlTabelle != null)
        {
          XmlNode attrPK = this.tableManager.XmlTabelle.Attributes.GetNamedItem("PKeySpalte");
          if (attrPK != null)
          {
            if (this.table.Columns.Contains(attrPK.Value))
            {
              this.pKeySpalte = attrPK.Value;
            }
          }
        }
        //Ggf. auf "Knoten" und dann Kante zurückfallen
        if (this.pKeySpalte == null)
        {
          if (this.table.Columns.Contains("KNOTEN"))
          {
            this.pKeySpalte = "KNOTEN";
          }
          else if (this.table.Columns.Contains("KANTE"))
          {
            this.pKeySpalte = "KANTE";
          }
        }
      }

        //Eine StammdatenTabelle halt laden: aus der Datenbankverbindung vom Vergleich
        DbDataReader dr = null;

        XmlNode xmlMasterDetail = this.tableManager.XmlTabelle.SelectSingleNode("MasterDetail");
        if (xmlMasterDetail != null)
        {
          XmlNode xmlMaster = xmlMasterDetail.SelectSingleNode("Master");
          XmlNode xmlDetail = xmlMasterDetail.SelectSingleNode("Detail");

          XmlNode xmlMergeBy = xmlDetail.SelectSingleNode("@MergeBy");
          if ((xmlMergeBy != null) && !string.IsNullOrEmpty(xmlMergeBy.Value))
          {
            DataTable dt2 = this.wrapper.dbVergleich.DB.GetMasterDetailTable(
              xmlMaster.SelectSingleNode("@Tabelle").Value,
              xmlMaster.SelectSingleNode("@JoinBy").Value,
              xmlDetail.SelectSingleNode("@Tabelle").Value,
              xmlDetail.SelectSingleNode("@JoinBy").Value,
              xmlDetail.SelectSingleNode("@MergeBy").Value,
              xmlDetail.SelectSingleNode("@MergeView").Value,
              xmlDetail.SelectSingleNode("@MergeKey").Value
              );
            dr = dt2.CreateDataReader();
          }
        }
        else
        {
          dr = this.wrapper.dbVergleich.DB.ReadTable(this.table.TableName);
        }
        //Die Kennzeichnungsspalten anlegen
        DataColumn colVergl = new System.Data.DataColumn();
        colVergl.DataType = System.Type.GetType("System.Boolean");
        colVergl.ColumnName = ColNameFlagVgl;
        colVergl.ReadOnly = true;
        colVergl.DefaultValue = false;
        table.Columns.Add(colVergl);
        //Die nachfolgend aus der Vergleichsdatenbank geladenen Zeilen erhalten Flag True
        colVergl.DefaultValue = true;

        DataColumn colFlagNew = new System.Data.DataColumn();
        colFlagNew.DataType = System.Type.GetType("System.Boolean");
        colFlagNew.ColumnName = ColNameFlagNew;
        colFlagNew.DefaultValue = false;
        table.Columns.Add(colFlagNew);

        DataColumn colFlagDiffs = new System.Data.DataColumn();
        colFlagDiffs.DataType = System.Type.GetType("System.String");
        colFlagDiffs.ColumnName = ColNameFlagDiffs;
        colFlagDiffs.DefaultValue = "";
        table.Columns.Add(colFlagDiffs);

        if (dr != null)
        {
          // Both databases' rows end up in one table: first the current rows with FlagVergl false,
          // then the comparison rows with FlagVergl true. All later pairing depends on this flag.
          table.Load(dr);
        }

        // Pairs current and comparison rows by primary key and replaces the table's contents with
        // the result rows. It must run after both loads and after the three flag columns have been
        // added.
        CreateVergleichsDataTable();
      }
      catch (Exception E)
      {
        MessageBox.Show(E.GetType().Name + ": " + E.Message);
        Evdania.IO.Logger.Log.Message(E);
      }
    }

    /// <summary>
    /// Zusätzliche Eigenschaften laden, die vom Standardfenster abweichen
    /// </summary>
    public override void SetWeitereGridDisplayColumnsEigenschaften()
    {
      C1.Win.C1TrueDBGrid.C1DisplayColumn cCurr = null;

      //Spaltenreihenfolge aus den Vergleichseinstellungen uebernehmen
      foreach (var item in wrapper.colsIndex)
      {
        cCurr = null;
        var dataFieldNameColumn = item.Key;
        foreach (C1.Win.C1TrueDBGrid.C1DisplayColumn col in grid.Splits[0].DisplayColumns)
        {
          if (col.DataColumn.DataField == dataFieldNameColumn)
          {
            cCurr = col;
            break;
          }
        }
        if (cCurr != null)
        {
          var colIndex = grid.Splits[0].DisplayColumns.IndexOf(cCurr);
          this.grid.Splits[0].DisplayColumns.RemoveAt(colIndex);

          // Removing and inserting moves the column to the index from the settings. Entries are
          // applied in enumeration order, so a later insert can shift columns placed earlier.
          grid.Splits[0].DisplayColumns.Insert(item.Value, cCurr);
        }
      }
      doSetColPropFromEinstellungen = false;

      //Spalten mit .FetchStyle = true markieren, deren führende Spalten.Visible=true und "nicht PK", denn diese werden gefärbt, wenn Zeile VglChg ist
      int cntColsVisibleFalse = 0;
      foreach (C1.Win.C1TrueDBGrid.C1DisplayColumn col in grid.Splits[0].DisplayColumns)
      {
        // Only visible non-key columns get FetchStyle, because only those can be set bold for a
        // changed comparison row.
        if (!col.DataColumn.DataField.Equals(pKeySpalte) && col.Visible)
        {
          col.FetchStyle = true;
          cntColsVisibleFalse++;
        }
      }
      if (cntColsVisibleFalse > 0)
      {
        grid.FetchCellStyle += grid_FetchCellStyle;
      }
    }

    /// <summary>
    /// Einmaliger Schritt vor Vergleichen, zu tun: die ursprüngl table klonen, Rows zusammenstellen, table leeren, Rows einfüllen
    /// </summary>
    private void CreateVergleichsDataTable()
    {
      // The rows in listFoundRows either belong to table or are detached rows of table. They are
      // copied value by value into a clone and then back, because a DataRow cannot be added to
      // another table and table is cleared in between.
      DataTable newTable = table.Clone(); // das neue "Ergebnistabelle", die dann die relevanten zeilen enthält

      DataRow row = null;
      DataRow rowVgl = null;

      List<DataRow> listFoundRows = new List<DataRow>();

      //ggf. werden nur ganze Tabs gescannt
      if (isSingleRowTab && (table.Rows.Count == 2))
      {
        //Default in den Einstellungs- und Loader-Tabellen:
        row = table.Rows[0];
        rowVgl = table.Rows[1];
        // Rows loaded from the comparison database carry FlagVergl = true, so this swap keeps row
        // as the current database's row and rowVgl as the comparison row. The check compares the
        // boxed bool with the string "True", so keep the types in mind when changing it.
        if (row[ColNameFlagVgl].Equals("True"))
        {
          row = table.Rows[1];
          rowVgl = table.Rows[0];
        }
        VergleicheHauptUndVergleichsRow(row, rowVgl, ref listFoundRows);
      }
      else
      {
        //im pks-Loop wird der .Select()-Mechanismus genutzt, deswegen brauchen die Tabellen noch einen PK
        if ((pKeySpalte != null) && table.Columns.Contains(pKeySpalte))
        {
          //Ueber alle zu vergleichenden Elemente (pks) loopen
          DataTable dtpks = SelectDistinctPrimaryKeys("PKeyItems", table, pKeySpalte);
          SortDataTable(dtpks, pKeySpalte);
          foreach (DataRow item in dtpks.Rows)
          {
            row = null;
            rowVgl = null;

            //Der Selector
            string sel = "";
            if (table.Columns.Contains(pKeySpalte))
            {
              // A single quote in the key value is doubled so that DataTable.Select receives a
              // valid string literal. For example, a key of O'Neil becomes KNOTEN='O''Neil'.
              sel = pKeySpalte + "='" + item[pKeySpalte].ToString().Replace("'", "''") + "'";
            }

            //Die Zeilen aus der Funktionstabelle, die die Werte liefert, einholen
            DataRow[] rowsI = table.Select(sel);

            // One match means the element exists in only one database. Two matches are a current
            // and comparison pair. Three or more leave both null, and the key then counts as new
            // with no row added.
            if (rowsI.Length == 1)
            {
              row = rowsI[0];
            }
            else if (rowsI.Length == 2)
            {
              row = rowsI[0];
              rowVgl = rowsI[1];
              // Same ordering rule as in the single-row case: row should come from the current
              // database and rowVgl from the comparison database. The test is a boxed bool
              // compared with the string "True".
              if (row[ColNameFlagVgl].Equals("True"))
              {
                row = rowsI[1];
                rowVgl = rowsI[0];
              }
            }
            //else: "new" bleibt false, es wird null geliefert

            VergleicheHauptUndVergleichsRow(row, rowVgl, ref listFoundRows);
          }

        }//(pKeySpalte != null) 
        else
        {
          string txt = string.Format( Evdania.Viewer.Core.Properties.Resources.Vergleichstab_PKeyFehlt, tableManager.Fenstertitel);
          Evdania.IO.Logger.Log.Message(txt);
          MessageBox.Show(txt);
          return;
        }
      
      }//if (isSingleRowTab && (table.Rows.Count == 2))

      DataRow[] rowsForTable = listFoundRows.ToArray();

      //alles in newTable laden
      for (int i = 0; i < rowsForTable.Length; i++)
      {
        //DataRows niemals einfach in eine andere Table einfuegen, daher koennen CopyRows hier nicht
        object[] itemSourceRow = new object[table.Columns.Count];
        for (int index = 0; index < table.Columns.Count; index++)
        {
          itemSourceRow[index] = rowsForTable[i][index];
        }
        DataRow nrw = newTable.NewRow();
        nrw.ItemArray = itemSourceRow;
        newTable.Rows.Add(nrw);
      }

      //Aktuellen Inhalt der table loeschen
      table.Rows.Clear();

      //Dann Ergebnislisten befuellen
      for (int i = 0; i < newTable.Rows.Count; i++)
      {
        //DataRows niemals einfach in eine andere Table einfuegen, daher koennen CopyRows hier nicht
        object[] itemSourceRow = new object[table.Columns.Count];
        for (int index = 0; index < table.Columns.Count; index++)
        {
          itemSourceRow[index] = newTable.Rows[i][index];
        }
        DataRow nrw = table.NewRow();
        nrw.ItemArray = itemSourceRow;
        table.Rows.Add(nrw);
      }
    }

    /// <summary>
    /// wird in den Scans pro Zeile aufgerufen
    /// </summary>
    /// <param name="row"></param>
    /// <param name="rowVgl"></param>
    /// <param name="listFoundRows"></param>
    private void VergleicheHauptUndVergleichsRow(DataRow row, DataRow rowVgl, ref List<DataRow> listFoundRows)
    {
      bool addToList = false;

      //Nur eine der beiden Zeilen vorhanden: diese gilt als neu
      if ((row == null) || (rowVgl == null))
      {
        addToList = true;
      }
      else
      {
        StringBuilder sbDiffs = new StringBuilder();

        for (int i = 0; i < row.ItemArray.Length; i++)
        {
          //Farben/Vergleichstoleranzen setzen, sofern die Spalte visible=true ist, nicht vlg und new
          bool colVisibleInSettings;
          if (NurStammdaten)
          {
            colVisibleInSettings =
              //Vbr nur Stammdaten 
              this.tableManager.GetIsColumnVisibleForModellCompare(row.Table.Columns[i].ColumnName, 0);
          }
          else
          {
            colVisibleInSettings = this.tableManager.GetIsColumnVisibleFromConfig(row.Table.Columns[i].ColumnName, 0);
          }
          if (colVisibleInSettings)
          {
            if ((!row.Table.Columns[i].ColumnName.Equals(ColNameFlagVgl)) &&
              (!row.Table.Columns[i].ColumnName.Equals(ColNameFlagNew)) &&
              (!row.Table.Columns[i].ColumnName.Equals(ColNameFlagDiffs))
              )
            {
              SpaltenInfo colInfo = new SpaltenInfo();
              colInfo.Name = row.Table.Columns[i].ColumnName;
              bool colInfoFound = false;
              if (listColumnInfos.Contains(colInfo))
              {
                foreach (var item in listColumnInfos)
                {
                  if (item.Name.Equals(row.Table.Columns[i].ColumnName))
                  {
                    colInfo = item;
                    colInfoFound = true;
                    break;
                  }
                }
              }
              if (!colInfoFound)
              {
                colInfo.Numberformat = this.tableManager.GetColumnNumberFormatFromConfig(colInfo.Name);
                colInfo.IsEnumSpalte = this.tableManager.GetIsColumnEnumColFromConfig(colInfo.Name);
                colInfo.toleranzVergleich = tableManager.GetColumnVergleichToleranz(colInfo.Name);
                colInfo.faktor = tableManager.GetColumnFaktorFromConfig(colInfo.Name);
                listColumnInfos.Add(colInfo);
              }

              //HelperClass.ColumnEqual(row.ItemArray[i], rowVgl.ItemArray[i]) wäre ohne Rundungstoleranz
              object A = row.ItemArray[i];
              object B = rowVgl.ItemArray[i];
              if (!WertEqualsWertVergleich(A, B, colInfo, colInfo.faktor))
              {
                addToList = true;
                if (sbDiffs.Length > 0)
                {
                  sbDiffs.Append(";");
                }
                // FlagDiffs stores column indices of the whole table, separated by ";", for
                // example "3;7". grid_FetchCellStyle parses these back to bold the differing
                // cells, so both sides must use the same column order.
                sbDiffs.Append(i.ToString());
              }
            }
          }
        }//Ende for( i )

        //Bei Abweichungen eine Kopie der Vergleichszeile mit den Indizes der abweichenden Spalten anlegen
        if (sbDiffs.Length > 0)
        {
          // The differing comparison row is replaced by a new detached row that carries the diff
          // indices. Only this copy reaches listFoundRows, and its column values are taken from
          // rowVgl.
          DataRow nrw = table.NewRow();
          object[] itemSourceRow = rowVgl.ItemArray;
          for (int i = 0; i < rowVgl.ItemArray.Length; i++)
          {
            if (i == table.Columns.IndexOf(ColNameFlagDiffs))
            {
              nrw[i] = sbDiffs.ToString();
            }
            else
            {
              nrw[i] = itemSourceRow[i];
            }
          }
          // From here on rowVgl is the detached copy, so the result list holds a row that is not
          // in the table. CreateVergleichsDataTable copies values rather than moving rows, which
          // is why that works.
          rowVgl = nrw;
        }

      }//if ((row == null)...

      //Einzeln vorhandene Zeilen als neu kennzeichnen
      if (addToList)
      {
        // Only a key that is present on one side is flagged as new. Changed pairs keep FlagNew
        // false and show up only through FlagDiffs.
        if ((row != null) && (rowVgl == null))
        {
          row[ColNameFlagNew] = true;
        }

        if ((rowVgl != null) && (row == null))
        {
          rowVgl[ColNameFlagNew] = true;
        }
      }

      // Ergebnisrows anfuegen
      switch (wrapper.eDiffAnzeigeModus)
      {
        case EReportDiffAnzeigeModus.Alles:
          if (row != null)
          {
            listFoundRows.Add(row);
          }
          if (rowVgl != null)
          {
            listFoundRows.Add(rowVgl);
          }
          break;

        //Es folgen 2 Filter:
        case EReportDiffAnzeigeModus.NurAbweichungenLang:
          if (row != null)
          {
            listFoundRows.Add(row);
          }
          if (addToList && (rowVgl != null))
          {
            listFoundRows.Add(rowVgl);
          }
          break;

        case EReportDiffAnzeigeModus.NurAbweichungenKurz:
          if (addToList)
          {
            if (row != null)
            {
              listFoundRows.Add(row);
            }
            if (rowVgl != null)
            {
              listFoundRows.Add(rowVgl);
            }
          }
          break;
      }
    }

    /// <summary>
    /// Row in hellblau einfaerben, wenn Vergleichszeile
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void grid_FetchRowStyle(object sender, C1.Win.C1TrueDBGrid.FetchRowStyleEventArgs e)
    {
      try
      {
        bool vergl = (bool)grid.Columns[FrmShowTableVergleich.ColNameFlagVgl].CellValue(e.Row);
        if (vergl)
        {
          e.CellStyle.BackColor = Color.PowderBlue;
        }

      }
      catch
      {
      }
    }

    /// <summary>
    /// Zelle fett darstellen, wenn der Wert abweicht
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void grid_FetchCellStyle(object sender, C1.Win.C1TrueDBGrid.FetchCellStyleEventArgs e)
    {
      try
      {
        // e.Row is a position in the bound view, which may be filtered. The DataRow is looked up
        // through the CurrencyManager so that it matches what the grid shows.
        CurrencyManager cm = (CurrencyManager)BindingContext[grid.DataSource, grid.DataMember];
        DataRow dtRow = ((DataRowView) cm.List[e.Row]).Row;

        //Vorsichtsmaßnahme
        if (dtRow != null)
        {
          //nur Vergleichszeilen kommen fuer die Kennzeichnung in Frage
          if (dtRow[ColNameFlagVgl].ToString().Equals("True"))
          {
            //Die vorab notierten Spalteneintraege holen
            object oDifInd = dtRow[table.Columns.IndexOf(ColNameFlagDiffs)];
            if (oDifInd.ToString().Length > 0)
            {
              //Der GridColumn.DataColumn ist der Name der DataTableSpalte
              var myComparer = grid.Splits[0].DisplayColumns[e.Col];
              var myGridDataColumn = myComparer.DataColumn;
              //Die Differenz-Info ist die Spaltennummer aus der Gesamttabelle
              string[] aDifInd = oDifInd.ToString().Split(';');
              foreach (var item in aDifInd)
              {
                int colIndex = -1;
                if (int.TryParse(item, out colIndex))
                {
                  // The diff indices refer to table columns, so the grid column is mapped back
                  // through its DataField. Grid order and hidden columns therefore do not matter.
                  if (colIndex == table.Columns.IndexOf(myGridDataColumn.DataField))
                  {
                    e.CellStyle.Font = new Font(e.CellStyle.Font, FontStyle.Bold);
                    break;
                  }
                }
              }
            }//Notiz fuer die geaenderte Spalte vorhanden?
          }
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Statusleiste befüllen
    /// </summary>
    public override void SetTabellenfussInfos()
    {
      lblAnzahl.Text = string.Empty;
      string vglBasename = (wrapper.dbVergleich != null) ? wrapper.dbVergleich.Basename : string.Empty;
      if (HelperClassGeneral.HE7intern())
      {
        lblDatenbank.Text = "A:" + aktDatenbank.Basename + "  -  B:" + vglBasename;
      }
      else
      {
        lblDatenbank.Text = aktDatenbank.Basename + "  -  " + vglBasename;
      }
      
      lblDatenbank.Text += "   " + wrapper.anzeigeModus;
      if ((wrapper.doFilter) && (wrapper.gridFilter != null) && (wrapper.gridFilter.Length > 0))
      {
        lblDatenbank.Text += ", " + Evdania.Viewer.Core.Properties.Resources.VerglTabFilterUebernommen;
      }
    }

    protected override void ResetGridLayout()
    {
      bool mnuFormularChecked = mnuFormular.Checked;

      //Bei "Reset Layout" bleibt der Vergleichsfilter erhalten
      string filterCurr = table.DefaultView.RowFilter;

      try
      {
        //Das Default laden
        HelperClassGeneral.LoadFileGridLayout(this.grid, this.uniqueFenstername);
        grid.DataView = dataViewDefaultState;
      }
      catch
      {
      }

      table.DefaultView.RowFilter = filterCurr;

      mnuFormular.Checked = ( grid.DataView == C1.Win.C1TrueDBGrid.DataViewEnum.Form );
      //Nur bei geaenderter Ansicht aktualisieren
      if (mnuFormularChecked != mnuFormular.Checked)
      {
        tableManager.SetFormularansichtImageTooltip();
      }
    }

    #region HelperMethoden

    private bool ColumnEqual(object A, object B)
    {
      // Compares two values to see if they are equal. Also compares DBNULL.Value.
      // Note: If your DataTable contains object fields, then you must extend this
      // function to handle them in a meaningful way if you intend to group on them.

      if (A == DBNull.Value && B == DBNull.Value) //  both are DBNull.Value
        return true;
      if (A == DBNull.Value || B == DBNull.Value) //  only one is DBNull.Value
        return false;
      return (A.Equals(B));  // value type standard comparison
    }

    private DataTable SelectDistinctPrimaryKeys(string TableName, DataTable SourceTable, string FieldName)
    {
      DataTable dt = new DataTable(TableName);
      dt.Columns.Add(FieldName, SourceTable.Columns[FieldName].DataType);
      object LastValue = null;
      // Sorting by FieldName puts equal keys next to each other, so comparing with the previous
      // value is enough to drop duplicates. A DBNull key is also added as its own entry.
      foreach (DataRow dr in SourceTable.Select("", FieldName))
      {
        if (LastValue == null || !(ColumnEqual(LastValue, dr[FieldName])))
        {
          LastValue = dr[FieldName];
          dt.Rows.Add(new object[] { LastValue });
        }
      }
      return dt;
    }

    private static void SortDataTable(DataTable dt, string sort)
    {
      if ((sort == null) || (sort.Length == 0))
        return;
      DataTable dtClone = dt.Clone();
      int rows = dt.Rows.Count;
      DataRow[] drRows = dt.Select(null, sort);
      for (int i = 0; i < rows; i++)
      {
        object[] itemSourceRow = new object[dt.Columns.Count];
        for (int index = 0; index < dt.Columns.Count; index++)
        {
          itemSourceRow[index] = drRows[i][index];
        }

        DataRow rowClonedClone = dtClone.NewRow();
        rowClonedClone.ItemArray = itemSourceRow;
        dtClone.Rows.Add(rowClonedClone);
      }
      dt.Rows.Clear();

      for (int i = 0; i < dtClone.Rows.Count; i++)
      {
        object[] itemSourceRow = new object[dt.Columns.Count];
        for (int index = 0; index < dt.Columns.Count; index++)
        {
          itemSourceRow[index] = dtClone.Rows[i][index];
        }

        DataRow rowClonedClone = dt.NewRow();
        rowClonedClone.ItemArray = itemSourceRow;
        dt.Rows.Add(rowClonedClone);
      }
    }

    // kopiert ein DataRow in eine neue DataRow
    private DataRow CopyDataRow(DataRow sourceDataRow)
    {
      DataRow newDataRow = null;
      object[] itemSourceRow = new object[sourceDataRow.ItemArray.Length];
      for (int index = 0; index < sourceDataRow.ItemArray.Length; index++)
      {
        itemSourceRow[index] = sourceDataRow.ItemArray[index];
      }

      newDataRow = sourceDataRow.Table.NewRow();
      newDataRow.ItemArray = itemSourceRow;

      return newDataRow;
    }

    /// <summary>
    /// Zwei Werte vergleichen: beide werden ggf. mit dem Faktor umgerechnet.
    /// </summary>
    /// <param name="wert"></param>
    /// <param name="wertVergl"></param>
    /// <param name="colInfo"></param>
    /// <param name="faktor"></param>
    /// <returns></returns>
    static bool WertEqualsWertVergleich(object wert, object wertVergl, SpaltenInfo colInfo, double faktor)
    {
      //Kante falschrum hat diesen Eintrag
      if ((wert is Double) && ((double)wert == Double.MaxValue))
      {
        wert = DBNull.Value;
      }
      if ((wertVergl is Double) && ((double)wertVergl == Double.MaxValue))
      {
        wertVergl = DBNull.Value;
      }
      object wert2;
      object wertVergl2;
      // With faktor 1 the raw values are compared. Otherwise numbers are scaled before the
      // comparison, for example 0.5 with faktor 1000 becomes 500. If the other value does not
      // parse, both sides stay as distinct new object() instances.
      if (faktor == 1)
      {
        wert2 = wert;
        wertVergl2 = wertVergl;
      }
      else
      {
        wert2 = new object();
        wertVergl2 = new object();
        //Double ist mit Abstand am haeufigsten vertreten
        if (wert is Double)
        {
          Double wert2_, wertVergl2_;
          if (Double.TryParse(wert.ToString(), out wert2_) && Double.TryParse(wertVergl.ToString(), out wertVergl2_) )
          {
            wert2 = wert2_ * faktor;
            wertVergl2 = wertVergl2_ * faktor;
          }
        }
        else if (wert is Int16)
        {
          Int16 wert2_, wertVergl2_;
          if (Int16.TryParse(wert.ToString(), out wert2_) && Int16.TryParse(wertVergl.ToString(), out wertVergl2_))
          {
            wert2 = wert2_ * faktor;
            wertVergl2 = wertVergl2_ * faktor;
          }
        }
        else if (wert is int)
        {
          int wert2_, wertVergl2_;
          if (int.TryParse(wert.ToString(), out wert2_) && int.TryParse(wertVergl.ToString(), out wertVergl2_))
          {
            wert2 = wert2_ * faktor;
            wertVergl2 = wertVergl2_ * faktor;
          }
        }
        else if (wert is Int64)
        {
          Int64 wert2_, wertVergl2_;
          if (Int64.TryParse(wert.ToString(), out wert2_) && Int64.TryParse(wertVergl.ToString(), out wertVergl2_))
          {
            wert2 = wert2_ * faktor;
            wertVergl2 = wertVergl2_ * faktor;
          }
        }
      }

      return HelperClass.WertEqualsWertVergleich(wert2, wertVergl2, colInfo.IsEnumSpalte, colInfo.Numberformat, colInfo.toleranzVergleich);
    }
    #endregion HelperMethoden

    protected override void Dispose( bool disposing )
		{
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      ((System.ComponentModel.ISupportInitialize)(this.table)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
      this.SuspendLayout();
      // 
      // grid
      // 
      this.grid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
      this.grid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
      this.grid.PreviewInfo.ZoomFactor = 75;
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmShowTableVergleich));
      this.grid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("grid.PrintInfo.PageSettings")));
      this.grid.FetchRowStyle += new C1.Win.C1TrueDBGrid.FetchRowStyleEventHandler(this.grid_FetchRowStyle);
      this.grid.PropBag = resources.GetString("grid.PropBag");
      // 
      // FrmShowTableVergleich
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "FrmShowTableVergleich";
      this.Load += new System.EventHandler(this.FrmShowTableVergleich_Load);
      ((System.ComponentModel.ISupportInitialize)(this.table)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

		}

    private const string ColNameFlagVgl = "FlagVergl";
    private const string ColNameFlagNew = "FlagNew";
    private const string ColNameFlagDiffs = "FlagDiffs";
	}

  struct DocumentPositionSize
  {
    PointF docPosition;
    float scale;

    public PointF DocPosition
    {
      get { return docPosition; }
    }

    public float DocScale
    {
      get { return scale; }
    }

    public DocumentPositionSize(PointF docPosition, float scale)
    {
      this.docPosition = docPosition;
      this.scale = scale;
    }
  }
}
