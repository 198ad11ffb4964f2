/*
 * Names a table element and one of its fields as a column lookup target. Both properties stay null
 * after the parameterless constructor until they are set.
 */
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessor;
using FOG.Project.SpecificObjects.TabularData;
using ESRI.ArcGIS.Geometry;

namespace FOG.Project.SpecificObjects
{
    public sealed class FogCustomTableColumnLookup : IFogSpecialObjectTableColumnLookup
    {
        public FogCustomTableColumnLookup()
        { }

        public FogCustomTableColumnLookup(string elementName, string fieldName)
        {
            ElementName = elementName;
            FieldName = fieldName;
        }

        public string ElementName { get; set; }
        public string FieldName { get; set; }
    }
}
