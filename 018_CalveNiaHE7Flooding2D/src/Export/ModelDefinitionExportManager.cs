/*
 * Writes a 2D flooding model definition as a folder of four XML files built from the project's GIS
 * layers. Export shows a dialog in a loop until the user cancels, or enters a name with only
 * allowed characters that is either new or confirmed for overwrite. It then writes the polygon
 * geometry file, a small file that points at it, the ground and segment class table, and the
 * manhole and inlet coupling file, and deletes the folder again if any step throws. The public
 * Use* flags decide which layer groups and whether inlets are written. Every coordinate is
 * projected to the calculation spatial reference captured at construction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.Controls;
using FOG.Common.ProgressBars;
using FOG.Interfaces;
using FOG.Project.DorneTia;
using FOG.Project.HystemExtran7;
using CalveNia.HE7Flooding2D.Properties;
using CalveNia.HE7Flooding2D.Structure;
using CalveNia.HE7Flooding2D.Utilities;
using CalveNia.HE7Flooding2D.Validation.Manhole;

namespace CalveNia.HE7Flooding2D.Export
{
    public  class ModelDefinitionExportManager
    {
        #region fields

        /// <summary>
        /// Below this magnitude a Manning-Strickler coefficient counts as zero, so
        /// AddGroundtypeText writes a fixed large value instead of dividing by it.
        /// </summary>
        private const double ABS_ZERO = 1e-12;
        private const string PolygonsFilename = "polygons.xml";
        private const string PolygFilename = "polyg.xml";
        private const string CityFilename = "city.xml";
        private const string TableFilename = "table.xml";

        private const string HystemAreaRisoSimName = "hystem_areas";

        /// <summary>
        /// Selects which layer, group type and attribute handling AddPolygonGroupText uses; the
        /// numeric values only pick switch cases and are not written to any file.
        /// </summary>
        private enum PolyType
        {
            Boundaries = 1,
            Buildings = 2,
            Breaklines = 3,
            Measures = 4,
            Groundtypes = 5,
            HystemRoadAreas = 6,
            HystemGreenAreas = 7,
            HystemWaterAreas = 8,
            HystemBuildingAreas = 9,
            SpecialResolutionZones = 10,
            ControlSections = 11
        }

        /// <summary>
        /// Define whether the user wants to use special resolution zones in the export.
        /// </summary>
        public bool UseSpecialResolutionZones;

        /// <summary>
        /// When set, ExportPolygons adds four groups (road, green, water and building areas), each
        /// limited to rows whose 2D runoff generation field is not 0.
        /// </summary>
        public bool Use2DHystemAreas;

        /// <summary>
        /// Define whether the user wants to use buildings in the export.
        /// </summary>
        public bool UseBuildings;

        /// <summary>
        /// Define whether the user wants to use breaklines that are defined.
        /// </summary>
        public bool UseBreaklines;

        /// <summary>
        /// Define whether the user wants to use ground type areas in the export.
        /// </summary>
        public bool Use2DGroundtypeAreas;


        /// <summary>
        /// Define whether street inlets are exported.
        /// </summary>
        public bool UseStreetInlets;

        /// <summary>
        /// When set, a measures group is written in which each polygon carries z_pert and
        /// z_pert_is_absolute attributes instead of a per-row segment class.
        /// </summary>
        public bool UseMeasures;

        /// <summary>
        /// When set, ExportPolygons requests a group for PolyType.ControlSections.
        /// </summary>
        public bool UseControlSections;

        /// <summary>
        /// Used both as the folder name (with the model definition extension appended) under the 2D
        /// workspace and as the value validated for forbidden characters after each dialog OK.
        /// </summary>
        public string ModelDefinitionName;

        /// <summary>
        /// Read once in the constructor from the shared 2D structure context, so a workspace change
        /// after construction does not affect where this instance writes.
        /// </summary>
        private readonly string m_workDir;
        private readonly System.Text.Encoding m_encodingToBeUsed;
        /// <summary>
        /// Every exported geometry is projected into this reference, and its name and factory code
        /// are written at the top of the polygon, polyg and city files.
        /// </summary>
        private readonly ISpatialReference m_spatialReference;
        private readonly ApplicationContext m_appContext;
        private readonly IFogStructure m_structure;

        #endregion

        #region constructors

        /// <summary>
        /// All export options start off and the name starts at the resource default, so a caller
        /// that skips the dialog and calls ExportPolygons directly writes only the boundary groups.
        /// </summary>
        public ModelDefinitionExportManager(IFogStructure structure)
        {
            m_structure = structure;
            UseBuildings = false;
            UseBreaklines = false;
            Use2DGroundtypeAreas = false;
            UseStreetInlets = false;
            UseMeasures = false;
            Use2DHystemAreas = false;
            UseSpecialResolutionZones = false;
            UseControlSections = false;
            //default model definition name should be latin1 compatible
            ModelDefinitionName = Resources.DEFAULT_MODEL_DEFINITION_NAME;
            m_workDir = Fog2DStructureContext.Instance.Workspace2D;
            m_appContext = new ApplicationContext(m_structure.Application);
            m_encodingToBeUsed = System.Text.Encoding.ASCII;
            m_spatialReference = m_structure.CalculationSpatialReference;
        }

        #endregion

        #region private functions

        public void Export()
        {
            // The dialog is given this manager, and the flags and name are read from this instance
            // after it closes, so the dialog must be disposed before any file is written.
            using (var exportModelDefinitionForm = new ExportModelDefinitionDialog(this))
            {
                var exportResult = false;
                // Each pass shows the dialog again, so an invalid name or a refused overwrite
                // sends the user back to edit instead of ending the export.
                do
                {
                    // Any result other than OK ends the export before a folder is created or any
                    // file is touched.
                    if (exportModelDefinitionForm.ShowDialog(m_appContext.ApplicationWnd) != DialogResult.OK)
                    {
                        exportModelDefinitionForm.Close();
                        return;
                    }
                    var notAllowedCharacters = FileNameChecker.NotAllowed2dNameCharacters(ModelDefinitionName);
                    if (notAllowedCharacters.Count > 0)
                    {
                        m_appContext.ShowErrorMessage(Resources.NAME_CONTAINS_INVALID_CHARACTERS + " " + string.Join(", ", notAllowedCharacters.ToArray()));
                        // Skips the existence check and loops straight back to the dialog with
                        // exportResult still false.
                        continue;
                    }
                    // An existing folder needs explicit confirmation; answering No leaves
                    // exportResult false, so the dialog reappears.
                    if (modelDefinitionExists())
                    {
                        var exportResp = m_appContext.ShowMessage(Resources.MODEL_DEFINITION_EXISTS_VALIDATION,
                            FOG.Common.Properties.Resources.WARNING_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

                        if (exportResp == DialogResult.Yes)
                        {
                            exportResult = true;
                        }
                    }
                    else
                    {
                        exportResult = true;
                    }
                }
                while (exportResult == false);
                exportModelDefinitionForm.Close();
            }

            var directoryPath = Path.Combine(m_workDir, ModelDefinitionName + Resources.MODEL_DEFINITION_EXTENSION);
            if (!Directory.Exists(directoryPath))
            {
                // The folder may already exist when the user confirmed an overwrite; the
                // individual exporters then delete each old file before writing its replacement.
                FileSystemContext.Default.CreateDirectoryIfNecessary(directoryPath);
            }

            // Order matters only for consistency of the folder: the polyg file names polygons.xml
            // by relative path and the table file holds the classes the polygon and city data
            // refer to.
            try
            {
                ExportPolygons(directoryPath);
                ExportPolygFile(directoryPath);
                ExportTableFile(directoryPath);
                ExportCityFile(directoryPath);
            }
            catch (Exception)
            {
                // Removes the whole folder recursively so that no half-written model definition
                // remains, then rethrows so the caller still sees the original exception,
                // including FogValidationException from geometry or name checks.
                FileSystemContext.Default.DeleteDirectory(directoryPath, true);
                throw;
            }
        }

        /// <summary>
        /// Builds the path in the same way as Export, so both agree on which folder the name maps
        /// to.
        /// </summary>
        private bool modelDefinitionExists()
        {
            var directoryPath = Path.Combine(m_workDir, ModelDefinitionName + Resources.MODEL_DEFINITION_EXTENSION);
            return Directory.Exists(directoryPath);
        }

        private void ExportPolygons(string directoryPath)
        {
            ExportPolygons(directoryPath, PolygonsFilename);
        }

        /// <summary>
        /// Builds a RISURSIM root with the spatial reference name and code, then a RisoDGM element
        /// that receives one group element per requested layer pass. Any existing file at the path
        /// is deleted first. A layer that fails polygon validation makes this throw before Save, so
        /// no file is written for that call.
        /// </summary>
        public void ExportPolygons(string directoryPath, string filename)
        {
            var filePath = Path.Combine(directoryPath, filename);
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            //write file
            var doc = new XmlDocument();
            var riso = doc.CreateElement("RISURSIM");
            doc.AppendChild(riso);
            XmlTools.CreateChildNodeWithValue(doc, riso, "spatial_reference_name", m_spatialReference.Name);
            XmlTools.CreateChildNodeWithValue(doc, riso, "spatial_reference_code", m_spatialReference.FactoryCode);
            var risoDgm = doc.CreateElement("RisoDGM");
            riso.AppendChild(risoDgm);
            //boundaries
            AddPolygonGroupText(risoDgm, PolyType.Boundaries);
            // Boundaries are written in two passes: outer rings in the first, and inner rings,
            // labelled with the buildings group type, in the second.
            AddPolygonGroupText(risoDgm, PolyType.Boundaries, true);
            if (UseBuildings)
            {
                AddPolygonGroupText(risoDgm, PolyType.Buildings);
                // The inner-ring pass for buildings is written under the group type courtyards.
                AddPolygonGroupText(risoDgm, PolyType.Buildings, true);
            }

            if (UseBreaklines)
            {
                AddPolygonGroupText(risoDgm, PolyType.Breaklines);
            }

            if (UseMeasures)
            {
                AddPolygonGroupText(risoDgm, PolyType.Measures);
            }

            if (Use2DGroundtypeAreas)
            {
                AddPolygonGroupText(risoDgm, PolyType.Groundtypes);
            }

            if (Use2DHystemAreas)
            {
                AddPolygonGroupText(risoDgm, PolyType.HystemRoadAreas);
                AddPolygonGroupText(risoDgm, PolyType.HystemGreenAreas);
                AddPolygonGroupText(risoDgm, PolyType.HystemWaterAreas);
                AddPolygonGroupText(risoDgm, PolyType.HystemBuildingAreas);
            }

            if (UseSpecialResolutionZones)
            {
                AddPolygonGroupText(risoDgm, PolyType.SpecialResolutionZones);
            }

            if (UseControlSections)
            {
                AddPolygonGroupText(risoDgm, PolyType.ControlSections);
            }

            // The declaration is created last but inserted before the root so it becomes the first
            // node, and XmlDocument.Save then writes the file in the UTF-8 encoding it names.
            var xmldecl = doc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
            doc.InsertBefore(xmldecl, riso);

            doc.Save(filePath);
        }


        /// <summary>
        /// Resolves the layer, group type name and attribute mode for the given PolyType, appends
        /// one group element, then walks the layer's features. Each feature is turned into one or
        /// more polygon elements with running ids starting at 1 for this group. When
        /// interiorRingMode is true, only holes of polygon features are written; otherwise only
        /// outer rings. Invalid polygons are skipped but make the method throw once the whole layer
        /// has been read, so every feature is still visited and counted in the progress bar first.
        /// </summary>
        private void AddPolygonGroupText(XmlNode parent, PolyType type, bool interiorRingMode = false)
        {
            // Every row in ground mode gets this open default class; other modes replace it with
            // the value from the layer's segment class column.
            int segmentClass = Flooding2DStructureConstants.SegmentClass.DEFAULT_CLASS_OPEN;

            string elementName, segmentClassColumn, risosimName;

            // groundMode means the segment class is not read from the row, and only the extra
            // attributes set below distinguish these polygons.
            var groundMode = false;
            // Collected across the whole layer so a single exception names the layer after all
            // features have been visited.
            var geometryWarning = false;
            switch (type)
            {
                case PolyType.Boundaries:
                    elementName = Flooding2DStructureConstants.Boundaries.ELEMENT_NAME;
                    segmentClassColumn = Flooding2DStructureConstants.Boundaries.SEGMENT_CLASS;
                    // Inner rings of the boundary polygon are typed like buildings, so holes cut
                    // into the calculation boundary enter the file as building outlines.
                    risosimName = interiorRingMode ? Flooding2DStructureConstants.Buildings.RISOSIM_NAME : Flooding2DStructureConstants.Boundaries.RISOSIM_NAME;
                    break;
                case PolyType.Buildings:
                    elementName = Flooding2DStructureConstants.Buildings.ELEMENT_NAME;
                    segmentClassColumn = Flooding2DStructureConstants.Buildings.SEGMENT_CLASS;
                    risosimName = interiorRingMode ? "courtyards" : Flooding2DStructureConstants.Buildings.RISOSIM_NAME;
                    break;
                case PolyType.Breaklines:
                    elementName = Flooding2DStructureConstants.Breaklines.ELEMENT_NAME;
                    segmentClassColumn = Flooding2DStructureConstants.Breaklines.SEGMENT_CLASS;
                    risosimName = Flooding2DStructureConstants.Breaklines.RISOSIM_NAME;
                    break;
                case PolyType.Measures:
                    elementName = Flooding2DStructureConstants.Measures.ELEMENT_NAME;
                    segmentClassColumn = ""; // unused in measures case
                    groundMode = true;
                    risosimName = Flooding2DStructureConstants.Measures.RISOSIM_NAME;
                    break;
                case PolyType.Groundtypes:
                    elementName = Flooding2DStructureConstants.GroundclassAreas.ELEMENT_NAME;
                    segmentClassColumn = ""; // unused in groundclass case
                    groundMode = true;
                    risosimName = Flooding2DStructureConstants.GroundclassAreas.RISOSIM_NAME;
                    break;
                case PolyType.HystemRoadAreas:
                    elementName = He7StructureConstants.Roads.ELEMENT_NAME;
                    segmentClassColumn = ""; // unused in groundclass case
                    groundMode = true;
                    // All four Hystem area kinds share one group type name; the hystem-id
                    // attribute added per polygon is what links a polygon back to its source row.
                    risosimName = HystemAreaRisoSimName;
                    break;
                case PolyType.HystemGreenAreas:
                    elementName = He7StructureConstants.Greens.ELEMENT_NAME;
                    segmentClassColumn = ""; // unused in groundclass case
                    groundMode = true;
                    risosimName = HystemAreaRisoSimName;
                    break;
                case PolyType.HystemWaterAreas:
                    elementName = He7StructureConstants.Waters.ELEMENT_NAME;
                    segmentClassColumn = ""; // unused in groundclass case
                    groundMode = true;
                    risosimName = HystemAreaRisoSimName;
                    break;
                case PolyType.HystemBuildingAreas:
                    elementName = He7StructureConstants.Buildings.ELEMENT_NAME;
                    segmentClassColumn = ""; // unused in groundclass case
                    groundMode = true;
                    risosimName = HystemAreaRisoSimName;
                    break;        
                default:
                    elementName = "";
                    segmentClassColumn = "";
                    risosimName = "";
                    break;
            }

            // The layer is looked up by element name, and its layer name becomes the
            // themelayername attribute of each polygon and appears in the geometry error message.
            var layer = m_structure[elementName];

            var themeLayerName = layer.LayerName;

            //group node
            var group = parent.OwnerDocument.CreateElement("group");
            XmlTools.AddAttributeToNode(group, "type", risosimName);
            parent.AppendChild(group);

            // A null filter means every row of the layer is read, and FeatureCount with null
            // counts all of them for the progress bar.
            IQueryFilter queryFilter = null;

            switch (type)
            {
                // extracts only polygons with effective runoff areas
                case PolyType.HystemRoadAreas:
                case PolyType.HystemBuildingAreas:
                case PolyType.HystemGreenAreas:
                case PolyType.HystemWaterAreas:
                {
                    // Rows whose 2D runoff generation field equals 0 are excluded both from the
                    // cursor and from the progress bar count.
                    var query = FogQueryConstructor.FieldIsNotEqual(layer, He7StructureConstants.SiteAreas.RUNOFF_GENERATION_2D, 0);
                    queryFilter = GdbUtils.CreateQueryFilter(null, query);
                    break;
                }
            }

            using (var cursor = FOGCursor.MakeSearchCursor(layer, queryFilter))
            {

                using (var progressBar = new ArcMapProgressDialogProgressBar(m_structure.Application.hWnd))
                {
                    progressBar.Initialize(string.Format(Resources.PROGRESS_TITLE_EXPORT,
                            GdbUtils.GetFeatureClassName(layer.ESRIFeatureClass)), layer.ESRIFeatureClass.FeatureCount(queryFilter));

                    //requires an iterator on featureCount not on row count
                    int index = 0;

                    while (cursor.GetNext())
                    {
                        var feature = cursor.CurrentFeature;

                        var geometry = feature.Shape;

                        // Reset per feature to the default so a value read for the previous row
                        // cannot leak into this one.
                        var sc = segmentClass;
                        // Created fresh for each feature because it is passed by reference to
                        // every AddPolygonText call for that feature's parts; all parts of one
                        // feature share the same extra attributes.
                        var additionalAttributes = new Dictionary<string, string>();

                        if (type == PolyType.Measures)
                        {
                            // Elevation change is written with three decimals, and the boolean is
                            // written as 1 for an absolute level or 0 for a relative change, for
                            // example true with 0.5 gives z_pert 0.500 and z_pert_is_absolute 1.
                            var elevationChange = System.Convert.ToDouble(layer.GetRowValue(cursor.CurrentRow, Flooding2DStructureConstants.Measures.ELEVATION_CHANGE));
                            var isAbsolute = System.Convert.ToBoolean(layer.GetRowValue(cursor.CurrentRow, Flooding2DStructureConstants.Measures.IS_ABSOLUTE));
                            int zPertType = isAbsolute ? 1 : 0;
                            additionalAttributes.Add("z_pert", ConversionTools.FormatDouble(elevationChange, 3));
                            additionalAttributes.Add("z_pert_is_absolute", Convert.ToString(zPertType));
                        }

                        if (type == PolyType.Groundtypes)
                        {
                            // The ground class is converted through an int so a stored value such
                            // as 3.0 is written as groundtype 3, matching the num attribute
                            // written to the table file.
                            var groundClassId = System.Convert.ToInt32(layer.GetRowValue(cursor.CurrentRow, Flooding2DStructureConstants.GroundclassAreas.GROUND_CLASS));
                            additionalAttributes.Add("groundtype", System.Convert.ToString(groundClassId));
                        }

                        // add hystem Id if present
                        if (type == PolyType.HystemBuildingAreas ||
                            type == PolyType.HystemGreenAreas ||
                            type == PolyType.HystemRoadAreas ||
                            type == PolyType.HystemWaterAreas)
                        {
                            string idField = null;
                            switch (type)
                            {
                                case PolyType.HystemBuildingAreas:
                                    idField = He7StructureConstants.Buildings.ID;
                                    break;
                                case PolyType.HystemGreenAreas:
                                    idField = He7StructureConstants.Greens.ID;
                                    break;
                                case PolyType.HystemRoadAreas:
                                    idField = He7StructureConstants.Roads.ID;
                                    break;
                                case PolyType.HystemWaterAreas:
                                    idField = He7StructureConstants.Waters.ID;
                                    break;
                            }
                            // Each Hystem area kind keeps its identifier in a different column,
                            // chosen by the switch above.
                            var hystemId = layer.GetRowValue<string>(cursor.CurrentRow, idField);
                            additionalAttributes.Add("hystem-id", hystemId);
                        }

                        if (groundMode)
                        {
                            // only the addtional attributes Property will cause differences between ground and default
                            sc = segmentClass;
                        }
                        else
                        {
                            // Outside ground mode each row carries its own segment class, which is
                            // copied to the segmenttype of every point of that feature.
                            sc = System.Convert.ToInt32(layer.GetRowValue(cursor.CurrentRow, segmentClassColumn));
                        }

                        // Projection happens before the geometry check and ring split, so validity
                        // is judged and coordinates are written in the calculation reference.
                        geometry = GeometryUtils.Project(geometry, m_spatialReference);

                        switch (geometry.GeometryType)
                        {
                            case esriGeometryType.esriGeometryPolygon:
                                string validationGeometryErrorMessage;
                                // A polygon failing the check is skipped entirely, its parts are
                                // not written, and its index numbers are not used.
                                if (!GeometryTools.CheckPolygonGeometry(geometry as IPolygon4, out validationGeometryErrorMessage))
                                {
                                    geometryWarning = true;
                                    continue;
                                }
                                IGeometryCollection exteriorGeometryCollection, interiorGeometryCollection;
                                // Outer and inner rings are separated so the two passes for
                                // boundaries and buildings can each pick only one kind from the
                                // same feature.
                                GeometryUtils.GetExteriorAndInteriorGeometryCollections(geometry as IPolygon4, out exteriorGeometryCollection, out interiorGeometryCollection);
                                if (interiorRingMode)
                                {
                                    for (var i = 0; i < interiorGeometryCollection.GeometryCount; i++)
                                    {
                                        // index is pre-incremented, so ids run 1, 2, 3 across all
                                        // rings of all features in this group rather than
                                        // restarting per feature.
                                        AddPolygonText(group, interiorGeometryCollection.Geometry[i], themeLayerName, feature.OID, ++index, sc, additionalAttributes);
                                    }
                                }
                                else
                                {
                                    for (var i = 0; i < exteriorGeometryCollection.GeometryCount; i++)
                                    {
                                        AddPolygonText(group, exteriorGeometryCollection.Geometry[i], themeLayerName, feature.OID, ++index, sc, additionalAttributes);
                                    }
                                }
                                break;
                            case esriGeometryType.esriGeometryPolyline:
                                // Each part of a multi-part polyline becomes a separate polygon
                                // element carrying the same gis-oid.
                                var polyline = geometry as IGeometryCollection;
                                if (polyline != null)
                                {
                                    for (int i = 0; i < polyline.GeometryCount; i++)
                                    {
                                        AddPolygonText(group, polyline.Geometry[i], themeLayerName, feature.OID, ++index, sc, additionalAttributes);
                                    }
                                }
                                break;
                            default:
                                // Any other geometry type is passed whole; AddPolygonText then
                                // throws if it cannot be treated as a segment collection.
                                AddPolygonText(group, geometry, themeLayerName, feature.OID, ++index, sc, additionalAttributes);
                                break;
                        }
                        // Stepped once per feature, not per written ring, to match the feature
                        // count passed to Initialize.
                        progressBar.Step();
                    }
                }
            }

            // Thrown after the cursor and progress dialog are disposed; in Export this removes the
            // folder being written.
            if (geometryWarning)
            {
                throw new FogValidationException(string.Format(Resources.GEOMETRY_ERROR_DURING_EXPORT, themeLayerName));
            }
        }

        /// <summary>
        /// Appends one polygon element with its running id, layer name, source object id and any
        /// extra attributes, then lists its vertices as point elements. Each segment contributes
        /// its start point; curved segments add interior points about one unit apart along the
        /// curve; and only the last segment adds its end point. For a closed ring that end point
        /// equals the first start point, so the ring is written closed.
        /// </summary>
        private void AddPolygonText(XmlNode parent, IGeometry geometry, string themelayername, int featureId, int index, int segmentClass, 
            IDictionary<string, string> additionalAttributes)
        {
            var polygon = parent.OwnerDocument.CreateElement("polygon");
            parent.AppendChild(polygon);
            XmlTools.AddAttributeToNode(polygon, "id", index);
            XmlTools.AddAttributeToNode(polygon, "themelayername", themelayername);
            XmlTools.AddAttributeToNode(polygon, "gis-oid", featureId);

            foreach (var kvp in additionalAttributes)
                XmlTools.AddAttributeToNode(polygon, kvp.Key, kvp.Value);

            ISegmentCollection polygonPath;
            // Any failure of the cast, such as a point geometry, is turned into a validation error
            // that names the feature and layer.
            try
            {
                polygonPath = (ISegmentCollection)geometry;
            }
            catch
            {
                throw new FogValidationException(string.Concat("Feature ", featureId, " of layer ", themelayername, " cannot be exported"));
            }

            for (int i = 0; i < polygonPath.SegmentCount; i++)
            {
                var segment = polygonPath.Segment[i];

                AddPointText(polygon, segment.FromPoint, segmentClass);
                // Straight segments need only their endpoints, so densification applies only to
                // curved segment types.
                if (!(segment is Line))
                {
                    double interval = 1;
                    // The segment is split into round(length) pieces; for example a 4.6 long arc
                    // gives round(4.6) = 5 pieces, so 4 inner points, spaced 4.6 / 5 = 0.92 apart.
                    var numberOfPoints = Convert.ToInt32(Math.Round(segment.Length / interval)) - 1;
                    var intervalLength = segment.Length / (numberOfPoints + 1);
                    // For a segment shorter than 0.5, numberOfPoints is -1 and for lengths up to
                    // 1.5 it is 0, so the loop writes no inner points and only the endpoints
                    // remain.
                    for (int exportPoint = 0; exportPoint < numberOfPoints; exportPoint++)
                    {
                        var point = new PointClass();
                        // Points are placed by absolute distance along the segment without
                        // extension, so they stay strictly between its start and end.
                        point.ConstructAlong(segment, esriSegmentExtension.esriNoExtension, (exportPoint + 1) * intervalLength, false);
                        AddPointText(polygon, point, segmentClass);
                    }
                }
                //do not export the last segment point as it would appear twice.
                if (i == polygonPath.SegmentCount - 1)
                {
                    AddPointText(polygon, segment.ToPoint, segmentClass);
                }
            }
        }

        /// <summary>
        /// Coordinates are written with three decimals, and every point repeats the segment class
        /// of its polygon as segmenttype.
        /// </summary>
        private void AddPointText(XmlNode parent, IPoint shapePoint, int segmentClass)
        {
            var point = parent.OwnerDocument.CreateElement("point");

            parent.AppendChild(point);

            XmlTools.AddAttributeToNode(point, "x", ConversionTools.FormatDouble(shapePoint.X, 3));

            XmlTools.AddAttributeToNode(point, "y", ConversionTools.FormatDouble(shapePoint.Y, 3));

            XmlTools.AddAttributeToNode(point, "segmenttype", segmentClass);
        }

        /// <summary>
        /// Writes the input-combination file whose single file entry names polygons.xml, so the two
        /// files must stay in the same folder.
        /// </summary>
        private void ExportPolygFile(string directoryPath)
        {
            var filePath = Path.Combine(directoryPath, PolygFilename);
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            //write file
            var doc = new XmlDocument();
            var riso = doc.CreateElement("RISURSIM");
            doc.AppendChild(riso);
            XmlTools.CreateChildNodeWithValue(doc, riso, "spatial_reference_name", m_spatialReference.Name);
            XmlTools.CreateChildNodeWithValue(doc, riso, "spatial_reference_code", m_spatialReference.FactoryCode);
            var risoDgm = doc.CreateElement("RisoDGMInputCombination");
            riso.AppendChild(risoDgm);
            var xmlElement = doc.CreateElement("file");
            risoDgm.AppendChild(xmlElement);
            xmlElement.InnerText = PolygonsFilename; // in this case the file needs to be relative, and it should not contain any directory information!

            var xmldecl = doc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
            doc.InsertBefore(xmldecl, riso);

            doc.Save(filePath);
        }

        /// <summary>
        /// Writes the table file with a RisoSim_table root, holding first all ground classes and
        /// then all segment classes; neither part is filtered by the export options.
        /// </summary>
        private void ExportTableFile(string directoryPath)
        {
            var filePath = Path.Combine(directoryPath, TableFilename);
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            var doc = new XmlDocument();
            var riso = doc.CreateElement("RisoSim_table");
            doc.AppendChild(riso);

            AddGroundtypeText(riso);
            AddSegmentclassText(riso);

            var xmldecl = doc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
            doc.InsertBefore(xmldecl, riso);

            doc.Save(filePath);
        }

        /// <summary>
        /// Writes one class element per row of the ground class table. The stored Manning-Strickler
        /// coefficient is inverted into a Manning value, for example 40 becomes 1 / 40 = 0.02500
        /// with five decimals. A coefficient within ABS_ZERO of zero is written as 999999.99
        /// instead of dividing by zero. All other attributes are fixed, with method f, factor 1 and
        /// the Horton, depression loss and water values set to 0.0.
        /// </summary>
        public void AddGroundtypeText(XmlNode parent)
        {
            var layer = m_structure[Flooding2DStructureConstants.Groundclasses.ELEMENT_NAME];

            XmlNode groundclasses = parent.OwnerDocument.CreateElement("groundclasses");

            parent.AppendChild(groundclasses);

            using (var cursor = FOGCursor.MakeSearchCursor(layer))
            {
                while (cursor.GetNext())
                {
                    var classId = Convert.ToInt32(layer.GetRowValue(cursor.CurrentRow, Flooding2DStructureConstants.Groundclasses.ID));
                    var manning = Convert.ToDouble(layer.GetRowValue(cursor.CurrentRow, Flooding2DStructureConstants.Groundclasses.MANNING_STRICKLER_COEFFICIENT));
                    if (Math.Abs(manning) > ABS_ZERO)
                    {
                        manning = 1 / manning;
                    }
                    else
                    {
                        manning = 999999.99;
                    }

                    XmlNode groundclass = parent.OwnerDocument.CreateElement("class");

                    groundclasses.AppendChild(groundclass);

                    XmlTools.AddAttributeToNode(groundclass, "num", classId);
                    XmlTools.AddAttributeToNode(groundclass, "manning", ConversionTools.FormatDouble(manning, 5));
                    XmlTools.AddAttributeToNode(groundclass, "method", "f");
                    XmlTools.AddAttributeToNode(groundclass, "factor", "1");
                    XmlTools.AddAttributeToNode(groundclass, "horton_v0", ConversionTools.FormatDouble(0, 1));
                    XmlTools.AddAttributeToNode(groundclass, "horton_ve", ConversionTools.FormatDouble(0, 1));
                    XmlTools.AddAttributeToNode(groundclass, "horton_k", ConversionTools.FormatDouble(0, 1));
                    XmlTools.AddAttributeToNode(groundclass, "deprloss", ConversionTools.FormatDouble(0, 1));
                    XmlTools.AddAttributeToNode(groundclass, "water_h", ConversionTools.FormatDouble(0, 1));
                    XmlTools.AddAttributeToNode(groundclass, "water_z", ConversionTools.FormatDouble(0, 1));
                }
            }
        }

        /// <summary>
        /// Writes one class element per row of the segment class table, carrying its id, the
        /// overflow height with three decimals, and a boundarytype that is always 0.
        /// </summary>
        public void AddSegmentclassText(XmlNode parent)
        {
            var layer = m_structure[Flooding2DStructureConstants.SegmentClass.ELEMENT_NAME];

            XmlNode segmentclasses = parent.OwnerDocument.CreateElement("segmentclasses");

            parent.AppendChild(segmentclasses);

            using (var cursor = FOGCursor.MakeSearchCursor(layer))
            {
                while (cursor.GetNext())
                {
                    var classId = Convert.ToInt32(layer.GetRowValue(cursor.CurrentRow, Flooding2DStructureConstants.SegmentClass.ID));
                    double overflowHeight = Convert.ToDouble(layer.GetRowValue(cursor.CurrentRow, Flooding2DStructureConstants.SegmentClass.OVERFLOW_HEIGHT));

                    XmlNode segmentclass = parent.OwnerDocument.CreateElement("class");

                    segmentclasses.AppendChild(segmentclass);

                    XmlTools.AddAttributeToNode(segmentclass, "num", classId);
                    XmlTools.AddAttributeToNode(segmentclass, "overflowh", ConversionTools.FormatDouble(overflowHeight, 3));
                    XmlTools.AddAttributeToNode(segmentclass, "boundarytype", 0);
                }
            }
        }

        /// <summary>
        /// Writes the coupling file: manholes always, inlets only when UseStreetInlets is set. The
        /// file is saved before the final check, so the warning about inlets without coupling
        /// manholes does not stop the export.
        /// </summary>
        private void ExportCityFile(string directoryPath)
        {
            var filePath = Path.Combine(directoryPath, CityFilename);
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            //write file
            var doc = new XmlDocument();
            var riso = doc.CreateElement("RISURSIM");
            doc.AppendChild(riso);
            XmlTools.CreateChildNodeWithValue(doc, riso, "spatial_reference_name", m_spatialReference.Name);
            XmlTools.CreateChildNodeWithValue(doc, riso, "spatial_reference_code", m_spatialReference.FactoryCode);
            int countNetworkElements = AddManholes(riso);
            int countInlets = 0;
            if (UseStreetInlets)
            {
                countInlets = AddInlets(riso);
            }

            var xmldecl = doc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
            doc.InsertBefore(xmldecl, riso);

            doc.Save(filePath);

            // Inlets are only reported as a problem when at least one was written and not a single
            // manhole passed the filters and outlet check.
            if (countInlets > 0 && countNetworkElements < 1)
            {
                m_appContext.ShowWarningMessage(Resources.COUPLING_MANHOLES_REQUIRED);
            }
        }

        /// <summary>
        /// Writes one Manhole element for each manhole that is coupling-enabled, not pressure
        /// tight, and whose planning state is none of 3, 4 or 5. A name with a space, or an empty
        /// name, aborts the whole export with a validation error. Manholes recognised as outlets
        /// are skipped with one warning each and are not counted. The return value is the number of
        /// elements written.
        /// </summary>
        private int AddManholes(XmlNode parent)
        {
            var layer = m_structure[FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME];

            var connectedCondition = FogQueryConstructor.FieldIsNotEqual(layer, He7StructureConstants.Manholes.COUPLING_ENABLED, 0);
            var pressureTightCondition = FogQueryConstructor.FieldEquals(layer, HeStructureConstants.Manholes.PRESSURE_TIGHT, 0);
            var existingQuery = FogQueryConstructor.FieldIsNotEqual(layer, He7StructureConstants.Manholes.PLANNING_STATE, 3);
            var plannedQuery = FogQueryConstructor.FieldIsNotEqual(layer, He7StructureConstants.Manholes.PLANNING_STATE, 4);
            var removedQuery = FogQueryConstructor.FieldIsNotEqual(layer, He7StructureConstants.Manholes.PLANNING_STATE, 5);
            // The five conditions are joined with AND, so a manhole must meet every one of them to
            // be read.
            var combinedQuery = string.Concat(connectedCondition, " AND ", pressureTightCondition, " AND ", existingQuery, " AND ", plannedQuery, " AND ", removedQuery);
            // Limits the cursor to the listed columns, and every column read later in the loop
            // must be in this list.
            string fields = FOGCursor.MakeFieldsList(layer, false, true, FOG.Interfaces.StructureConstants.Manholes.MANHOLE_ID,
                FOG.Interfaces.StructureConstants.Manholes.X_COORD, FOG.Interfaces.StructureConstants.Manholes.Y_COORD,
                FOG.Interfaces.StructureConstants.Manholes.BOTTOM_LEVEL, FOG.Interfaces.StructureConstants.Manholes.TOP_LEVEL,
                He7StructureConstants.Manholes.SURFACE_LEVEL, He7StructureConstants.Manholes.SURFACE_AREA, He7StructureConstants.Manholes.Q_MAX_TO_SEWER);
            var query = GdbUtils.CreateQueryFilter(fields, combinedQuery);

            var manholes = parent.OwnerDocument.CreateElement("Manholes");
            parent.AppendChild(manholes);

            int counter = 0;
            using (var cursor = FOGCursor.MakeSearchCursor(layer, query))
            {
                bool warnUser = false;
                var validator = new Manhole2DValidator(m_structure.Project);
                while (cursor.GetNext())
                {
                    var feature = cursor.CurrentFeature;

                    var geometry = feature.Shape;
                    geometry = GeometryUtils.Project(geometry, m_spatialReference);
                    // The cast assumes a point layer; a different geometry type makes it throw,
                    // and in Export that removes the folder being written.
                    var point = (IPoint) geometry;

                    var xCoord = point.X;
                    var yCoord = point.Y;

                    var manholeId = Convert.ToString(layer.GetRowValue(cursor.CurrentRow, FOG.Interfaces.StructureConstants.Manholes.MANHOLE_ID));

                    // The space check comes first, while the empty check reports the feature's
                    // object id because there is no name to show.
                    if (manholeId.Contains(" "))
                    {
                        throw new FogValidationException(String.Format(Resources.NAME_CONTAINS_SPACES_PATTERN, FOG.Common.Properties.Resources.MANHOLE, manholeId));
                    }
                    if (String.IsNullOrEmpty(manholeId))
                    {
                        throw new FogValidationException(String.Format(Resources.NAME_IS_NOT_VALID, FOG.Common.Properties.Resources.MANHOLE, cursor.CurrentFeature.OID));
                    }

                    if (validator.IsOutlet(manholeId))
                    {
                        m_appContext.ShowWarningMessage(string.Format(Resources.WARNING_OUTLET_IS_IGNORED, manholeId));
                        continue;
                    }


                    double elevInvert = Convert.ToDouble(layer.GetRowValue(cursor.CurrentRow, FOG.Interfaces.StructureConstants.Manholes.BOTTOM_LEVEL));

                    var elevSurface = Convert.ToDouble(layer.GetRowValue(cursor.CurrentRow, He7StructureConstants.Manholes.SURFACE_LEVEL));

                    // A null surface area falls back to 1, so only an explicit value of 0 or less
                    // can trigger the missing-area warning below.
                    var surfaceArea = (double?) layer.GetRowValue(cursor.CurrentRow, He7StructureConstants.Manholes.SURFACE_AREA);
                    var size = surfaceArea ?? 1;
                    var qmaxtosewer = Convert.ToDouble(layer.GetRowValue(cursor.CurrentRow, He7StructureConstants.Manholes.Q_MAX_TO_SEWER));
                    // The stored capacity is divided by 1000 before writing, for example 25
                    // becomes 0.025, written with three decimals.
                    qmaxtosewer = qmaxtosewer / 1000;

                    // A manhole that can take inflow but has no positive surface area is still
                    // written; only one warning is shown after all rows, however many manholes are
                    // affected.
                    if (qmaxtosewer > 0 && size <= 0)
                    {
                        warnUser = true;
                    }

                    var manhole = parent.OwnerDocument.CreateElement("Manhole");

                    manholes.AppendChild(manhole);

                    XmlTools.AddAttributeToNode(manhole, "name", manholeId);
                    // Location, levels and size use two decimals here, while polygon points in the
                    // other file use three.
                    XmlTools.AddAttributeToNode(manhole, "xloc", ConversionTools.FormatDouble(xCoord, 2));
                    XmlTools.AddAttributeToNode(manhole, "yloc", ConversionTools.FormatDouble(yCoord, 2));
                    XmlTools.AddAttributeToNode(manhole, "elevinvert", ConversionTools.FormatDouble(elevInvert, 2));
                    XmlTools.AddAttributeToNode(manhole, "elevsurface", ConversionTools.FormatDouble(elevSurface, 2));
                    XmlTools.AddAttributeToNode(manhole, "size", ConversionTools.FormatDouble(size, 2));
                    XmlTools.AddAttributeToNode(manhole, "qmaxtosewer", ConversionTools.FormatDouble(qmaxtosewer, 3));
                    counter++;
                }

                if (warnUser)
                {
                    m_appContext.ShowWarningMessage(Resources.MANHOLE_WITH_INFLOW_CAPACITY_HAS_NO_SURFACE_AREA);
                }
            }

            return counter;
        }

        /// <summary>
        /// Writes one Inlet element for each row of the inlet layer, with no query filter. Name
        /// checks, the size default of 1 and the division of the capacity by 1000 match
        /// AddManholes. Both elevation attributes are written with the same fixed value. The return
        /// value counts all written inlets and is used by ExportCityFile to decide on the coupling
        /// warning.
        /// </summary>
        private int AddInlets(XmlNode parent)
        {
            var layer = m_structure[Flooding2DStructureConstants.Inlets.ELEMENT_NAME];

            var riso = parent.OwnerDocument.CreateElement("Inlets_risosurf");
            parent.AppendChild(riso);

            int counter = 0;
            using (var cursor = FOGCursor.MakeSearchCursor(layer))
            {
                bool warnUser = false;
                while (cursor.GetNext())
                {
                    var name = Convert.ToString(layer.GetRowValue(cursor.CurrentRow, Flooding2DStructureConstants.Inlets.NAME));
                    // Convert.ToString turns a null field into an empty string, so the space check
                    // cannot fail on null and the empty case is caught by the next check.
                    if (name.Contains(" "))
                    {
                        throw new FogValidationException(String.Format(Resources.NAME_CONTAINS_SPACES_PATTERN, Resources.INLET, name));
                    }
                    if (String.IsNullOrEmpty(name))
                    {
                        throw new FogValidationException(String.Format(Resources.NAME_IS_NOT_VALID, Resources.INLET, cursor.CurrentFeature.OID));
                    }

                    // Unlike the manhole code, the null fallback and the conversion to double
                    // happen in one expression here.
                    double size = (double?) layer.GetRowValue(cursor.CurrentRow, Flooding2DStructureConstants.Inlets.SURFACE_AREA) ?? 1;
                    double qMaxToSewer = Convert.ToDouble(layer.GetRowValue(cursor.CurrentRow, Flooding2DStructureConstants.Inlets.Q_MAX_TO_SEWER));
                    var nearestManhole = Convert.ToString(layer.GetRowValue(cursor.CurrentRow, Flooding2DStructureConstants.Inlets.MANHOLE_CONNECTION));

                    var inletFeature = cursor.CurrentFeature;
                    var geometry = inletFeature.Shape;
                    geometry = GeometryUtils.Project(geometry, m_spatialReference);
                    // The cast assumes a point layer; a different geometry type throws and, within
                    // Export, removes the folder being written.
                    IPoint point = (IPoint) geometry;

                    double xCoord = point.X;

                    double yCoord = point.Y;

                    qMaxToSewer = qMaxToSewer / 1000;

                    if (qMaxToSewer > 0 && size <= 0)
                    {
                        warnUser = true;
                    }

                    var inlet = parent.OwnerDocument.CreateElement("Inlet");

                    riso.AppendChild(inlet);

                    XmlTools.AddAttributeToNode(inlet, "name", name);
                    XmlTools.AddAttributeToNode(inlet, "xloc", ConversionTools.FormatDouble(xCoord, 2));
                    XmlTools.AddAttributeToNode(inlet, "yloc", ConversionTools.FormatDouble(yCoord, 2));
                    XmlTools.AddAttributeToNode(inlet, "elevinvert", ConversionTools.FormatDouble(-9999.99, 2)); // no longer required
                    XmlTools.AddAttributeToNode(inlet, "elevsurface", ConversionTools.FormatDouble(-9999.99, 2)); // no longer required
                    XmlTools.AddAttributeToNode(inlet, "size", ConversionTools.FormatDouble(size, 2));
                    XmlTools.AddAttributeToNode(inlet, "qmaxtosewer", ConversionTools.FormatDouble(qMaxToSewer, 3));
                    // The nearestmanhole attribute is left out entirely when the connection field
                    // is empty, rather than written as an empty value.
                    if (nearestManhole != string.Empty)
                    {
                        XmlTools.AddAttributeToNode(inlet, "nearestmanhole", nearestManhole);
                    }

                    counter++;
                }

                // Raised once after all inlets are written, just as for manholes, so the user sees
                // at most one such warning per export.
                if (warnUser)
                {
                    m_appContext.ShowWarningMessage(Resources.INLET_WITH_INFLOW_CAPACITY_HAS_NO_SURFACE_AREA);
                }
            }

            return counter;
        }
        #endregion
    }
}
