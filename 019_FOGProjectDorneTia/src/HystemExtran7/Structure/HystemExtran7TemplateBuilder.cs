using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Structure;
using FOG.Project.Structure.Core;

namespace FOG.Project.HystemExtran7.Structure
{
    /// <summary>
    /// Builds the installed template a new HystemExtran 7 project is copied from: the model
    /// geodatabase holding one empty dataset per element of the structure description, the map
    /// document beside it and the metadata naming the project type.
    /// Layout: templates folder / HystemExtran7 / WGS / Model / Model.gdb, HystemExtran7.mxd, metadata.xml.
    /// </summary>
    public static class HystemExtran7TemplateBuilder
    {
        /// <summary>
        /// Builds the template in the templates folder for the spatial reference; returns the
        /// model geodatabase folder.
        /// </summary>
        public static DirectoryInfo Build(string templatesFolder, IFogInvariantRepositoryDescription layout, ISpatialReference spatialReference)
        {
            string typeFolder = Path.Combine(templatesFolder, HystemExtran7ProjectFactory.PROJECT_TYPE_NAME);
            string modelFolder = Path.Combine(Path.Combine(typeFolder, layout.TemplatesWgsFolderName), layout.TemplatesModelFolderName);
            Directory.CreateDirectory(modelFolder);

            IWorkspaceName workspaceName = new FileGDBWorkspaceFactoryClass().Create(modelFolder, layout.GdbModelFolderName, null, 0);
            var workspace = (IWorkspace)((IName)workspaceName).Open();
            StructureDescription description = new HystemExtran7StructureFactory().CreateStuctureDescription();
            // Built in one edit session, whose end writes the geodatabase.
            var edit = (IWorkspaceEdit)workspace;
            edit.StartEditing(false);
            foreach (IGrouping<string, ElementDescription> dataset in description.Elements.GroupBy(element => element.DatabaseName))
            {
                CreateDataset(workspace, dataset.ToList(), spatialReference);
            }
            edit.StopEditing(true);

            // The map document lists a layer per element the map shows (points on top, then lines, then areas),
            // named as the structure names it, on its dataset in the model geodatabase beside the document.
            var layerNames = new FogDataLayerDefinitionParser();
            new XDocument(new XElement("MapDocument", description.Elements
                .Where(element => element.LayerName != null && (element.GeometryType == GeometryType.Point || element.GeometryType == GeometryType.Polyline || element.GeometryType == GeometryType.Polygon))
                .OrderBy(element => element.GeometryType)
                .Select(element => new XElement("Layer", new XAttribute("Name", layerNames.GetLayerName(element)), new XAttribute("Dataset", element.DatabaseName),
                                                new XAttribute("Workspace", layout.GdbModelFolderName)))))
                .Save(Path.Combine(modelFolder, HystemExtran7ProjectFactory.PROJECT_TYPE_NAME + ".mxd"));
            WriteMetadata(Path.Combine(modelFolder, layout.MetadataXmlFileName));
            return new DirectoryInfo(Path.Combine(modelFolder, layout.GdbModelFolderName));
        }

        /// <summary>
        /// One dataset for the elements sharing a database name, with the fields of all of them;
        /// fields sharing a database name are one column.
        /// </summary>
        private static void CreateDataset(IWorkspace workspace, IList<ElementDescription> elements, ISpatialReference spatialReference)
        {
            string name = elements[0].DatabaseName;
            var fields = new List<IField>();
            // The dataset has its own OID column (OBJECTID): an element keyed by its OID describes it, it is not added.
            var columns = new HashSet<string> { "OBJECTID" };
            foreach (FieldDescription field in elements.SelectMany(element => element.Fields.Fields))
            {
                if (columns.Add(field.DatabaseName))
                {
                    fields.Add(GdbUtils.CreateField(field.DatabaseName, field.DatabaseName, ToEsriType(field.StructureFieldType),
                                                    field.StructureFieldType == StructureFieldType.String ? 255 : 0, null, true));
                }
            }

            GeometryType geometry = elements[0].GeometryType;
            if (geometry == GeometryType.Point || geometry == GeometryType.Multipoint || geometry == GeometryType.Polyline || geometry == GeometryType.Polygon)
            {
                if (elements[0].ClassType == ObjectClassType.TabularData)
                {
                    CreateZAwareFeatureClass(workspace, name, ToEsriGeometry(geometry), spatialReference, fields);
                    return;
                }
                GdbUtils.CreateFeatureClass(workspace, name, ToEsriGeometry(geometry), spatialReference, fields);
                return;
            }
            ITable table = GdbUtils.CreateTable(workspace, name);
            foreach (IField field in fields)
            {
                GdbUtils.CreateAndAddField(table, field);
            }
        }

        /// <summary>
        /// Tabular data keep the third value of a row in the Z of its point: their class is Z-aware.
        /// </summary>
        private static void CreateZAwareFeatureClass(IWorkspace workspace, string name, esriGeometryType shapeType, ISpatialReference spatialReference, IEnumerable<IField> fields)
        {
            IFields required = new FeatureClassDescriptionClass().RequiredFields;
            var allFields = (IFieldsEdit)required;
            string shapeFieldName = null;
            for (int index = 0; index < required.FieldCount; index++)
            {
                IField field = required.get_Field(index);
                if (field.Type == esriFieldType.esriFieldTypeGeometry)
                {
                    shapeFieldName = field.Name;
                    ((IFieldEdit)field).GeometryDef_2 = new GeometryDefClass { GeometryType_2 = shapeType, SpatialReference_2 = spatialReference, HasZ_2 = true };
                }
            }
            foreach (IField field in fields)
            {
                allFields.AddField(field);
            }
            ((IFeatureWorkspace)workspace).CreateFeatureClass(name, required, new UIDClass { Value = "esriGeoDatabase.Feature" }, null,
                                                              esriFeatureType.esriFTSimple, shapeFieldName, string.Empty);
        }

        private static esriGeometryType ToEsriGeometry(GeometryType geometry)
        {
            switch (geometry)
            {
                case GeometryType.Point:
                    return esriGeometryType.esriGeometryPoint;
                case GeometryType.Multipoint:
                    return esriGeometryType.esriGeometryMultipoint;
                case GeometryType.Polyline:
                    return esriGeometryType.esriGeometryPolyline;
                default:
                    return esriGeometryType.esriGeometryPolygon;
            }
        }

        private static esriFieldType ToEsriType(StructureFieldType type)
        {
            switch (type)
            {
                case StructureFieldType.Boolean:
                case StructureFieldType.Short:
                    return esriFieldType.esriFieldTypeSmallInteger;
                case StructureFieldType.Integer:
                    return esriFieldType.esriFieldTypeInteger;
                case StructureFieldType.Double:
                    return esriFieldType.esriFieldTypeDouble;
                case StructureFieldType.Date:
                    return esriFieldType.esriFieldTypeDate;
                case StructureFieldType.Blob:
                    return esriFieldType.esriFieldTypeBlob;
                default:
                    return esriFieldType.esriFieldTypeString;
            }
        }

        private static void WriteMetadata(string path)
        {
            var fields = new FogMetadataFields();
            fields.InitializeByDefault();
            fields.SetValue(ProjectMetadataNames.ENGINE, HystemExtran7ProjectFactory.PROJECT_TYPE_NAME);
            fields.OnBeforeSerialize();
            using (var serializer = new UsualXmlSerializer(typeof(FogMetadataFields)))
            {
                serializer.Open(path, false);
                serializer.Serialize(fields);
            }
        }
    }
}
