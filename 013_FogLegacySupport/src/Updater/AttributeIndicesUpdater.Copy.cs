using System.Collections.Generic;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;

namespace Fog.LegacySupport.Updater
{
    partial class AttributeIndicesUpdater
    {
        /// <summary>
        /// Builds detached definitions (with cloned field sets) of the handlable indices, taken
        /// before the originals are deleted.
        /// </summary>
        private IEnumerable<IIndex> CopyHandlableIndices(ITable table)
        {
            var indices = table.Indexes;
            var indexCopies = new List<IIndex>();

            for (int i = 0; i < indices.IndexCount; i++)
            {
                var index = indices.get_Index(i);
                if (CanHandleIndex(index, table))
                {
                    indexCopies.Add(new IndexClass
                    {
                        Name = index.Name,
                        IsAscending = index.IsAscending,
                        IsUnique = index.IsUnique,
                        Fields = (IFields)((IClone)index.Fields).Clone()
                    });
                }
            }

            return indexCopies;
        }
    }
}
