/*
 * Runs the automatic assignment of catchments to connection points. The batch assigner configures
 * a class assigner with the structure, the catchment and connection point elements, the options
 * and the maximum distance. It then runs the class assigner over the connection table rows and
 * returns its results. The class assigner hands every single-catchment assigner it creates the
 * same connection point set and row collection. Each single assigner splits its catchment into
 * Thiessen polygons around the compatible connection points, adds one connection row per polygon
 * and reports divided catchments as new ones. The edited catchments updater writes those back,
 * taking values from the parent row and the shape and ID from the part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ProgressBars;
using FOG.Interfaces;
using FOG.Project.Catchment;
using FOG.Project.DorneTia;
using FOG.Project.DorneTia.Catchment;
using FOG.Project.DorneTia.Catchment.Assign;
using FOG.Project.DorneTia.Catchment.Assign.Automatic;

namespace FOG.Project.HystemExtran7.Catchment.Assign
{
    /// <summary>
    /// The automatic assignment of the catchments to the connection points.
    /// </summary>
    public sealed class He7BatchCatchmentAssigner : HeCoreBatchCatchmentAssigner
    {
        public He7BatchCatchmentAssigner(IFogStructure structure)
            : base(structure)
        {
        }

        protected override IHeRunoffSourceClassAssignerResults AssignCatchments(IFogConnectionTableRowCollection connectionTableRowCollection)
        {
            // Every property must be set before AssignCatchments runs, and Results are read only
            // after it; m_connectionPointElement and m_distance are state inherited from the base
            // class, not set here.
            IHeCatchmentClassAssigner assigner = InstantiateCatchmentClassAssigner(ProgressBar);
            assigner.Structure = Structure;
            assigner.CatchmentElement = Structure[StructureConstants.Catchments.ELEMENT_NAME];
            assigner.ConnectionPointElement = m_connectionPointElement;
            assigner.Options = Options;
            assigner.MaxDistance = m_distance;
            assigner.AssignCatchments(connectionTableRowCollection);
            return assigner.Results;
        }

        protected override IHeCatchmentClassAssigner InstantiateCatchmentClassAssigner(IFogProgressBar progressBar)
        {
            // The auxiliary progress bar is handed on so that CreateAssigner can pass it to every
            // single-catchment assigner.
            return new He7CatchmentClassAssigner(progressBar) { AuxiliaryProgressBar = AuxiliaryProgressBar };
        }

        protected override EditedCatchmentsUpdater CreatedEditedCatchmentsUpdater()
        {
            // The updater needs the structure because it looks up each area's element by name.
            return new He7EditedCatchmentsUpdater { Structure = Structure };
        }
    }

    /// <summary>
    /// Assigns the features of the catchment element one by one.
    /// </summary>
    public sealed class He7CatchmentClassAssigner : HeCoreCatchmentClassAssigner
    {
        public He7CatchmentClassAssigner(IFogProgressBar progressBar)
            : base(progressBar)
        {
            // This one connection point set is shared by all single-catchment assigners created
            // below, so its filter is prepared again for every catchment in Assign.
            m_connectionPoints = new He7AssignableConnectionPoints();
            CatchmentAssignmentDatasetFactory = new He7CatchmentAssignmentDatasetFactory();
        }

        protected override IHeSingleCatchmentAssigner CreateAssigner(IFogConnectionTableRowCollection connectionTableRowCollection)
        {
            // The connection rows of every catchment are added directly to the one collection
            // passed in; OverrideLockedConnections is copied from the options at creation time.
            return new He7ThiessenSingleCatchmentAssigner(Structure)
                   {
                       ConnectionPoints = m_connectionPoints,
                       Connections = connectionTableRowCollection,
                       CatchmentElement = CatchmentElement,
                       ProgressDialog = ProgressDialog,
                       AuxiliaryProgressBar = AuxiliaryProgressBar,
                       OverrideLockedConnections = Options.OverrideLockedConnections
                   };
        }
    }

    /// <summary>
    /// The connection points a catchment may drain into: those of a compatible sewer type.
    /// </summary>
    public sealed class He7AssignableConnectionPoints : HeCoreAssignableConnectionPoints
    {
        public override void PrepareSewerTypeCompatibleFilter(HeSewerType catchmentType, IGeometry connectionPointsBoundary)
        {
            // Called once per catchment: the filter is limited to the catchment's geometry for
            // connection points and to the sewer types compatible with the catchment type.
            RegenerateSpatialFilterInstance();
            m_connectionPointSpatialFilter.Geometry = connectionPointsBoundary;
            m_connectionPointSpatialFilter.WhereClause = TypeClause(CompatibleTypes(catchmentType));
        }

        protected override HeSewerType[] GetCompatibleConnectionPointTypes(SiteLayerType siteLayerType)
        {
            // Separate site layers look for sanitary-compatible points (sanitary and combined);
            // every other layer type is treated as storm (storm and combined).
            return CompatibleTypes(siteLayerType == SiteLayerType.Separate ? HeSewerType.Sanitary : HeSewerType.Storm);
        }

        /// <summary>
        /// Storm areas drain into storm and combined sewers, sanitary areas into sanitary and
        /// combined ones, combined areas only into combined ones.
        /// </summary>
        private static HeSewerType[] CompatibleTypes(HeSewerType areaType)
        {
            // Combined and any other value fall to the default branch and reach combined sewers
            // only.
            switch (areaType)
            {
                case HeSewerType.Storm:
                    return new[] { HeSewerType.Storm, HeSewerType.Combined };
                case HeSewerType.Sanitary:
                    return new[] { HeSewerType.Sanitary, HeSewerType.Combined };
                default:
                    return new[] { HeSewerType.Combined };
            }
        }

        private string TypeClause(IEnumerable<HeSewerType> types)
        {
            // The format {1:d} writes the enum's integer value, not its name; for storm and
            // combined the clause reads "F=<storm value> OR F=<combined value>", with F the
            // field's database name.
            return string.Join(" OR ", types.Select(type => string.Format("{0}={1:d}", m_connectionPointTypeField.ESRIName, type)).ToArray());
        }
    }

    /// <summary>
    /// Assigns one catchment: the connection points lying in it divide it into Thiessen polygons,
    /// each connected to its own connection point. A catchment with one polygon keeps its shape
    /// and ID; otherwise the parts become catchments of their own, named after the catchment.
    /// </summary>
    public sealed class He7ThiessenSingleCatchmentAssigner : ThiessenPolygonsAssigner<FogCatchmentDescription>,
                                                            IHeSingleCatchmentAssigner, IHeThiessenSingleCatchmentAssigner
    {
        public He7ThiessenSingleCatchmentAssigner(IFogStructure structure)
            : base(structure)
        {
        }

        public IHeCoreAssignableConnectionPoints ConnectionPoints { get; set; }

        public IFogConnectionTableRowCollection Connections { get; set; }

        public IFogElement CatchmentElement { get; set; }

        public bool OverrideLockedConnections { get; set; }

        public IFeature CatchmentFeature { get; set; }

        public bool IsOrigiallySelected { get; set; }

        public IList<FogCatchmentDescription> NewCatchments { get; private set; }

        /// <summary>
        /// A catchment without runoff, or one kept by a locked connection, is not assigned.
        /// </summary>
        public bool IsAssignmentPossible(IFogConnectionTableRowCollection conflictingConnections)
        {
            // Casting null to an interface yields null, so a missing feature reaches the overload
            // and returns false.
            if (!IsAssignmentPossible((IFeatureBuffer)CatchmentFeature))
            {
                return false;
            }
            // A conflict blocks only when a row is both locked and assigned and the override
            // option is off; a null collection never blocks.
            return OverrideLockedConnections || conflictingConnections == null ||
                   !conflictingConnections.Any(row => row.Locked && row.Assigned);
        }

        public bool IsAssignmentPossible(IFeatureBuffer areaRow)
        {
            // A null NO_RUNOFF value counts as false, so only an explicit true excludes the area.
            return areaRow != null &&
                   !(CatchmentElement.GetNullableRowValue<bool>(areaRow, He7StructureConstants.Catchments.NO_RUNOFF) ?? false);
        }

        public void Assign()
        {
            // NewCatchments is replaced on every call and holds only the parts of the last
            // catchment; CatchmentFeature, ConnectionPoints, Connections and CatchmentElement must
            // be set before this runs.
            NewCatchments = new List<FogCatchmentDescription>();
            ConnectionPointElement = ConnectionPoints.ConnectionPointElement;
            // The original ID is kept to tell at the end whether the catchment was divided.
            string id = Convert.ToString(CatchmentElement.GetRowValue(CatchmentFeature, CatchmentElement.Fields.IDFieldName));
            var catchment = new FogCatchmentDescription(CatchmentFeature.OID, id, CatchmentFeature.ShapeCopy)
                            {
                                ElementName = CatchmentElement.InternalName,
                                Selected = IsOrigiallySelected
                            };
            catchment.GetAdditionalValuesFromRowBuffer(CatchmentFeature, CatchmentElement);

            // A catchment without a type value is treated as combined, so only combined connection
            // points can take it.
            short? type = CatchmentElement.GetNullableRowValue<short>(CatchmentFeature, FogSourceOrConsumerAreasEngine.CATCHMENT_TYPE_FOG_FIELD_NAME);
            ConnectionPoints.PrepareSewerTypeCompatibleFilter(type.HasValue ? (HeSewerType)type.Value : HeSewerType.Combined,
                                                              catchment.GeometryForConnectionPoint);

            // The Thiessen routine of the base class fills this collection with the parts; the
            // search cursor over the filtered connection points is disposed as soon as it returns.
            AreaDescriptionCollection = new List<FogCatchmentDescription>();
            using (FOGCursor cursor = ConnectionPoints.Search())
            {
                AutomaticAssignByThiessenPolygons(catchment, cursor);
            }
            foreach (FogCatchmentDescription part in AreaDescriptionCollection)
            {
                // Parts without a partial-area assignment or without an inlet ID get no row; new
                // rows have OID -1, are not locked and are assigned, and are keyed by the
                // catchment element's DB name and the part's ID.
                var assignment = part.Assignment as IHePartialAreaAssignment;
                if (assignment != null && !string.IsNullOrEmpty(assignment.InletId))
                {
                    Connections.Add(new HeConnectionVisualizationRow(-1, assignment.InletId, CatchmentElement.DBName, part.ID, false, true)
                                    {
                                        AreaGeometry = part.GeometryForConnectionPoint
                                    });
                }
            }
            // One polygon keeping the catchment's own ID leaves the catchment as it is.
            bool unchanged = AreaDescriptionCollection.Count == 1 && AreaDescriptionCollection[0].ID == id;
            // For example, a catchment "A" yielding one polygon with ID "A" adds nothing; two
            // polygons add both parts, and no polygon at all also leaves the list empty.
            if (!unchanged)
            {
                foreach (FogCatchmentDescription part in AreaDescriptionCollection)
                {
                    NewCatchments.Add(part);
                }
            }
        }

        protected override FogCatchmentDescription CreateNewAreaDescription(FogCatchmentDescription parentArea, int oid, string id,
                                                                            IGeometry geometryForConnectionPoint, IHePartialAreaAssignment connectionPointAssignment)
        {
            // Parts inherit element name and selection, and keep their parent so that the updater
            // can copy the parent's row values.
            return new FogCatchmentDescription(oid, id, geometryForConnectionPoint)
                   {
                       ParentArea = parentArea,
                       ElementName = parentArea.ElementName,
                       Selected = parentArea.Selected,
                       Assignment = connectionPointAssignment
                   };
        }
    }

    /// <summary>
    /// Writes the catchments the assignment divided: the values of the divided catchment, the
    /// shape of the part and its own ID.
    /// </summary>
    public sealed class He7EditedCatchmentsUpdater : EditedCatchmentsUpdater
    {
        protected override void UpdateAreaFeatureFields(IHeAssignableDataset areaDataset, IFeatureBuffer areaFeatureBuffer, FogCatchmentDescription areaDescription)
        {
            // A part takes its values from its parent; a description without a parent is its own
            // source.
            IFogElement element = Structure[areaDescription.ElementName];
            FogCatchmentDescription source = areaDescription.ParentArea ?? areaDescription;
            // Values are copied only into features created new (OID -1). The shape and ID are set
            // after the copy, so they overwrite whatever the copy wrote.
            if (source.Row != null && areaDescription.OID == -1)
            {
                source.Row.ToRowBuffer(areaFeatureBuffer);
            }
            // The part's geometry is projected into the element's spatial reference before it is
            // stored.
            areaFeatureBuffer.Shape = GeometryUtils.CopyAndProject(areaDescription.GeometryForConnectionPoint, element.ESRISpatialReference);
            element.SetRowValue(areaFeatureBuffer, element.Fields.IDFieldName, areaDescription.ID);
        }
    }
}
