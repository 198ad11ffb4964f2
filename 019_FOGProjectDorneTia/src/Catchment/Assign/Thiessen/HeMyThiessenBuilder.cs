/*
 * Builds Thiessen polygons for one catchment from its connection points and records which
 * connection point each input belongs to. Build validates its inputs, fills in missing progress
 * bars and the connection-point element, and converts the connection points into input lines. It
 * registers each line's OID, inlet ID and sewer type in a HeThiessenPolygonsAssignmentResult. The
 * simplified area and the lines then go to ExternalThiessenTaskDefinitionConstructor, and
 * ThiessenPolygonBuilderForLines builds the polygons, reports excluded OIDs and, when there is
 * more than one polygon, generalizes them. ThiessenPolygonsAssigner reads the result's polygons,
 * excluded OIDs and OID-to-assignment map.
 */
namespace FOG.Project.DorneTia.Catchment.Assign.Thiessen
{
    using System;
    using System.Linq;

    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;

    using FOG.Common;
    using FOG.Common.ThiessenPolygonBuilder.CoreGeometry;
    using FOG.Interfaces;
    using FOG.Project.DorneTia.Catchment.Assign.Automatic;
    using FOG.Project.DorneTia.Properties;

    using global::Thiessen;
    using global::Thiessen.CoreGeometry;
    using global::Thiessen.Definition;

    /// <summary>
    /// This input line also carries the sewer type of its connection point, which
    /// AddInputLineAssignment copies into the assignment.
    /// </summary>
    public class HeThiessenInputLine : ExternalThiessenTaskDefinitionConstructor.InputLine
    {
        public HeThiessenInputLine(int oid, IEnginePolyline shape)
            : base(oid, shape)
        {
        }

        public HeSewerType SewerType { get; set; }
    }

    public class HeThiessenPolygonForLinesClient
    {
        /// <summary>
        /// This 0.25 m tolerance is converted twice: into point-reference units for making the
        /// lines, and into calculation-reference units for the builder.
        /// </summary>
        private const double THIESSEN_TOLERANCE_M = 0.25;

        public IFogStructure Structure { get; set; }

        private IFogElement ConnectionPointElement { get; set; }

        public IFogProgressBar ProgressDialog { get; set; }

        public IFogProgressBar AuxiliaryProgressBar { get; set; }

        public HeThiessenPolygonsAssignmentResult Build(string catchmentId, IPolygon areaPolygon, FOGCursor connectionPointFeatureCursor)
        {
            var assignmentResult = new HeThiessenPolygonsAssignmentResult();

            Validate(areaPolygon, connectionPointFeatureCursor);
            // Initialize must run after Validate and before any use of ConnectionPointElement or
            // ProgressDialog, because it sets both.
            Initialize();

            ISpatialReference pointSpatialReference = GdbUtils.GetSpatialReference(ConnectionPointElement.ESRIFeatureClass);
            ISpatialReference spatialReference = this.Structure.CalculationSpatialReference;

            // A projected or unknown coordinate system on the points replaces the structure's
            // calculation reference; otherwise the structure's reference is kept.
            if (pointSpatialReference is IProjectedCoordinateSystem || (pointSpatialReference is IUnknownCoordinateSystem))
            {
                spatialReference = pointSpatialReference;
            }

            double spatialReferenceTolerance = CommonUtils.ConvertMetersToSpatialReferenceUnits(THIESSEN_TOLERANCE_M, pointSpatialReference);

            // The area is projected into the points' reference before lines are made, so the area
            // and the points are compared in one reference.
            areaPolygon = GeometryUtils.Project(areaPolygon, pointSpatialReference);

            ValidateProgressCancel();

            // ToList runs the conversion once, because the lines are enumerated both here and
            // again by Construct.
            System.Collections.Generic.IEnumerable<HeThiessenInputLine> pointThiessenLinesCollection = MakeThiessenLinesCollection(connectionPointFeatureCursor, areaPolygon, spatialReferenceTolerance).ToList();
            foreach (HeThiessenInputLine thiessenLine in pointThiessenLinesCollection)
            {
                assignmentResult.AddInputLineAssignment(thiessenLine);
            }

            // The builder gets a simplified copy of the area in the calculation reference. Its
            // output comes back in the point reference through OutputSpatialReference.
            areaPolygon = GeometryUtils.Simplify(GeometryUtils.CopyAndProject(areaPolygon, spatialReference), true);

            var taskConstructor = new ExternalThiessenTaskDefinitionConstructor
            {
                CatchmentPolygon = EsriEngineGeometryFactory.EsriDefault.CreateEngineShape(areaPolygon),
            };

            taskConstructor.Options = new ExtendedThiessenForLineConstructionOptions
            {
                CalculationSpatialReference = EsriEngineGeometryFactory.EsriDefault.CreateSpatialReference(spatialReference),
                Tolerance = CommonUtils.ConvertMetersToSpatialReferenceUnits(THIESSEN_TOLERANCE_M, spatialReference),
                ProgressDialogManager = ConvertToThiessenProgressBar(ProgressDialog),
                OutputSpatialReference = EsriEngineGeometryFactory.EsriDefault.CreateSpatialReference(pointSpatialReference),
                AuxiliaryProgressBar = ConvertToThiessenProgressBar(AuxiliaryProgressBar),
                ProgressTemplateMessage = string.Format(Resources.POLYGONS_BUILDING_TEMPLATE, catchmentId) + Resources.POLYGONS_BUILDING_STEP_TEMPLATE,
            };

            ExternalThiessenTaskDefinition taskDefinition = taskConstructor.Construct(pointThiessenLinesCollection.Cast<ExternalThiessenTaskDefinitionConstructor.InputLine>());

            var builder = new ThiessenPolygonBuilderForLines
            {
                TaskDefinition = taskDefinition
            };

            IThiessenResultPolygonsCollection polygons = builder.BuildPolygons();

            // Excluded OIDs are taken from the first build, before any generalization.
            assignmentResult.ExcludedOids = builder.ExcludedOids;

            ValidateProgressCancel();

            if (polygons == null)
            {
                throw new Exception(Resources.ERROR_POLYGON_COLLECTION_IS_EMPTY);
            }

            // Generalization with resplitting runs only for more than one polygon, and its
            // collection then replaces the built one.
            if (polygons.PolygonCount > 1)
            {
                builder.GeneralizeWithRespliting();
                polygons = builder.PolygonCollection;
            }

            assignmentResult.Polygons = polygons;

            return assignmentResult;
        }

