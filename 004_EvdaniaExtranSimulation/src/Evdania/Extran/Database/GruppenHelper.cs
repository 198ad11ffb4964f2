/*
 * Writes named groups and their node or edge members into two tables through one shared
 * DirectDatabase. Each write method first makes sure both tables exist, then numbers new rows one
 * past the largest stored ID. CreateGruppe returns the group id that the caller then passes to the
 * two assignment methods. Commit makes the inserted rows permanent, while table creation is
 * committed at once.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Evdania.Extran.Database
{
    /// <summary>
    /// Writes groups of network elements into a database (see Gruppen for the tables, which are
    /// created on first use). The changes are kept when Commit is called.
    /// </summary>
    public class GruppenHelper
    {
        private readonly DirectDatabase db;

        public GruppenHelper(DirectDatabase db)
        {
            this.db = db;
        }

        /// <summary>Adds a group and returns its id.</summary>
        public int CreateGruppe(string gruppe, string kommentar)
        {
            CreateTables();
            // The ID is computed at each call, so the first group in an empty table gets id 1.
            int id = NextId(Gruppen.GruppeTable);
            DbCommand command = db.NewCommand("INSERT INTO \"" + Gruppen.GruppeTable + "\" (\"ID\", \"NAME\", \"KOMMENTAR\") VALUES (@ID, @NAME, @KOMMENTAR)");
            Add(command, "@ID", id);
            Add(command, "@NAME", gruppe);
            Add(command, "@KOMMENTAR", kommentar);
            command.ExecuteNonQuery();
            return id;
        }

        /// <summary>Adds the edges (by name) to the group.</summary>
        public void CreateGruppenzuordnungKanten(string gruppe, int gruppenId, IEnumerable<string> kanten)
        {
            CreateZuordnungen(gruppe, gruppenId, kanten, false);
        }

        /// <summary>Adds the nodes (by name) to the group.</summary>
        public void CreateGruppezuordnungKnoten(string gruppe, int gruppenId, IEnumerable<string> knoten)
        {
            CreateZuordnungen(gruppe, gruppenId, knoten, true);
        }

        public void Commit()
        {
            db.Commit();
        }

        private void CreateZuordnungen(string gruppe, int gruppenId, IEnumerable<string> elemente, bool knoten)
        {
            CreateTables();
            // The ID is read once and then raised in memory for each element: with a stored
            // maximum of 7 and three elements, the rows get 8, 9 and 10.
            int id = NextId(Gruppen.ZuordnungTable);
            foreach (string element in elemente)
            {
                DbCommand command = db.NewCommand("INSERT INTO \"" + Gruppen.ZuordnungTable + "\" (\"ID\", \"GRUPPEID\", \"GRUPPE\", \"ELEMENTNAME\", \"ISKNOTEN\") VALUES (@ID, @GRUPPEID, @GRUPPE, @ELEMENTNAME, @ISKNOTEN)");
                Add(command, "@ID", id++);
                Add(command, "@GRUPPEID", gruppenId);
                Add(command, "@GRUPPE", gruppe);
                Add(command, "@ELEMENTNAME", element);
                // Goes into the BOOLEAN ISKNOTEN column, where true marks a node and false an
                // edge, as Gruppenzuordnung.IsKante reads it.
                Add(command, "@ISKNOTEN", knoten);
                command.ExecuteNonQuery();
            }
        }

        private void CreateTables()
        {
            if (!db.TableExists(Gruppen.GruppeTable))
            {
                db.ExecuteDirectNonQuery("CREATE TABLE \"" + Gruppen.GruppeTable + "\" (\"ID\" INTEGER NOT NULL PRIMARY KEY, \"NAME\" VARCHAR(255), \"KOMMENTAR\" VARCHAR(255))");
                // The new table is committed right away, apart from the caller's Commit.
                db.Commit();
            }
            if (!db.TableExists(Gruppen.ZuordnungTable))
            {
                db.ExecuteDirectNonQuery("CREATE TABLE \"" + Gruppen.ZuordnungTable + "\" (\"ID\" INTEGER NOT NULL PRIMARY KEY, \"GRUPPEID\" INTEGER, \"GRUPPE\" VARCHAR(255), \"ELEMENTNAME\" VARCHAR(255), \"ISKNOTEN\" BOOLEAN)");
                db.Commit();
            }
        }

        private int NextId(string tabelle)
        {
            object max = db.ReadSingleValue("SELECT MAX(\"ID\") FROM \"" + tabelle + "\"");
            // MAX over an empty table gives NULL, which may arrive as null or as DBNull; both map
            // to 1, and otherwise a maximum of 4 gives 5.
            return max == null || max == DBNull.Value ? 1 : Convert.ToInt32(max) + 1;
        }

        private static void Add(DbCommand command, string name, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            // A null C# value is sent as DBNull, so a missing name or comment is written as SQL
            // NULL.
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }
    }
}
