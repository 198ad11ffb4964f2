/*
 * Builds building and green site polygons along imported pipes, and prepares a temporary
 * geodatabase from a CAD file. InitAreaImport must run first: it looks up the two site elements
 * and reserves ids for every catchment row. The derived CreateAreas then takes each pipe from
 * GetPipePolyline, and CreateBuilding or CreateGreen cuts a fraction of that line. CreatePolygon
 * widens the piece into a polygon, and InsertSiteData writes the feature and records a connection
 * to the pipe. AreaInfoExtractor reads total and impervious areas from an external table.
 * TemporalCadGeodatabase runs a conversion tool into a scratch workspace, and
 * HeTemporalCadGeodatabaseContent opens and names fields in that workspace.
 */
namespace FOG.Project.DorneTia.DataTransfer.Importers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ESRI.ArcGIS.ConversionTools;
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;
    using ESRI.ArcGIS.Geoprocessing;
    using ESRI.ArcGIS.Geoprocessor;

    using FOG.Common;
    using FOG.Common.Utilities;
    using FOG.Interfaces;
    using FOG.Project.DataTransfer;
    using FOG.Project.Structure;

    using CadGeodatabase = TemporalCadGeodatabase;

    public abstract class HeMdbAreasConstructor
    {
        /// <summary>
        /// Ids reserved in InitAreaImport and consumed by InsertSiteData; Dequeue on an empty queue
        /// throws InvalidOperationException, so the reserved counts bound how many sites can be
        /// inserted.
        /// </summary>
        protected Queue<string> m_buildingIds;
        protected Queue<string> m_greenIds;

        protected IFogElement m_buildingElement;
        protected IFogElement m_greenElement;
        public IFogStructure Structure { get; set; }
        public IFogProgressBar ProgressBar { get; set; }
        public List<string> Warnings { get; set; }
        public HeConnectionPointsDataset ConnectionPointDataset { get; set; }
        public SmartImporterCache Cache { get; set; }
        /// <summary>
        /// These three members pass through to ConnectionPointDataset, which must be assigned
        /// before they are read.
        /// </summary>
        protected HeConnectionTableRowCollection Connections { get { return ConnectionPointDataset.Connections; } }
        protected FOGCursor ConnectionPointFeatureCursor { get { return ConnectionPointDataset.ConnectionPointFeatureCursor; } }
        protected HashSet<string> ConnectionPoints { get { return ConnectionPointDataset.ConnectionPoints; } }

        /// <summary>Creates all <see cref="IFogClassificationElement">sites</see>.</summary>
        /// <param name="importInfo">The import information for catchments (full mdb).</param>
        /// <param name="fieldAssociations">The field associations.</param>
        public abstract void CreateAreas(ICalveNiaTableImportInfo importInfo, TableFieldAssociations fieldAssociations);

        /// <summary>
        /// Initializes the construction tools.
        /// </summary>
        /// <param name="importInfo">The import information for catchments (full mdb).</param>
        protected virtual void InitAreaImport(ICalveNiaTableImportInfo importInfo)
        {
            m_buildingElement = Structure[HeStructureConstants.Buildings.ELEMENT_NAME];
            m_greenElement = Structure[HeStructureConstants.Greens.ELEMENT_NAME];

            // n is the number of rows in the catchment table, with one building id reserved for
            // each row.
            int n = GdbUtils.GetRowCount(importInfo.CorrespondingTable);

            m_buildingIds = new Queue<string>(m_buildingElement.GetNewUniqueIds(n));
            // Twice as many green ids as rows, because CreateGreen can insert two parts per row:
            // 10 rows reserve 10 building ids and 20 green ids.
            m_greenIds = new Queue<string>(m_greenElement.GetNewUniqueIds(2 * n));

            ProgressBar.Message = Properties.Resources.MESSAGE_AREA_VALUES_PROCESSING;
        }

        /// <summary>
        /// Adds the creation of a building site to the given cursor.
        /// </summary>
        protected void CreateBuilding(FOGCursor cursor, ImportPipeInfo pipe, IPolyline polyline, double buildingLength, double catchmentWidth)
        {
            // buildingLength is a fraction of the pipe in (0, 1]; other values create nothing.
            // With asRatio true, 0.4 puts start at 0.3 and end at 0.7, a piece centered on the
            // pipe.
            if (buildingLength > 0 && buildingLength <= 1)
            {
                IPoint start = new PointClass();
                IPoint end = new PointClass();
                polyline.QueryPoint(esriSegmentExtension.esriNoExtension, (1 - buildingLength) / 2, true, start);
                polyline.QueryPoint(esriSegmentExtension.esriNoExtension, ((1 - buildingLength) / 2) + buildingLength, true, end);

                IPolyline buildingPolyline = GeometryUtils.CreatePolyline(new IPoint[] { start, end });
                IGeometry shape = CreatePolygon(m_buildingElement, buildingPolyline, catchmentWidth);

                // A null or empty polygon skips the insert, so no id is dequeued for it.
                if (!GeometryUtils.IsNullOrEmpty(shape))
                {
                    InsertSiteData(cursor, pipe, m_buildingElement, shape, m_buildingIds);
                }
            }
        }

        /// <summary>
        /// Adds the creation of a green site (two parts) to the given cursor.
        /// </summary>
        protected void CreateGreen(FOGCursor cursor, ImportPipeInfo pipe, IPolyline polyline, double greenLength, double catchmentWidth)
        {
            // greenLength is split into two halves placed at both pipe ends. With 0.4, one part
            // runs from the first vertex to ratio 0.2 and the other from ratio 0.8 to the last
            // vertex.
            if (greenLength > 0 && greenLength <= 1)
            {
                IPoint middlePoint = new PointClass();
                polyline.QueryPoint(esriSegmentExtension.esriNoExtension, greenLength / 2, true, middlePoint);
                IPointCollection pc = (IPointCollection)polyline;

                IPolyline greenPolyline = GeometryUtils.CreatePolyline(new IPoint[] { pc.Point[0], middlePoint });
                IGeometry shape = CreatePolygon(m_greenElement, greenPolyline, catchmentWidth);

                if (!GeometryUtils.IsNullOrEmpty(shape))
                {
                    InsertSiteData(cursor, pipe, m_greenElement, shape, m_greenIds);
                }

                polyline.QueryPoint(esriSegmentExtension.esriNoExtension, 1 - (greenLength / 2), true, middlePoint);
                greenPolyline = GeometryUtils.CreatePolyline(new IPoint[] { middlePoint, pc.Point[pc.PointCount - 1] });
                shape = CreatePolygon(m_greenElement, greenPolyline, catchmentWidth);

                if (!GeometryUtils.IsNullOrEmpty(shape))
                {
                    InsertSiteData(cursor, pipe, m_greenElement, shape, m_greenIds);
                }
            }
        }

        /// <summary>
        /// Inserts the features data into the given cursor.
        /// </summary>
        protected void InsertSiteData(FOGCursor cursor, ImportPipeInfo pipe, IFogElement siteElement, IGeometry shape, Queue<string> ids)
        {
            // The dequeued id is written to the feature's ID field and reused in the connection
            // row, linking the two records.
            string id = ids.Dequeue();

            IFeatureBuffer buffer = GdbUtils.CreateFeatureBuffer(siteElement.ESRIFeatureClass);
            GdbUtils.SetRowValue(buffer, siteElement.Fields.IDField.ESRIIndex, id);
            buffer.Shape = shape;
            CustomSiteAreaInit(buffer, siteElement);
            // The feature is only added to the caller's cursor here; flushing and releasing the
            // cursor stay with the caller.
            cursor.InsertFeature(buffer);

            // Each inserted site adds one connection row from the pipe ID to the site element's DB
            // name and the new site id.
            Connections.Add(new HeConnectionVisualizationRow(-1, pipe.ID, siteElement.DBName, id, false, true));
        }

        /// <summary>
        /// Creates a polygon from a polyline.
        /// </summary>
        protected IGeometry CreatePolygon(IFogElement fogElement, IPolyline polyline, double width)
        {
            // The projection only decides whether a polygon is built: a null result, or one
            // without segments, returns null.
            ISegmentCollection polylineSegments = GeometryUtils.Project(polyline, fogElement.ESRISpatialReference) as ISegmentCollection;

            if (polylineSegments != null && polylineSegments.SegmentCount >= 1)
            {
                IPolyline leftPolyline = GeometryUtils.CreateCopy(polyline);
                ILine normal = new LineClass();
                leftPolyline.QueryNormal(esriSegmentExtension.esriNoExtension, 0.5d, true, width / 2, normal);
                ((ITransform2D)leftPolyline).MoveVector(normal);

                ILine reverseNormal = GeometryUtils.CreateCopy(normal);
                reverseNormal.ReverseOrientation();

                IPolyline rightPolyline = GeometryUtils.CreateCopy(polyline);
                ((ITransform2D)rightPolyline).MoveVector(reverseNormal);
                // Reversing the right line makes the five points trace left start, left end, right
                // end, right start, then back to the first point, a ring without crossings.
                rightPolyline.ReverseOrientation();

                IPoint[] points = new IPoint[]
                                  {
                                      leftPolyline.FromPoint, leftPolyline.ToPoint, rightPolyline.FromPoint, rightPolyline.ToPoint,
                                      leftPolyline.FromPoint
                                  };

                IPolygon polygon = GeometryUtils.CreatePolygon(points);
                GeometryUtils.Simplify(polygon);

                if (!GeometryUtils.IsNullOrEmpty(polygon))
                {
                    // The convex hull of the simplified ring is returned; an empty result after
                    // simplification falls through to null.
                    return ((ITopologicalOperator)polygon).ConvexHull();
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null without a warning for an empty id or a negative pipe length. Only an id
        /// that the cache does not know adds a warning. The line has just two points, the pipe's
        /// start and end coordinates, in the pipe element's spatial reference.
        /// </summary>
        protected IPolyline GetPipePolyline(string id, out HeImportPipeInfo pipe)
        {
            pipe = null;

            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            // The explicit cast throws InvalidCastException if the cache returns a pipe of another
            // type.
            pipe = (HeImportPipeInfo)Cache.TryGetPipe(id);

            if (pipe != null)
            {
                if (pipe.Length < 0)
                {
                    return null;
                }

                IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];

                return GeometryUtils.CreatePolyline(
                    new IPoint[]
                    {
                        GeometryUtils.CreatePoint(pipe.StartX, pipe.StartY, pipeElement.ESRISpatialReference),
                        GeometryUtils.CreatePoint(pipe.EndX, pipe.EndY, pipeElement.ESRISpatialReference)
                    });
            }

            Warnings.Add(string.Format(Properties.Resources.CANNOT_CREATE_CATCHMENT_PIPE_DOES_NOT_EXIST_TEMPLATE, id));

            return null;
        }

        protected IFeatureBuffer CreateConnectionPointBuffer(ImportPipeInfo pipe)
        {
            return ConnectionPointDataset.CreateConnectionPointBuffer(pipe);
        }

        protected abstract void CreateConnectionPoint(ImportPipeInfo pipe, double totalArea, double imperviousArea);

        /// <summary>
        /// Initializes the new custom site feature buffer.
        /// </summary>
        /// <param name="buffer">Feature buffer containing new site values.</param>
        /// <param name="siteElement">The corresponding site element.</param>
        protected virtual void CustomSiteAreaInit(
            IFeatureBuffer buffer,
            IFogElement siteElement)
        {
        }

        /// <summary>
        /// Creates the <see cref="AreaInfoExtractor"/>.
        /// </summary>
        /// <returns>This method never returns nothing.</returns>
        protected abstract AreaInfoExtractor CreateAreaExtractor(ICalveNiaTableImportInfo importInfo, TableFieldAssociations fieldAssociations);

        /// <summary>
        /// Can return an area extractor for external mdb tables like ArcGis catchments and sites.
        /// </summary>
        protected class AreaInfoExtractor
        {
            public TableFieldAssociations FieldAssociations { get; set; }

            public ITable ExternalTable { get; set; }

            public IFogElement ConnectionPointElement { get; set; }

            /// <summary>
            /// -1 means no column. The index stays -1 when Initialize returns early or FindField
            /// finds no column of that name.
            /// </summary>
            private int m_totalAreaIndex = -1;
            private int m_imperviousAreaIndex = -1;

            /// <summary>
            /// Maps each connection point field to its internal name and then, through
            /// FieldAssociations, to the first associated external column. FieldAssociations,
            /// ExternalTable and ConnectionPointElement must be set first.
            /// </summary>
            public void Initialize(string totalAreaFieldName, string imperviousAreaFieldName)
            {
                IFogField totalAreaField = ConnectionPointElement.Fields[totalAreaFieldName];
                IFogField imperviousAreaField = ConnectionPointElement.Fields[imperviousAreaFieldName];

                string extractedTotalAreaName = FieldAssociations[totalAreaField.InternalName].CorrespondingFields.FirstOrDefault();
                string extractedImperviousAreaName = FieldAssociations[imperviousAreaField.InternalName].CorrespondingFields.FirstOrDefault();

                // If either association is missing, neither index is set, so IsValid stays false.
                if (string.IsNullOrEmpty(extractedTotalAreaName) || string.IsNullOrEmpty(extractedImperviousAreaName))
                {
                    return;
                }

                m_totalAreaIndex = ExternalTable.FindField(extractedTotalAreaName);
                m_imperviousAreaIndex = ExternalTable.FindField(extractedImperviousAreaName);
            }

            public bool IsValid
            {
                get
                {
                    // Both columns must be found; callers should check this before calling
                    // GetTotalArea or GetImperviousArea.
                    return m_imperviousAreaIndex >= 0 && m_totalAreaIndex >= 0;
                }
            }

            public double GetTotalArea(IRow externalRow)
            {
                // The raw value is converted with 0 passed as the default.
                return GdbUtils.GetRowValue(externalRow, m_totalAreaIndex).ToDouble(0);
            }

            public double GetImperviousArea(IRow externalRow)
            {
                return GdbUtils.GetRowValue(externalRow, m_imperviousAreaIndex).ToDouble(0);
            }
        }
    }

    /// <summary>
    /// Delegates every call to an implementation, and the constructor always picks the For100
    /// variant. CadGeodatabase must be assigned, and already created, before the methods are used.
    /// </summary>
    internal class HeTemporalCadGeodatabaseContent
    {
        #region Fields

        private HeTemporalCadGeodatabaseContentImpl m_implementation;

        #endregion

        #region Constructors

        public HeTemporalCadGeodatabaseContent()
        {
            m_implementation = new HeTemporalCadGeodatabaseContentFor100Impl();
        }

        #endregion

        #region Properties

        public CadGeodatabase CadGeodatabase
        {
            get => m_implementation.CadGeodatabase;

            set => m_implementation.CadGeodatabase = value;
        }

        #endregion

        #region Methods

        public IFeatureClass CreateVirtualCadFeatureClass()
        {
            return m_implementation.CreateVirtualCadFeatureClass();
        }

        public string GetFullFieldName(string originalFieldName)
        {
            return m_implementation.GetFullFieldName(originalFieldName);
        }

        public string GetQualifiedFieldName(string originalFieldName)
        {
            return m_implementation.GetQualifiedFieldName(originalFieldName);
        }

        #endregion

        #region Inner classes

        private abstract class HeTemporalCadGeodatabaseContentImpl
        {
            public CadGeodatabase CadGeodatabase { get; set; }

            #region Methods

            public abstract IFeatureClass CreateVirtualCadFeatureClass();

            public abstract string GetFullFieldName(string originalFieldName);

            public abstract string GetQualifiedFieldName(string originalFieldName);

            #endregion
        }

        private class HeTemporalCadGeodatabaseContentFor100Impl : HeTemporalCadGeodatabaseContentImpl
        {
            #region Public members

            public override IFeatureClass CreateVirtualCadFeatureClass()
            {
                // Create must have run on the assigned geodatabase; otherwise this throws
                // InvalidOperationException before any class is opened.
                if (!CadGeodatabase.HasGeodatabase)
                {
                    throw new InvalidOperationException(Properties.Resources.ERROR_STAGING_GEODATABASE_WAS_NOT_CREATED);
                }

                ISQLSyntax sqlSyntax = CadGeodatabase.SqlSyntax;

                // Opens the class named by STAGING_AREA_TABLE from the workspace's CAD feature
                // dataset.
                return CadGeodatabase.OpenFeatureClass(STAGING_AREA_TABLE);
            }

            public override string GetFullFieldName(string originalFieldName)
            {
                // Field names are used unchanged in this variant.
                return originalFieldName;
            }

            public override string GetQualifiedFieldName(string originalFieldName)
            {
                ISQLSyntax sqlSyntax = CadGeodatabase.SqlSyntax;

                // Prefixes the column with STAGING_AREA_TABLE using the workspace's own SQL syntax
                // rules.
                return sqlSyntax.QualifyColumnName(STAGING_AREA_TABLE, originalFieldName);
            }

            #endregion

            #region Private members

            private const string STAGING_AREA_TABLE = "Polygon";

            private const string GIPS_CATCHMENT_HANDLE_FIELD = "Handle";

            #endregion
        }

        #endregion
    }

    /// <summary>
    /// Wraps a scratch workspace that Create fills from a CAD file. The constructor always uses the
    /// For100 implementation. HasGeodatabase is false before Create and again after Dispose.
    /// </summary>
    internal class TemporalCadGeodatabase
    {
        #region Fields

        private TemporalCadGeodatabaseImpl m_implementation;

        #endregion

        #region Constructors

        public TemporalCadGeodatabase()
        {
            m_implementation = new TemporalCadGeodatabaseFor100Impl();
        }

        #endregion

        #region Methods

        public void Create(string cadFilePath, IFogProgressBar progressDialog)
        {
            m_implementation.Create(cadFilePath, progressDialog);
        }

        public void Dispose()
        {
            m_implementation.Dispose();
        }

        public IQueryDef CreateQueryDef()
        {
            // Like SqlSyntax and WorkspaceName, this casts the workspace, so it needs Create to
            // have run first.
            return ((IFeatureWorkspace)m_implementation.Workspace).CreateQueryDef();
        }

        public IFeatureClass OpenFeatureClass(string name)
        {
            return m_implementation.OpenFeatureClass(name);
        }

        #endregion

        #region Properties

        public bool HasGeodatabase => m_implementation.Workspace != null;

        public ISQLSyntax SqlSyntax => (ISQLSyntax)m_implementation.Workspace;

        public IWorkspaceName WorkspaceName => (IWorkspaceName)((IDataset)m_implementation.Workspace).FullName;

        #endregion

        #region Inner classes

        private abstract class TemporalCadGeodatabaseImpl
        {
            #region Fields

            protected IWorkspace m_temporalGeodatabase;

            #endregion

            #region Methods

            public abstract void Create(string cadFilePath, IFogProgressBar progressDialog);

            public virtual IFeatureClass OpenFeatureClass(string name)
            {
                return m_temporalGeodatabase.OpenFeatureClassFromWorkspace(name);
            }

            public virtual void Dispose()
            {
                // Only drops the workspace reference, which makes HasGeodatabase return false.
                m_temporalGeodatabase = null;
            }

            protected void ValidateToolExecution(IGeoProcessorResult geoprocessorResult)
            {
                // A null result is ignored here; Create checks for null separately, before this
                // call.
                if (geoprocessorResult == null)
                {
                    return;
                }

                // Only severities above warning are checked, and the method throws only when the
                // error messages are non-empty. An error with no message text passes.
                if (geoprocessorResult.MaxSeverity > (short)esriGPMessageSeverity.esriGPMessageSeverityWarning)
                {
                    var errorMessage = geoprocessorResult.GetMessages((int)esriGPMessageSeverity.esriGPMessageSeverityError);

                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        throw new FogGeoprocessingException(errorMessage);
                    }
                }
            }

            #endregion

            #region Properties

            public IWorkspace Workspace => m_temporalGeodatabase;

            #endregion
        }

        private class TemporalCadGeodatabaseFor100Impl : TemporalCadGeodatabaseImpl
        {
            #region Public members

            public override void Create(
                string cadFilePath,
                IFogProgressBar progressDialog)
            {
                // The workspace reference is kept after the provider's using block ends.
                using (ScratchWorkspaceProvider scratchWorkspaceProvider = new FileScratchWorkspaceProvider())
                {
                    m_temporalGeodatabase = (IWorkspace)scratchWorkspaceProvider.CreateWorkspace();
                }

                Geoprocessor geoprocessor = new Geoprocessor();
                geoprocessor.AddOutputsToMap = false;
                IGeoProcessorResult geoProcessorResult;

                // ASCIIToRaster is used only to reach the conversion tools assembly. If that
                // assembly's minor version is above 0, the tool name "CADToGeodatabase" is used;
                // otherwise "CadToGeodatabase".
                Type cadGeodatabaseToolType = typeof(ASCIIToRaster);
                string gpToolName = "CadToGeodatabase";
                if (cadGeodatabaseToolType.Assembly.GetName().Version.Minor > 0)
                {
                    gpToolName = "CADToGeodatabase";
                }
                var cadToGeodatabaseType = cadGeodatabaseToolType.Assembly.GetType($"ESRI.ArcGIS.ConversionTools.{gpToolName}");
                // The tool is created by reflection with the CAD path, the workspace path, the
                // dataset name and 1000 as constructor arguments.
                var cadtool = Activator.CreateInstance(cadToGeodatabaseType,
                    cadFilePath, m_temporalGeodatabase.PathName, FeatureDatasetName, 1000) as IGPProcess;

                // Execution can be cancelled through the progress bar's tracker, and a null result
                // is treated as an abort.
                geoProcessorResult = (IGeoProcessorResult)geoprocessor.Execute(cadtool, progressDialog.GetCancelTracker());
                if (geoProcessorResult == null)
                {
                    throw new OperationAbortedException();
                }

                ValidateToolExecution(geoProcessorResult);
            }

            public override IFeatureClass OpenFeatureClass(string name)
            {
                try
                {
                    // Every converted class lives inside the CAD_Dataset feature dataset. Any
                    // failure is rethrown with the class name and the workspace path, and the
                    // cause is kept as the inner exception.
                    IFeatureClassContainer fclassContainer = (IFeatureClassContainer)((IFeatureWorkspace)m_temporalGeodatabase)
                        .OpenFeatureDataset(FeatureDatasetName);
                    return fclassContainer.get_ClassByName(name);
                }
                catch (Exception e)
                {
                    throw new Exception($"Can't open class named {name} from {m_temporalGeodatabase.PathName}", e);
                }
            }

            #endregion

            #region Private members

            private const string FeatureDatasetName = "CAD_Dataset";

            #endregion
        }

        #endregion
    }
}