        private void Initialize()
        {
            if (AuxiliaryProgressBar == null)
            {
                AuxiliaryProgressBar = new FOG.Common.ProgressBars.DummyProgressBar();
            }

            if (ProgressDialog == null)
            {
                ProgressDialog = new FOG.Common.ProgressBars.DummyProgressBar();
            }

            // Default is assigned on the class itself, so every later reader of
            // EngineGeometryFactory.Default gets this factory.
            EngineGeometryFactory.Default = new EsriEngineGeometryFactory();

            ConnectionPointElement =
                Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
        }

        private static void Validate(IPolygon areaPolygon, FOGCursor connectionPointFeatureCursor)
        {
            if (areaPolygon == null)
            {
                throw new ArgumentNullException("areaPolygon");
            }

            if (connectionPointFeatureCursor == null)
            {
                throw new ArgumentNullException("connectionPointFeatureCursor");
            }
        }

        private void ValidateProgressCancel()
        {
            ProgressDialog.ValidateCanceledOnce();
        }

        /// <summary>
        /// A null bar stays null. By the time Build calls this, Initialize has already replaced
        /// both null bars with dummies.
        /// </summary>
        private IThiessenProgressBar ConvertToThiessenProgressBar(IFogProgressBar progressBar)
        {
            if (progressBar == null)
            {
                return null;
            }

            return new Common.ProgressBars.ThiessenProgressBarAdapter(progressBar);
        }

        private System.Collections.Generic.IEnumerable<HeThiessenInputLine> MakeThiessenLinesCollection(FOGCursor connectionPointFeatureCursor, IPolygon boundingPolygon, double tolerance)
        {
            var pointToLineConverter = new ConnectionPointToThiessenLinesConverter
            {
                Structure = this.Structure,
                ConnectionPointElement = this.ConnectionPointElement
            };

            return pointToLineConverter.MakeThiessenLinesCollection(connectionPointFeatureCursor, boundingPolygon, tolerance);
        }
    }

    public class HeThiessenPolygonsAssignmentResult
    {
        public HeThiessenPolygonsAssignmentResult()
        {
            ConnectionPointAssignmentByOid = new System.Collections.Generic.Dictionary<int, IHePartialAreaAssignment>();
        }
        public IThiessenResultPolygonsCollection Polygons { get; set; }

        public System.Collections.Generic.HashSet<int> ExcludedOids { get; set; }

        public System.Collections.Generic.Dictionary<int, IHePartialAreaAssignment> ConnectionPointAssignmentByOid { get; private set; }

        /// <summary>
        /// A repeated OID overwrites the earlier entry. The assignment takes the line's ID as its
        /// inlet ID and copies the line's sewer type.
        /// </summary>
        public void AddInputLineAssignment(HeThiessenInputLine inputLine)
        {
            ConnectionPointAssignmentByOid[inputLine.Oid] = new HePartialRunoffAreaAssignment(string.Empty)
            {
                InletId = inputLine.Id,
                ConnectionPointType = inputLine.SewerType,
            };
        }
    }
}
