/*
 * Bundles what is needed to import one external table into one Fog element: the element, the
 * external table, a field-name map, an optional layer name and field, and default values.
 * CreateIndicesMapping builds a simple field mapper between the two tables. It then applies each
 * map entry with a non-empty value on top through TryMap.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common.Utilities.Mapping;
using FOG.Interfaces;

namespace FOG.Project
{
    public class ImportInfo : ICalveNiaTableImportInfo
    {
        public ImportInfo(IFogElement fogElement, ITable correspondingTable, IDictionary<string, string> map)
            : this(fogElement, correspondingTable, map, null, null, null)
        {
        }

        public ImportInfo(IFogElement fogElement, ITable correspondingTable, IDictionary<string, string> map, string layerFieldName, string layerName, IDictionary<string, object> defaultValues)
        {
            FogElement = fogElement;
            CorrespondingTable = correspondingTable;
            Map = map;
            LayerFieldName = layerFieldName;
            LayerName = layerName;
            DefaultValues = defaultValues;
        }

        public IFogElement FogElement { get; set; }
        public ITable CorrespondingTable { get; set; }
        public IDictionary<string, string> Map { get; set; }
        public string LayerName { get; set; }
        public string LayerFieldName { get; set; }
        public IDictionary<string, object> DefaultValues { get; set; }

        public IFogFieldMapping CreateIndicesMapping()
        {
            // The simple mapper's own matches come first. The map entries then refine them, and
            // entries whose value is null or empty (such as fields with no chosen source) are
            // skipped.
            IFogFieldMapping fMap = new FogFieldMappingFactory().CreateSimpleMapper(CorrespondingTable, FogElement.ESRITable).Value;

            foreach (var item in Map)
            {
                if (!string.IsNullOrEmpty(item.Value))
                {
                    fMap.TryMap(item.Key, item.Value);
                }
            }

            return fMap;
            
        }
    }
}
