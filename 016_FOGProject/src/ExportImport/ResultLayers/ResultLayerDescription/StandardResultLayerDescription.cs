/*
 * Layer description for standard result layers, adding the name of an optional result table and
 * the name of the field used to symbolize the layer.
 */
using System;
using System.Xml.Serialization;

namespace FOG.Project.ExportImport.ResultLayers.ResultLayerDescription
{
    [Serializable]
    [XmlRoot(ElementName = "StandardResultLayer", IsNullable = false, Namespace = "http://www.layerschema.example")]
    public class StandardResultLayerDescription : ResultLayerDescription
    {
        [XmlAttribute("TableName")]
        public string TableName { set; get; }

        [XmlAttribute("DisplayFieldName")]
        public string DisplayFieldName { set; get; }
    }
}
