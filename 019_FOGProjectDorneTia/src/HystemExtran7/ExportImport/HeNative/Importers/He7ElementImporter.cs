using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using Evdania.Business.Framework;
using Evdania.Extran.Database;
using FOG.Interfaces;

namespace FOG.Project.HystemExtran7.ExportImport.HeNative.Importers
{
    /// <summary>
    /// Reads the entities of one type from a native HystemExtran database and hands them to the
    /// subclass, which writes their values into project rows.
    /// </summary>
    public abstract class He7ElementImporter<IEntity> : IHe7NativeSectionImporter
        where IEntity : BusinessEntity
    {
        protected He7ElementImporter(IFogStructure structure)
        {
            Structure = structure;
        }

        protected IFogStructure Structure { get; private set; }

        public Type EntityType
        {
            get { return typeof(IEntity); }
        }

        public void Import(EvdaniaSystem nativeSystem, DirectDatabase database, ImportDataTransferMode mode)
        {
            nativeSystem.FillFromModelDatabase<IEntity>(database);
            List<IEntity> entities = nativeSystem.EntityList.Select(pair => pair.Value).OfType<IEntity>().ToList();
            ImportEntities(entities, mode);
        }

        protected abstract void ImportEntities(IList<IEntity> entities, ImportDataTransferMode mode);

        /// <summary>
        /// Writes the values of an entity into a row of the target element.
        /// </summary>
        protected abstract void Assign(IEntity entity, IRowBuffer row);
    }
}
