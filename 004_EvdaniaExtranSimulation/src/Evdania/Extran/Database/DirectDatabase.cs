using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Evdania.Extran.Database
{
    /// <summary>
    /// A model or result database of the Evdania programs: the tables of the entities (made from
    /// their DBModel/ResultOutput attributes), the program information in EVDANIA$PROGINFO, the
    /// stored row counts in EVDANIA$ROWCOUNT, the groups of network elements, indexes and views.
    /// </summary>
    public class DirectDatabase : DB, IDirectDatabase
    {
        /// <summary>Table of the program information rows.</summary>
        public const string ProgInfoTable = "EVDANIA$PROGINFO";

        /// <summary>Table of the stored row counts.</summary>
        public const string RowCountTableName = "EVDANIA$ROWCOUNT";

        private Gruppen gruppen;

        /// <summary>The groups of network elements kept in this database.</summary>
        public Gruppen Gruppen
        {
            get
            {
                if (gruppen == null)
                {
                    gruppen = new Gruppen(this);
                }
                return gruppen;
            }
        }

        /// <summary>
        /// The aggregate function the result tables show statistics with; null for none.
        /// </summary>
        public string Function { get; set; }

        public string GetFunction()
        {
            return Function;
        }

        #region Program information

        /// <summary>
        /// The oldest database version any program row gives; 0 without program information.
        /// </summary>
        public int DBVersion
        {
            get
            {
                List<EvdaniaProgInfo> infos = GetProgInfos();
                return infos.Count == 0 ? 0 : infos.Min(info => info.DBVersion);
            }
        }

        /// <summary>The program version of the first program row; empty without one.</summary>
        public string ProgrammVersion
        {
            get
            {
                List<EvdaniaProgInfo> infos = GetProgInfos();
                return infos.Count == 0 ? string.Empty : infos[0].Version;
            }
        }

        /// <summary>All program rows, in the order of their ids; empty when the table is missing.</summary>
        public List<EvdaniaProgInfo> GetProgInfos()
        {
            List<EvdaniaProgInfo> infos = new List<EvdaniaProgInfo>();
            if (!TableExists(ProgInfoTable))
            {
                return infos;
            }
            using (DbDataReader reader = ReadSelect("SELECT * FROM " + Quote(ProgInfoTable) + " ORDER BY \"ID\""))
            {
                while (reader.Read())
                {
                    EvdaniaProgInfo info = new EvdaniaProgInfo();
                    info.Id = Convert.ToInt32(reader["ID"]);
                    info.Programm = reader["PROGRAMM"] as string;
                    info.Version = reader["VERSION"] as string;
                    info.Rechenzeit = reader["RECHENZEIT"] is DBNull ? 0 : Convert.ToDouble(reader["RECHENZEIT"]);
                    info.DBVersion = reader["DBVERSION"] is DBNull ? 0 : Convert.ToInt32(reader["DBVERSION"]);
                    info.Projekt = reader["PROJEKT"] as string;
                    info.NextId = reader["NEXTID"] is DBNull ? 0 : Convert.ToInt32(reader["NEXTID"]);
                    info.LastModified = reader["LASTMODIFIED"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(reader["LASTMODIFIED"]);
                    info.NextRunningId = reader["NEXTRUNNINGID"] is DBNull ? 0 : Convert.ToInt32(reader["NEXTRUNNINGID"]);
                    infos.Add(info);
                }
            }
            return infos;
        }

        /// <summary>The row of the given program, or null.</summary>
        public EvdaniaProgInfo GetProgInfo(string programm)
        {
            return GetProgInfos().FirstOrDefault(info => info.Programm == programm);
        }

        public void UpdateNextId(int nextId, string programm)
        {
            UpdateProgInfo("NEXTID", nextId, programm);
        }

        public void UpdateNextRunningId(int nextRunningId, string programm)
        {
            UpdateProgInfo("NEXTRUNNINGID", nextRunningId, programm);
        }

        public void UpdateProjekt(string projekt, string programm)
        {
            UpdateProgInfo("PROJEKT", projekt, programm);
        }

        public void UpdateLastModified(DateTime lastModified, string programm)
        {
            UpdateProgInfo("LASTMODIFIED", lastModified, programm);
        }

        /// <summary>
        /// Sets the database version: in a result database on every program row, else on the
        /// row of the given program.
        /// </summary>
        public void UpdateDBVersion(int version, string programm, bool ergebnisdatenbank)
        {
            if (ergebnisdatenbank)
            {
                DbCommand command = NewCommand("UPDATE " + Quote(ProgInfoTable) + " SET \"DBVERSION\" = @WERT");
                AddParameter(command, "@WERT", version);
                command.ExecuteNonQuery();
            }
            else
            {
                UpdateProgInfo("DBVERSION", version, programm);
            }
        }

        private void UpdateProgInfo(string spalte, object wert, string programm)
        {
            DbCommand command = NewCommand("UPDATE " + Quote(ProgInfoTable) + " SET " + Quote(spalte) + " = @WERT WHERE \"PROGRAMM\" = @PROGRAMM");
            AddParameter(command, "@WERT", wert);
            AddParameter(command, "@PROGRAMM", programm);
            command.ExecuteNonQuery();
        }

        #endregion

        #region Row counts

        /// <summary>Creates the table of stored row counts unless it exists.</summary>
        public void CreateRowCountTable()
        {
            if (!TableExists(RowCountTableName))
            {
                ExecuteDirectNonQuery("CREATE TABLE " + Quote(RowCountTableName) + " (\"TABELLE\" VARCHAR(63) NOT NULL PRIMARY KEY, \"ANZAHL\" INTEGER)");
                Commit();
            }
        }

        /// <summary>Stores the row count of a table.</summary>
        public void SetRowCountTable(string tabelle, int anzahl)
        {
            DbCommand command = NewCommand("UPDATE OR INSERT INTO " + Quote(RowCountTableName) + " (\"TABELLE\", \"ANZAHL\") VALUES (@TABELLE, @ANZAHL) MATCHING (\"TABELLE\")");
            AddParameter(command, "@TABELLE", tabelle.ToUpperInvariant());
            AddParameter(command, "@ANZAHL", anzahl);
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// The stored row count of a table; a table (or view) without a stored count is counted.
        /// </summary>
        public int RowCountTable(string tabelle)
        {
            if (TableExists(RowCountTableName))
            {
                DbCommand command = NewCommand("SELECT \"ANZAHL\" FROM " + Quote(RowCountTableName) + " WHERE \"TABELLE\" = @TABELLE");
                AddParameter(command, "@TABELLE", tabelle.ToUpperInvariant());
                object anzahl = command.ExecuteScalar();
                if (anzahl != null && anzahl != DBNull.Value)
                {
                    return Convert.ToInt32(anzahl);
                }
            }
            return GetRowCountFromSelectCount(tabelle);
        }

        #endregion

        #region Commands on the rows of a table

        /// <summary>
        /// INSERT of one row with a parameter @COLUMN for every column of the table.
        /// </summary>
        public DbCommand GetInsertCommand(string tabelle)
        {
            List<string> spalten = GetColumnNames(tabelle);
            DbCommand command = NewCommand("INSERT INTO " + Quote(tabelle) + " ("
                + string.Join(", ", spalten.Select(Quote)) + ") VALUES ("
                + string.Join(", ", spalten.Select(s => "@" + s)) + ")");
            foreach (string spalte in spalten)
            {
                AddParameter(command, "@" + spalte, null);
            }
            return command;
        }

        /// <summary>
        /// UPDATE of the row with ID @Original_ID, setting every column from its parameter @COLUMN.
        /// </summary>
        public DbCommand GetUpdateCommand(string tabelle)
        {
            return GetUpdateCommand(tabelle, GetColumnNames(tabelle).ToArray());
        }

        /// <summary>
        /// UPDATE of the row with ID @Original_ID, setting the given columns from their parameters.
        /// </summary>
        public DbCommand GetUpdateCommand(string tabelle, string[] spalten)
        {
            List<string> namen = spalten.Select(s => s.ToUpperInvariant()).ToList();
            DbCommand command = NewCommand("UPDATE " + Quote(tabelle) + " SET "
                + string.Join(", ", namen.Select(s => Quote(s) + " = @" + s))
                + " WHERE \"ID\" = @Original_ID");
            foreach (string spalte in namen)
            {
                AddParameter(command, "@" + spalte, null);
            }
            AddParameter(command, "@Original_ID", null);
            return command;
        }

        /// <summary>DELETE of the row with ID @Original_ID.</summary>
        public DbCommand GetDeleteCommand(string tabelle)
        {
            DbCommand command = NewCommand("DELETE FROM " + Quote(tabelle) + " WHERE \"ID\" = @Original_ID");
            AddParameter(command, "@Original_ID", null);
            return command;
        }

        #endregion

        #region Schema

        /// <summary>
        /// Creates a table with a column for every property of the type that carries the attribute
        /// T (see DBAttribute for the column types). With primaryKey the column ID is the
        /// table's primary key.
        /// </summary>
        public void CreateTable<T>(Type type, string tabelle, bool primaryKey) where T : DBAttribute
        {
            List<string> spalten = new List<string>();
            foreach (KeyValuePair<string, string> spalte in GetColumnDefinitions<T>(type))
            {
                string definition = Quote(spalte.Key) + " " + spalte.Value;
                if (primaryKey && spalte.Key == "ID")
                {
                    definition += " NOT NULL PRIMARY KEY";
                }
                spalten.Add(definition);
            }
            ExecuteDirectNonQuery("CREATE TABLE " + Quote(tabelle) + " (" + string.Join(", ", spalten) + ")");
            Commit();
        }

        /// <summary>
        /// Adds to an existing table the columns of the type (attribute T) it does not have yet.
        /// Returns the number of columns added.
        /// </summary>
        public int AddMissingColumns<T>(Type type, string tabelle) where T : DBAttribute
        {
            List<string> vorhanden = GetColumnNames(tabelle);
            int anzahl = 0;
            foreach (KeyValuePair<string, string> spalte in GetColumnDefinitions<T>(type))
            {
                if (!vorhanden.Contains(spalte.Key))
                {
                    ExecuteDirectNonQuery("ALTER TABLE " + Quote(tabelle) + " ADD " + Quote(spalte.Key) + " " + spalte.Value);
                    anzahl++;
                }
            }
            if (anzahl > 0)
            {
                Commit();
            }
            return anzahl;
        }

        /// <summary>True when a table or view of that name exists.</summary>
        public bool TableExists(string tabelle)
        {
            DbCommand command = NewCommand("SELECT COUNT(*) FROM RDB$RELATIONS WHERE RDB$RELATION_NAME = @NAME");
            AddParameter(command, "@NAME", tabelle.Trim().ToUpperInvariant());
            return Convert.ToInt32(command.ExecuteScalar()) > 0;
        }

        /// <summary>The column names of a table or view, in their order.</summary>
        public List<string> GetColumnNames(string tabelle)
        {
            DbCommand command = NewCommand("SELECT TRIM(RDB$FIELD_NAME) FROM RDB$RELATION_FIELDS WHERE RDB$RELATION_NAME = @NAME ORDER BY RDB$FIELD_POSITION");
            AddParameter(command, "@NAME", tabelle.Trim().ToUpperInvariant());
            List<string> namen = new List<string>();
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    namen.Add(reader.GetString(0));
                }
            }
            return namen;
        }

        /// <summary>
        /// Creates an index (or, with isPrimaryKey, the primary key) over the comma separated
        /// columns, unless an index of that name exists.
        /// </summary>
        public void CreateIndex(string name, string tabelle, string spalten, bool isPrimaryKey)
        {
            if (IndexExists(name))
            {
                return;
            }
            string liste = string.Join(", ", spalten.Split(',').Select(Quote));
            if (isPrimaryKey)
            {
                ExecuteDirectNonQuery("ALTER TABLE " + Quote(tabelle) + " ADD CONSTRAINT " + Quote(name) + " PRIMARY KEY (" + liste + ")");
            }
            else
            {
                ExecuteDirectNonQuery("CREATE INDEX " + Quote(name) + " ON " + Quote(tabelle) + " (" + liste + ")");
            }
            Commit();
        }

        /// <summary>Drops an index (or the primary key constraint) made by CreateIndex.</summary>
        public void DeleteIndex(string name, string tabelle, string spalten, bool isPrimaryKey)
        {
            if (isPrimaryKey)
            {
                ExecuteDirectNonQuery("ALTER TABLE " + Quote(tabelle) + " DROP CONSTRAINT " + Quote(name));
            }
            else
            {
                ExecuteDirectNonQuery("DROP INDEX " + Quote(name));
            }
            Commit();
        }

        /// <summary>Creates the view, or replaces a view of that name.</summary>
        public void CreateView(string name, string sql)
        {
            ExecuteDirectNonQuery("CREATE OR ALTER VIEW " + Quote(name) + " AS " + sql);
            Commit();
        }

        /// <summary>Drops every view of the database.</summary>
        public void DeleteAllViews()
        {
            List<string> views = new List<string>();
            using (DbDataReader reader = ReadSelect("SELECT TRIM(RDB$RELATION_NAME) FROM RDB$RELATIONS WHERE RDB$VIEW_BLR IS NOT NULL AND COALESCE(RDB$SYSTEM_FLAG, 0) = 0"))
            {
                while (reader.Read())
                {
                    views.Add(reader.GetString(0));
                }
            }
            Commit();
            // A view used by another view can only be dropped after it, so the drops are repeated
            // while they make progress.
            while (views.Count > 0)
            {
                int vorher = views.Count;
                foreach (string view in views.ToList())
                {
                    try
                    {
                        ExecuteDirectNonQuery("DROP VIEW " + Quote(view));
                        Commit();
                        views.Remove(view);
                    }
                    catch (DbException)
                    {
                        Commit();
                    }
                }
                if (views.Count == vorher)
                {
                    ExecuteDirectNonQuery("DROP VIEW " + Quote(views[0]));
                }
            }
        }

        private bool IndexExists(string name)
        {
            DbCommand command = NewCommand("SELECT COUNT(*) FROM RDB$INDICES WHERE RDB$INDEX_NAME = @NAME");
            AddParameter(command, "@NAME", name.Trim().ToUpperInvariant());
            int indizes = Convert.ToInt32(command.ExecuteScalar());
            command = NewCommand("SELECT COUNT(*) FROM RDB$RELATION_CONSTRAINTS WHERE RDB$CONSTRAINT_NAME = @NAME");
            AddParameter(command, "@NAME", name.Trim().ToUpperInvariant());
            return indizes + Convert.ToInt32(command.ExecuteScalar()) > 0;
        }

        /// <summary>
        /// Column name (upper case property name) and SQL type of every property of the type that
        /// carries the attribute T; ID first.
        /// </summary>
        private static List<KeyValuePair<string, string>> GetColumnDefinitions<T>(Type type) where T : DBAttribute
        {
            List<KeyValuePair<string, string>> spalten = new List<KeyValuePair<string, string>>();
            foreach (PropertyInfo pi in type.GetProperties())
            {
                T attribute = pi.GetCustomAttributes(typeof(T), false).OfType<T>().FirstOrDefault();
                if (attribute == null)
                {
                    continue;
                }
                string name = pi.Name.ToUpperInvariant();
                if (spalten.Any(s => s.Key == name))
                {
                    continue;
                }
                KeyValuePair<string, string> spalte = new KeyValuePair<string, string>(name, SqlType(attribute, pi.PropertyType));
                if (name == "ID")
                {
                    spalten.Insert(0, spalte);
                }
                else
                {
                    spalten.Add(spalte);
                }
            }
            return spalten;
        }

        /// <summary>
        /// The column type the attribute names, else the one that holds the property's type.
        /// </summary>
        private static string SqlType(DBAttribute attribute, Type propertyType)
        {
            if (attribute.Laenge > 0)
            {
                return "VARCHAR(" + attribute.Laenge + ")";
            }
            switch ((attribute.Hinweis ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "int":
                case "integer":
                case "int32":
                    return "INTEGER";
                case "long":
                case "int64":
                    return "BIGINT";
                case "short":
                case "int16":
                case "byte":
                    return "SMALLINT";
                case "double":
                case "decimal":
                case "timespan":
                    return "DOUBLE PRECISION";
                case "float":
                case "single":
                    return "FLOAT";
                case "datetime":
                    return "TIMESTAMP";
                case "bool":
                case "boolean":
                    return "BOOLEAN";
                case "string":
                    return "VARCHAR(255)";
                case "blob":
                case "byte[]":
                case "bitmap":
                    return "BLOB";
            }

            Type t = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
            if (t.IsEnum || t == typeof(int))
            {
                return "INTEGER";
            }
            if (t == typeof(long))
            {
                return "BIGINT";
            }
            if (t == typeof(short) || t == typeof(byte))
            {
                return "SMALLINT";
            }
            if (t == typeof(double) || t == typeof(decimal) || t == typeof(TimeSpan))
            {
                return "DOUBLE PRECISION";
            }
            if (t == typeof(float))
            {
                return "FLOAT";
            }
            if (t == typeof(DateTime))
            {
                return "TIMESTAMP";
            }
            if (t == typeof(bool))
            {
                return "BOOLEAN";
            }
            if (t == typeof(string))
            {
                return "VARCHAR(255)";
            }
            return "BLOB";
        }

        #endregion

        #region Master and detail tables

        /// <summary>
        /// The master table and the detail table in one data set, related from the master's
        /// column masterJoinBy to the detail's column detailJoinBy.
        /// </summary>
        public DataSet GetHierarchieDataset(string masterTabelle, string masterJoinBy, string detailTabelle, string detailJoinBy)
        {
            DataSet dataSet = new DataSet();
            DataTable master = GetTable(masterTabelle);
            DataTable detail = GetTable(detailTabelle);
            if (master.TableName == detail.TableName)
            {
                detail.TableName = detail.TableName + "_DETAIL";
            }
            dataSet.Tables.Add(master);
            dataSet.Tables.Add(detail);
            dataSet.Relations.Add(master.TableName + "_" + detail.TableName,
                master.Columns[masterJoinBy.ToUpperInvariant()], detail.Columns[detailJoinBy.ToUpperInvariant()], false);
            return dataSet;
        }

        /// <summary>
        /// The master table with the rows of the detail table merged into it: for every value of
        /// the detail column mergeBy (in the order of the detail column mergeKey) one column of
        /// that name, holding the detail column mergeView of the detail row that joins the
        /// master row (detail detailJoinBy = master masterJoinBy).
        /// </summary>
        public DataTable GetMasterDetailTable(string masterTabelle, string masterJoinBy, string detailTabelle, string detailJoinBy, string mergeBy, string mergeView, string mergeKey)
        {
            DataTable master = GetTable(masterTabelle);
            DataTable detail = GetTableBySQL("SELECT * FROM " + Quote(detailTabelle) + " ORDER BY " + Quote(mergeKey));
            string joinMaster = masterJoinBy.ToUpperInvariant();
            string joinDetail = detailJoinBy.ToUpperInvariant();
            string by = mergeBy.ToUpperInvariant();
            string view = mergeView.ToUpperInvariant();

            Dictionary<string, DataColumn> neueSpalten = new Dictionary<string, DataColumn>();
            foreach (DataRow row in detail.Rows)
            {
                string spaltenname = Convert.ToString(row[by]);
                if (!neueSpalten.ContainsKey(spaltenname) && !master.Columns.Contains(spaltenname))
                {
                    neueSpalten.Add(spaltenname, master.Columns.Add(spaltenname, detail.Columns[view].DataType));
                }
            }

            Dictionary<string, List<DataRow>> masterZeilen = new Dictionary<string, List<DataRow>>();
            foreach (DataRow row in master.Rows)
            {
                string key = Convert.ToString(row[joinMaster]);
                if (!masterZeilen.TryGetValue(key, out List<DataRow> zeilen))
                {
                    zeilen = new List<DataRow>();
                    masterZeilen.Add(key, zeilen);
                }
                zeilen.Add(row);
            }

            foreach (DataRow row in detail.Rows)
            {
                string spaltenname = Convert.ToString(row[by]);
                if (!neueSpalten.ContainsKey(spaltenname))
                {
                    continue;
                }
                if (masterZeilen.TryGetValue(Convert.ToString(row[joinDetail]), out List<DataRow> zeilen))
                {
                    foreach (DataRow masterRow in zeilen)
                    {
                        masterRow[spaltenname] = row[view];
                    }
                }
            }
            master.AcceptChanges();
            return master;
        }

        #endregion
    }
}
