using System;
using System.Collections.Generic;
using System.Linq;

namespace Evdania.Extran.Database.Migration
{
    /// <summary>
    /// Brings the tables of a database up to the entity types: every type that carries the
    /// attribute T on its class (or inherits the table from a base class that does) needs a
    /// table named by the attribute, with a column for each of its properties marked with T.
    /// </summary>
    public static class SchemaMigration
    {
        /// <summary>
        /// Adds the missing columns to the existing tables and, with neueTabellenAnlegen, creates
        /// the missing tables. Returns the number of tables created and columns added.
        /// </summary>
        public static int Migrate<T>(DirectDatabase db, IEnumerable<Type> typen, bool neueTabellenAnlegen) where T : DBAttribute
        {
            int aenderungen = 0;

            // Tables and the types whose columns they hold, the type carrying the attribute first.
            Dictionary<string, List<Type>> tabellen = new Dictionary<string, List<Type>>(StringComparer.OrdinalIgnoreCase);
            foreach (Type typ in typen.Where(t => t.IsClass))
            {
                Type traeger = typ;
                T attribut = null;
                while (traeger != null && attribut == null)
                {
                    attribut = traeger.GetCustomAttributes(typeof(T), false).OfType<T>().FirstOrDefault();
                    if (attribut == null)
                    {
                        traeger = traeger.BaseType;
                    }
                }
                if (attribut == null)
                {
                    continue;
                }
                if (!tabellen.TryGetValue(attribut.Hinweis, out List<Type> liste))
                {
                    liste = new List<Type>();
                    tabellen.Add(attribut.Hinweis, liste);
                }
                if (!liste.Contains(traeger))
                {
                    liste.Insert(0, traeger);
                }
                if (!liste.Contains(typ))
                {
                    liste.Add(typ);
                }
            }

            foreach (KeyValuePair<string, List<Type>> tabelle in tabellen)
            {
                List<Type> liste = tabelle.Value;
                int start = 0;
                if (!db.TableExists(tabelle.Key))
                {
                    if (!neueTabellenAnlegen)
                    {
                        continue;
                    }
                    db.CreateTable<T>(liste[0], tabelle.Key, true);
                    aenderungen++;
                    start = 1;
                }
                for (int i = start; i < liste.Count; i++)
                {
                    aenderungen += db.AddMissingColumns<T>(liste[i], tabelle.Key);
                }
            }
            return aenderungen;
        }
    }
}
