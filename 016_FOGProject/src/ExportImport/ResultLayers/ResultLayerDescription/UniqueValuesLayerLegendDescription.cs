/*
 * Unique-values legend description with no members of its own; its type alone, written as
 * xsi:type, marks a legend as unique values.
 */
using System;
using System.Xml.Serialization;

namespace FOG.Project.ExportImport.ResultLayers.ResultLayerDescription
{
    [Serializable]
    [XmlRoot(ElementName = "UniqueValuesLayerLegend", IsNullable = false, Namespace = "http://www.layerschema.example")]
    public class UniqueValuesLayerLegendDescription : LayerLegendDescription
    {
    }
}
