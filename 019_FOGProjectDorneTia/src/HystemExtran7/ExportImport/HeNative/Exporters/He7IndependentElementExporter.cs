using System;
using ESRI.ArcGIS.Geodatabase;
using Evdania.Business.Framework;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.HystemExtran7.ExportImport.HeNative.Exporters
{
    /// <summary>
    /// Exports every row of one element, on its own, as a new entity of the native system.
    /// Subclasses set ExportedElement and copy the row values into the entity.
    /// </summary>
    public abstract class He7IndependentElementExporter<TEntity> : IHe7NativeSectionExporter
        where TEntity : BusinessEntity
    {
        protected He7IndependentElementExporter(ICalveNia project)
        {
            Project = project;
        }

        protected ICalveNia Project { get; private set; }

        protected IFogStructure Structure
        {
            get { return Project.Structure; }
        }

        protected IFogElement ExportedElement { get; set; }

        public Type EntityType
        {
            get { return typeof(TEntity); }
        }

        public void Export(EvdaniaSystem nativeSystem)
        {
            using (var cursor = FOGCursor.MakeSearchCursor(ExportedElement.ESRITable, null, true))
            {
                foreach (IRow row in cursor.Rows)
                {
                    TEntity entity = nativeSystem.CreateEntity<TEntity>();
                    Assign(entity, row);
                }
            }
        }

        protected abstract void Assign(TEntity entity, IRowBuffer row);
    }
}
