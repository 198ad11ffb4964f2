/*
 * Reads the groups of network elements through the given DirectDatabase, querying anew on each
 * call without caching. Both methods first check that their table exists and return an empty list
 * if it does not, so a database without groups gives no error. GetList reads the group names.
 * GetGruppe reads the membership rows of one group by its name and turns each row into a
 * Gruppenzuordnung.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Evdania.Extran.Database
{
    /// <summary>
    /// The groups of network elements kept in a database: table GRUPPE (ID, NAME, KOMMENTAR) and
    /// table GRUPPENZUORDNUNG (ID, GRUPPEID, GRUPPE, ELEMENTNAME, ISKNOTEN). A database without
    /// these tables has no groups.
    /// </summary>
    public class Gruppen
    {
        public const string GruppeTable = "GRUPPE";
        public const string ZuordnungTable = "GRUPPENZUORDNUNG";

        private readonly DirectDatabase db;

        public Gruppen(DirectDatabase db)
        {
            this.db = db;
        }

        /// <summary>The names of all groups, sorted.</summary>
        public List<string> GetList()
        {
            List<string> namen = new List<string>();
            if (!db.TableExists(GruppeTable))
            {
                return namen;
            }
            // The using block disposes the reader when the loop ends or throws.
            using (DbDataReader reader = db.ReadSelect("SELECT \"NAME\" FROM \"" + GruppeTable + "\" ORDER BY \"NAME\""))
            {
                while (reader.Read())
                {
                    namen.Add(reader.GetString(0));
                }
            }
            return namen;
        }

        /// <summary>The elements of the group with that name.</summary>
        public List<Gruppenzuordnung> GetGruppe(string gruppe)
        {
            List<Gruppenzuordnung> liste = new List<Gruppenzuordnung>();
            if (!db.TableExists(ZuordnungTable))
            {
                return liste;
            }
            // Only the constant table name is concatenated into the SQL; the group name goes in
            // through the @GRUPPE parameter.
            DbCommand command = db.NewCommand("SELECT \"ID\", \"GRUPPEID\", \"GRUPPE\", \"ELEMENTNAME\", \"ISKNOTEN\" FROM \"" + ZuordnungTable + "\" WHERE \"GRUPPE\" = @GRUPPE ORDER BY \"ID\"");
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = "@GRUPPE";
            // A null name becomes DBNull, and "=" against SQL NULL matches no row, so the result
            // is an empty list.
            parameter.Value = gruppe ?? (object)DBNull.Value;
            command.Parameters.Add(parameter);
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    Gruppenzuordnung zuordnung = new Gruppenzuordnung();
                    zuordnung.Id = reader.GetInt32(0);
                    zuordnung.GruppeId = reader.GetInt32(1);
                    zuordnung.Gruppe = reader.GetString(2);
                    zuordnung.ElementName = reader.GetString(3);
                    // False marks the element as an edge, which IsKante reports.
                    zuordnung.IsKnoten = reader.GetBoolean(4);
                    liste.Add(zuordnung);
                }
            }
            return liste;
        }
    }
}
