namespace Evdania.Business.Framework
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Evdania.Extran.Database;
    using Evdania.Extran.Database.Migration;

    /// <summary>
    /// Creating the tables of a new database from the entity types.
    /// </summary>
    public abstract partial class BaseEntity
    {
        /// <summary>
        /// Creates in a new database the tables of all entity types (of the assemblies with
        /// database attributes) that are marked with the attribute DBAttributeTyp.
        /// </summary>
        /// <typeparam name="DBAttributeTyp">DBModelAttribute or ResultOutputAttribute</typeparam>
        /// <param name="db">Die neue Datenbank</param>
        public static void CreateDatabase<DBAttributeTyp>(DirectDatabase db) where DBAttributeTyp : DBAttribute
        {
            List<Type> typen = new List<Type>();
            foreach (Assembly assembly in EvdaniaSystem.AssembliesWithDatabaseAttributes())
            {
                typen.AddRange(assembly.GetTypes());
            }
            SchemaMigration.Migrate<DBAttributeTyp>(db, typen, true);
            db.Commit();
        }
    }
}
