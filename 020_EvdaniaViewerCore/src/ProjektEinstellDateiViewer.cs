/*
 * Reads and writes the project settings file record in the current database's
 * PROJEKTEINSTELLGDATEI table. Saving overwrites the first existing record, or inserts one when
 * the table is empty, using the next id from EVDANIA$PROGINFO. Deleting removes the record whose
 * stored path matches. Both run a command built by the database layer and fill only the parameters
 * its text names. Both then call FinalizeDBUpdate, which applies the bookkeeping for the change
 * kind and commits. All access goes through ViewerManager.Manager.AktuelleDatenbank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace Evdania.Viewer.Core
{
    /// <summary>
    /// Zuständig für die DB-Lese- und Schreibzugriffe im Viewer im Zusammenhang mit der Tabelle "ProjektEinstellgDatei"
    /// </summary>
    class ProjektEinstellDateiViewer
    {
        /// <summary>
        /// Speichert den im Viewer geöffneten Dateipfad in der öffneten DB
        /// </summary>
        /// <param name="dateiname"></param>
        /// <param name="relPathWithFile"></param>
        internal static void SaveProjEinstellDateipfadInDB(String dateiname, String relPathWithFile)
        {
            // Any failure while reading, building or running the command is logged and shown in a
            // message box. Nothing is rethrown.
            try
            {
                ETypDBChange typChange = ETypDBChange.Undefined;

                String tableName = "PROJEKTEINSTELLGDATEI";

                List<ProjEinstellgDateiStruct> listProjEinstDatei = ReadTableProjektEinstellgDatei(tableName);

                /**************/
                // DB Update
                int nextId;

                System.Data.Common.DbCommand command = null;

                // vorhandener Datensatz?
                if (listProjEinstDatei.Count > 0)
                {
                    typChange = ETypDBChange.Update;
                    nextId = listProjEinstDatei.First().Id;

                    List<String> listUpdateCol = new List<String>();
                    listUpdateCol.Add("NAME");
                    listUpdateCol.Add("SPEICHERORT");
                    listUpdateCol.Add("KOMMENTAR");
                    listUpdateCol.Add("LASTMODIFIED");

                    // Only these four columns are updated. ID is kept and used to select the row.
                    command = ViewerManager.Manager.AktuelleDatenbank.DB.GetUpdateCommand(tableName, listUpdateCol.ToArray());
                }
                else
                {
                    typChange = ETypDBChange.Insert;
                    nextId = -1;

                    // NEXT-ID holen
                    System.Data.Common.DbDataReader reader = ViewerManager.Manager.AktuelleDatenbank.DB.ReadSelect("SELECT NEXTID FROM EVDANIA$PROGINFO");
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            nextId = reader.GetInt32(0);
                            nextId++;
                        }
                    }
                    reader.Close();

                    command = ViewerManager.Manager.AktuelleDatenbank.DB.GetInsertCommand(tableName);
                }

                // Parameters are set only when the generated SQL names them. A command that omits
                // a column keeps it as built.
                if (command.CommandText.Contains("@NAME"))
                {
                    command.Parameters["@NAME"].Value = dateiname;
                }
                if (command.CommandText.Contains("@SPEICHERORT"))
                {
                    command.Parameters["@SPEICHERORT"].Value = relPathWithFile;
                }
                if (command.CommandText.Contains("@KOMMENTAR"))
                {
                    command.Parameters["@KOMMENTAR"].Value = "";
                }
                if (command.CommandText.Contains("@LASTMODIFIED"))
                {
                    command.Parameters["@LASTMODIFIED"].Value = DateTime.Now;
                }

                if (command.CommandText.Contains("@ID"))
                {
                    command.Parameters["@ID"].Value = nextId;
                }
                // Original_ID is looked up in the parameter collection rather than in the text.
                // When present, it selects the row by the id chosen above.
                if (command.Parameters.IndexOf("@Original_ID") >= 0)
                {
                    command.Parameters["@Original_ID"].Value = nextId;
                }

                // The change runs before FinalizeDBUpdate, which ends with a Commit.
                command.ExecuteNonQuery();

                //do Database-specific follow-up
                FinalizeDBUpdate(tableName, typChange, nextId);

                /**************/
            }
            catch (Exception e)
            {
                Evdania.IO.Logger.Log.Message(e.Message);
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Löscht einen Rekord von der Tabelle ProjektEinstellgDatei auf Basis des Pfadnamens
        /// </summary>
        /// <param name="relDateipfad">Pfadname</param>
        internal static void DeleteProjEinstellgDateipfadInDB(String relDateipfad)
        {
            String tableName = "PROJEKTEINSTELLGDATEI";

            // Deletion has no exception handling, so failures reach the caller.
            List<ProjEinstellgDateiStruct> listProjEinstDatei = ReadTableProjektEinstellgDatei(tableName);
            
            // vorhandener Datensatz?
            if (listProjEinstDatei.Count > 0)
            {
                int? updateId = null;
                ProjEinstellgDateiStruct selectedRow;
                foreach (var row in listProjEinstDatei)
                {
                    // Paths compare with string.Equals, exactly and case-sensitively. Only the
                    // first match is deleted.
                    if (row.RelDateipfad.Equals(relDateipfad))
                    {
                        selectedRow = row;
                        updateId = selectedRow.Id;
                        break;
                    }
                }

                if (updateId != null)
                {
                    ETypDBChange typChange = ETypDBChange.Delete;

                    System.Data.Common.DbCommand command = ViewerManager.Manager.AktuelleDatenbank.DB.GetDeleteCommand(tableName);
                    if (command.CommandText.Contains("@ID"))
                    {
                        command.Parameters["@ID"].Value = updateId;
                    }
                    if (command.Parameters.IndexOf("@Original_ID") >= 0)
                    {
                        command.Parameters["@Original_ID"].Value = updateId;
                    }

                    // After the delete and its follow-up, the database's cached longitudinal
                    // section settings are cleared so they are read again.
                    command.ExecuteNonQuery();

                    //do Database-specific follow-up
                    FinalizeDBUpdate(tableName, typChange, (int)updateId);

                    // damit der Laengschnitt die FliessrichtungConfig neu einlesen kann
                    ViewerManager.Manager.AktuelleDatenbank.ProjEinstLaengsschnitt = null;
                }
            }
        }


        /// <summary>
        /// Datenbankspezifische Nacharbeiten nach einer Aenderung
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="typDBChange"></param>
        /// <param name="nextId"></param>
        internal static void FinalizeDBUpdate(string tableName, ETypDBChange typDBChange, int nextId)
        {
            // Insert writes the used id back as next id, refreshes the row count, stamps last
            // modified and commits. Delete does the same without the id. Update only stamps and
            // commits. Undefined and unknown values do nothing, not even a commit.
            switch (typDBChange)
            {
                default:
                case ETypDBChange.Undefined:
                    //intentionally left blank
                    break;
                case ETypDBChange.Insert:
                    //update Next_ID
                    ViewerManager.Manager.AktuelleDatenbank.DB.UpdateNextId(nextId, ViewerManager.Manager.AktuelleDatenbank.CurrentMode.Programmname);

                    //update Tabelle RowCount
                    UpdateRowCountTable(tableName);

                    //update LastModified
                    ViewerManager.Manager.AktuelleDatenbank.DB.UpdateLastModified(DateTime.Now, ViewerManager.Manager.AktuelleDatenbank.CurrentMode.Programmname);
                    
                    ViewerManager.Manager.AktuelleDatenbank.DB.Commit();

                    break;
                case ETypDBChange.Delete:
                    UpdateRowCountTable(tableName);

                    ViewerManager.Manager.AktuelleDatenbank.DB.UpdateLastModified(DateTime.Now, ViewerManager.Manager.AktuelleDatenbank.CurrentMode.Programmname);
                    ViewerManager.Manager.AktuelleDatenbank.DB.Commit();
                    break;
                case ETypDBChange.Update:
                    ViewerManager.Manager.AktuelleDatenbank.DB.UpdateLastModified(DateTime.Now, ViewerManager.Manager.AktuelleDatenbank.CurrentMode.Programmname);
                    ViewerManager.Manager.AktuelleDatenbank.DB.Commit();
                    break;
            }
        }

        /// <summary>
        /// Lese den Inhalt der Tabelle Projekt-Einstellungsdatei.
        /// </summary>
        /// <param name="tableName">Name der zu lesenden Datenbank-Tabelle</param>
        /// <returns>Liste mit den Rekords</returns>
        internal static List<ProjEinstellgDateiStruct> ReadTableProjektEinstellgDatei(String tableName)
        {
            // Columns are read by position in the order of the SELECT. The non-null getters expect
            // all five values to be set. An empty table gives an empty list.
            List<ProjEinstellgDateiStruct> retListProjEinstDatei = new List<ProjEinstellgDateiStruct>();

            //datadirectory ist nicht notwendig, da DB-Connection geöffnet ist

            String query = "SELECT ID, NAME, SPEICHERORT, LASTMODIFIED, KOMMENTAR FROM " + tableName;
            
            System.Data.Common.DbDataReader reader;
            reader = ViewerManager.Manager.AktuelleDatenbank.DB.ReadSelect(query);

            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    ProjEinstellgDateiStruct tmpProjEinstDatei = new ProjEinstellgDateiStruct();

                    tmpProjEinstDatei.Id = reader.GetInt32(0);
                    tmpProjEinstDatei.Name = reader.GetString(1);
                    tmpProjEinstDatei.RelDateipfad = reader.GetString(2);
                    tmpProjEinstDatei.LastModified = reader.GetDateTime(3);
                    tmpProjEinstDatei.Kommentar = reader.GetString(4);

                    retListProjEinstDatei.Add(tmpProjEinstDatei);
                }
            }
            reader.Close();

            return retListProjEinstDatei;
        }

        #region Tabelle RowCount aktualisieren
        /// <summary>
        /// Update the table RowCount
        /// </summary>
        /// <param name="tableName"></param>
        internal static void UpdateRowCountTable(string tableName)
        {
            // The row count table is created before anything is written to it. The current count
            // for tableName is then stored.
            ViewerManager.Manager.AktuelleDatenbank.DB.CreateRowCountTable();

            int count = ViewerManager.Manager.AktuelleDatenbank.DB.GetRowCountFromSelectCount(tableName);
            ViewerManager.Manager.AktuelleDatenbank.DB.SetRowCountTable(tableName, count);
        }
        #endregion

    }
}
