using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Evdania.Extran.Database;
using Evdania.Extran.Database.Migration;

namespace Evdania.Business.Framework
{
    /// <summary>
    /// Reading the entities from a database and bringing an older database schema up to date.
    /// </summary>
    public abstract partial class EvdaniaSystem
    {
        /// <summary>
        /// Brings the tables of an older database up to the entity types of Typenliste: missing
        /// columns are added, with neueTabellenAnlegen also the missing tables. The database then
        /// carries the version dbVersion.
        /// </summary>
        private void CheckDatabaseSchema<DBAttributeTyp>(DirectDatabase db, bool neueTabellenAnlegen, int dbVersion) where DBAttributeTyp : DBAttribute
        {
            dbVersionOld = db.DBVersion;
            SchemaMigration.Migrate<DBAttributeTyp>(db, Typenliste(), neueTabellenAnlegen);
            UpdateDBVersion<DBAttributeTyp>(db, dbVersion);
            db.Commit();
        }

        /// <summary>
        /// Reads the entities of the given classes from the database into this system.
        /// </summary>
        /// <param name="db">Die Datenbank</param>
        /// <param name="klassenliste">Die zu ladenden Klassen (Namen); null für alle.</param>
        /// <param name="klassenExclude">Die nicht zu ladenden Klassen (Namen); null für keine.</param>
        /// <param name="nurGipsKlassen">true: nur die Klassen mit der GIPS-Erweiterung (IGipsObjectExt).</param>
        private void FillFromDatabaseInner<DBAttributeTyp>(DirectDatabase db, List<string> klassenliste, List<string> klassenExclude, bool? nurGipsKlassen) where DBAttributeTyp : DBAttribute
        {
            // References are resolved after all entities are read (ValidateAll/CheckReferences),
            // because an entity may name one that comes later.
            setReferences = false;

            Dictionary<string, DataTable> extensionTables = GetExtensionTables<DBAttributeTyp>(db, klassenliste);

            foreach (Type typ in Typenliste())
            {
                if (!typ.IsClass || typ.IsAbstract || !typeof(BusinessEntity).IsAssignableFrom(typ))
                {
                    continue;
                }
                if (klassenliste != null && !klassenliste.Contains(typ.Name))
                {
                    continue;
                }
                if (klassenExclude != null && klassenExclude.Contains(typ.Name))
                {
                    continue;
                }
                if (nurGipsKlassen == true && typ.GetInterface("IGipsObjectExt") == null)
                {
                    continue;
                }

                string tabelle = TableOf<DBAttributeTyp>(typ);
                if (tabelle == null || !db.TableExists(tabelle))
                {
                    continue;
                }

                foreach (DataRow row in db.GetTable(tabelle).Rows)
                {
                    // A row already loaded (a table shared by several classes, or a reload) is
                    // not added a second time.
                    if (idEntity.ContainsKey(System.Convert.ToInt32(row["ID"])))
                    {
                        continue;
                    }

                    BusinessEntity entity = (BusinessEntity)Activator.CreateInstance(typ);
                    entity.EvdaniaSystem = this;
                    entity.ReadFromDataRow<DBAttributeTyp>(row);
                    entity.FillExtensionsFromDB(extensionTables);
                    Add(entity);
                }
            }
        }

        /// <summary>
        /// Reads the entities of type T (and its subclasses) from the database into this system.
        /// </summary>
        private void FillFromDatabase<DBAttributeTyp, T>(DirectDatabase db) where DBAttributeTyp : DBAttribute where T : DatabaseEntity
        {
            List<string> klassen = Typenliste().Where(t => typeof(T).IsAssignableFrom(t)).Select(t => t.Name).ToList();

            doValidation = false;
            fillingFromDatabase = true;

            List<int> vorher = new List<int>(idEntity.Keys);
            FillFromDatabaseInner<DBAttributeTyp>(db, klassen, null, null);

            setReferences = true;
            doValidation = true;
            foreach (KeyValuePair<int, IBusinessEntity> kvp in idEntity.Where(e => !vorher.Contains(e.Key)).ToList())
            {
                kvp.Value.CheckReferences();
            }
            fillingFromDatabase = false;
        }

        /// <summary>
        /// The table of a class: the attribute's table of the class or of its nearest base class
        /// carrying the attribute; null when none does.
        /// </summary>
        private static string TableOf<DBAttributeTyp>(Type typ) where DBAttributeTyp : DBAttribute
        {
            while (typ != null)
            {
                object[] attribute = typ.GetCustomAttributes(typeof(DBAttributeTyp), false);
                if (attribute.Length > 0)
                {
                    return (attribute[0] as DBAttribute).Hinweis;
                }
                typ = typ.BaseType;
            }
            return null;
        }
    }
}
