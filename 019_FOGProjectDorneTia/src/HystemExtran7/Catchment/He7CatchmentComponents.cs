/*
 * Supplies the HystemExtran 7 parts of the catchment framework. He7AreaTypes narrows filters to
 * one area type, so cutting, merging, splitting and densifying only see areas of the same
 * catchment type. The model and the editor wire the He7 datasets and tools together, and the
 * editor shares one densifier and one creator among all tools. Connections live in the connection
 * table: the connection strategy, the resetter and the site-area breaking strategy delete table
 * rows when areas or points are deleted, when a pipe changes its sewer type, or when catchments
 * are assigned over site areas. The other classes build new areas, connection geometries and the
 * test for a site area lying under a catchment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Catchment;
using FOG.Project.Catchment.Construction;
using FOG.Project.DorneTia;
using FOG.Project.DorneTia.Catchment;
using FOG.Project.DorneTia.Catchment.Assign;
using FOG.Project.DorneTia.Catchment.Connection;
using FOG.Project.DorneTia.Catchment.Construction;
using FOG.Project.DorneTia.Catchment.Split;

namespace FOG.Project.HystemExtran7.Catchment
{
    /// <summary>
    /// Filters of the areas of one area type: the catchment types share the catchment element
    /// and differ by the catchment type field.
    /// </summary>
    internal static class He7AreaTypes
    {
        /// <summary>
        /// Catchment types share one element, so each one gets an equality on the catchment type
        /// field with its own type value. Site-area types return an empty clause, because each site
        /// layer has an element of its own.
        /// </summary>
        public static string WhereClause(IFogRunoffSourceAreaType areaType)
        {
            return areaType.IsCatchment
                       ? FogQueryConstructor.FieldEquals(areaType.Element, FogSourceOrConsumerAreasEngine.CATCHMENT_TYPE_FOG_FIELD_NAME, areaType.CatchmentType)
                       : string.Empty;
        }

        /// <summary>
        /// An empty clause leaves the filter untouched. A filter that has no where clause takes the
        /// type clause as it is, and an existing clause is joined with the type clause by And.
        /// </summary>
        public static void Restrict(IQueryFilter filter, IFogRunoffSourceAreaType areaType)
        {
            string clause = WhereClause(areaType);
            if (string.IsNullOrEmpty(clause))
            {
                return;
            }
            filter.WhereClause = string.IsNullOrEmpty(filter.WhereClause)
                                     ? clause
                                     : FogQueryConstructor.And(filter.WhereClause, clause);
        }
    }

    /// <summary>
    /// The datasets the assignment works on: the catchments and the site areas.
    /// </summary>
    public sealed class He7CatchmentModel : HeCatchmentModel
    {
        public He7CatchmentModel()
        {
            // The factories are set here so the base model creates the He7 datasets for catchments
            // and site areas.
            CatchmentAssignmentDatasetFactory = new He7CatchmentAssignmentDatasetFactory();
            RunoffSourceAssignmentDatasetFactory = new He7RunoffSourceAssignmentDatasetFactory();
        }

        public override bool IsCatchment(IFogElement fogElement)
        {
            // Catchments are recognised by the element's internal name; a null element is neither
            // a catchment nor a runoff source.
            return fogElement != null && fogElement.InternalName == StructureConstants.Catchments.ELEMENT_NAME;
        }

        public override bool IsRunoffSource(IFogElement fogElement)
        {
            return IsCatchment(fogElement) || (fogElement != null && fogElement.IsSiteLayer);
        }

        protected override SiteLayerType GetPredefinedSiteLayerType(IFogElement fogElement)
        {
            // The element itself carries its site layer type.
            return fogElement.SiteLayerType;
        }
    }

    /// <summary>
    /// The connections of the areas to the connection points, kept in the connection table.
    /// </summary>
    public sealed class He7ConnectionStrategy : HeConnectionStrategy
    {
        public He7ConnectionStrategy(IFogStructure structure)
            : base(structure)
        {
        }

        /// <summary>
        /// The connections of deleted areas go with them.
        /// </summary>
        public override void OnSourcesDeleted(IFOGGroupObjectNamesList deletedNames)
        {
            // A null list or a list without a group deletes nothing.
            if (deletedNames == null || deletedNames.ListGroup == null)
            {
                return;
            }
            var ids = new HashSet<string>(deletedNames.Select(name => name.ID));
            // The group name finds the element, and its database name is what the connection rows
            // store for their area dataset.
            string datasetName = Structure[deletedNames.ListGroup.GroupName].DBName;
            He7Connections.Delete(Structure, row => row.AreaDatasetName == datasetName && ids.Contains(row.AreaId));
        }

        /// <summary>
        /// The connections to deleted connection points go with them.
        /// </summary>
        public override void DeleteConnectionPointConnectionsIfAny(IFOGGroupObjectNamesList names)
        {
            // Rows for these points are deleted in every dataset, and then the inherited method is
            // called with the same names.
            var ids = new HashSet<string>(names.Select(name => name.ID));
            He7Connections.Delete(Structure, row => ids.Contains(row.ConnectionPointId));
            DeleteConnectionPointConnectionsInSourcesIfAny(names);
        }
    }

    /// <summary>
    /// When a pipe changes its sewer type, the connections of areas which may not drain into such
    /// a pipe are broken.
    /// </summary>
    public sealed class He7IncompatibleInletIdResetter : HeCoreIncompatibleInletIdResetter
    {
        public He7IncompatibleInletIdResetter(IFogStructure structure)
        {
            // The reset helpers are not built here; ResetIncompatibleConnections builds them on
            // first use if Initialize was not called.
            Structure = structure;
        }

        public override void Initialize()
        {
            // There is one helper per area element, keyed by internal name: one for the catchments
            // and one for each site layer that has an element. Layers without an element are
            // skipped.
            m_inletIdResetHelpers = new Dictionary<string, AreaInletIdResetHelper>();
            IFogElement catchments = Structure[StructureConstants.Catchments.ELEMENT_NAME];
            m_inletIdResetHelpers[catchments.InternalName] =
                new CatchmentInletIdResetHelper { RunoffSourceDataset = new He7CatchmentAssignmentDataset(catchments) };
            foreach (IFogSiteLayer siteLayer in Structure.RunoffDataset.Layers.Where(layer => layer.Element != null))
            {
                m_inletIdResetHelpers[siteLayer.Element.InternalName] =
                    new SiteAreaSourceInletIdResetHelper { RunoffSourceDataset = new He7RunoffSourceAssignmentDataset(siteLayer.Element, siteLayer.LayerType) };
            }
        }

        public override void ResetIncompatibleConnections(string pipeId, HeSewerType? pipeSewerType)
        {
            // A single pipe is wrapped in a one-entry dictionary and handled by the overload
            // below.
            ResetIncompatibleConnections(new Dictionary<string, HeSewerType?> { { pipeId, pipeSewerType } });
        }

        /// <summary>
        /// A connection point carries the ID of its pipe.
        /// </summary>
        public override void ResetIncompatibleConnections(IDictionary<string, HeSewerType?> pipeSewerTypesById)
        {
            // Builds the helpers lazily when Initialize has not run yet.
            if (m_inletIdResetHelpers == null)
            {
                Initialize();
            }
            var incompatible = new List<He7Connections.Row>();
            // Only rows whose point ID matches a changed pipe are checked. A null point ID is
            // replaced by an empty string, because ContainsKey throws on a null key.
            foreach (He7Connections.Row row in He7Connections.Read(Structure).Where(row => pipeSewerTypesById.ContainsKey(row.ConnectionPointId ?? string.Empty)))
            {
                IFogElement areaElement = Structure.GetElementByDatabaseName(row.AreaDatasetName);
                AreaInletIdResetHelper helper;
                // Rows whose dataset is unknown, or whose element has no helper, are kept.
                if (areaElement == null || !m_inletIdResetHelpers.TryGetValue(areaElement.InternalName, out helper))
                {
                    continue;
                }
                // If the area row cannot be found, the connection is kept.
                IRow areaRow = He7Connections.FindArea(areaElement, row.AreaId);
                if (areaRow != null && helper.IsIncompatible(pipeSewerTypesById[row.ConnectionPointId], areaRow))
                {
                    incompatible.Add(row);
                }
            }
            // Rows are collected first and deleted by OID afterwards, in one call, once the
            // reading is finished.
            var oids = new HashSet<int>(incompatible.Select(row => row.Oid));
            He7Connections.Delete(Structure, row => oids.Contains(row.Oid));
        }

        /// <summary>
        /// A storm catchment may not drain into a sanitary pipe, a sanitary catchment not into a
        /// storm pipe; no catchment drains into a pipe of unknown type.
        /// </summary>
        private sealed class CatchmentInletIdResetHelper : AreaInletIdResetHelper
        {
            public override bool IsIncompatible(HeSewerType? pipeSewerType, IRow runoffSourceRow)
            {
                // A pipe of unknown type is incompatible, so the connection is broken.
                if (pipeSewerType == null)
                {
                    return true;
                }
                IFogElement element = RunoffSourceDataset.Element;
                // A catchment with no type value counts as Combined, which suits every pipe type.
                // Storm with Sanitary is incompatible, Storm with Combined is not, and Combined
                // with any pipe type is not.
                var catchmentType = (HeSewerType)(element.GetNullableRowValue<short>(runoffSourceRow, FogSourceOrConsumerAreasEngine.CATCHMENT_TYPE_FOG_FIELD_NAME) ?? (short)HeSewerType.Combined);
                return (catchmentType == HeSewerType.Storm && pipeSewerType == HeSewerType.Sanitary)
                       || (catchmentType == HeSewerType.Sanitary && pipeSewerType == HeSewerType.Storm);
            }
        }
    }

    /// <summary>
    /// The tools constructing and changing catchments and site areas.
    /// </summary>
    public sealed class He7CatchmentEditor : FogCatchmentEditor
    {
        public He7CatchmentSplitter Splitter { get; private set; }

        /// <summary>
        /// All tools share the one densifier and creator, so areas created, merged, split and cut
        /// are built the same way.
        /// </summary>
        public override void Initialize()
        {
            IFogStructure structure = CurrentProject.Structure;
            ShapeDensifier = new He7CatchmentShapeDensifier { Structure = structure };
            // The creator is built before the default area assigner set on it, because that
            // assigner needs the creator itself.
            Creator = new He7AreaCreator { CurrentProject = CurrentProject, CatchmentShapeDensifier = ShapeDensifier };
            ((He7AreaCreator)Creator).DefaultAreaAssigner = new He7DefaultAreaAssigner { Structure = structure, Creator = Creator };
            Merger = new He7AreaMerger
                     {
                         Structure = structure,
                         UserCooperation = new FOG.Project.Catchment.Construction.Merge.FogAreaMergerUi(
                             new ApplicationContext(CurrentProject.ConfigurationManager.Application), structure),
                         AreaCreator = Creator
                     };
            DisjointCreator = new HeDisjointCatchmentCreator { Structure = structure, SimpleCreator = Creator, CatchmentShapeDensifier = ShapeDensifier };
            Cutter = new He7CatchmentCutter { Structure = structure, CatchmentShapeDensifier = ShapeDensifier, SimpleCreator = Creator };
            // The cast always succeeds, because ShapeDensifier was set to a
            // He7CatchmentShapeDensifier above.
            Splitter = new He7CatchmentSplitter { Structure = structure, CatchmentCreator = Creator, CatchmentShapeDensifier = (HeCatchmentShapeDensifier)ShapeDensifier };
        }
    }

    public sealed class He7AreaCreator : HeCoreAreaCreator
    {
        protected override IHeConstructedAreaRunoffSource CreateNewSourceDefinition(IFogRunoffSourceAreaType areaType, IGeometry geometry)
        {
            // The sewer type is the area type's catchment type cast to a sewer type.
            return new He7ConstructedArea { AreaType = areaType, Geometry = geometry, SewerType = (HeSewerType)areaType.CatchmentType };
        }

        /// <summary>
        /// A catchment drawn as a catchment type carries that type, unless its values give one.
        /// </summary>
        protected override void InitializeNewAreaRowBuffer(IFeatureBuffer featureBuffer, IHeConstructedAreaRunoffSource sourceDefinition, IFogAreaConstructionParameters parameters)
        {
            // The base initializes the buffer first; the type is written only when the field is
            // still null afterwards, so a value that is already set is never overwritten.
            base.InitializeNewAreaRowBuffer(featureBuffer, sourceDefinition, parameters);
            IFogElement element = sourceDefinition.AreaType.Element;
            if (sourceDefinition.AreaType.IsCatchment && element.GetNullableRowValue<short>(featureBuffer, FogSourceOrConsumerAreasEngine.CATCHMENT_TYPE_FOG_FIELD_NAME) == null)
            {
                element.SetRowValue(featureBuffer, FogSourceOrConsumerAreasEngine.CATCHMENT_TYPE_FOG_FIELD_NAME, (short)sourceDefinition.AreaType.CatchmentType);
            }
        }
    }

    /// <summary>
    /// A newly constructed catchment or site area.
    /// </summary>
    public sealed class He7ConstructedArea : IHeConstructedAreaRunoffSource
    {
        public int Oid { get; set; }
        public string AreaId { get; set; }
        public IGeometry Geometry { get; set; }
        public IFogRunoffSourceAreaType AreaType { get; set; }
        public bool NoRunoff { get; set; }
        public HeSewerType SewerType { get; set; }
    }

    public sealed class He7CatchmentCutter : HeCatchmentCutter
    {
        protected override void UpdateCutAreaSearchFilter(IQueryFilter queryFilter, IFogRunoffSourceAreaType areaType)
        {
            // Cut searches only find areas of the same area type.
            He7AreaTypes.Restrict(queryFilter, areaType);
        }
    }

    public sealed class He7AreaMerger : HeCoreAreaMerger
    {
        /// <summary>
        /// The areas of the type, read with their IDs.
        /// </summary>
        protected override IQueryFilter CreateRunoffAreaSelectionFilter(IFogRunoffSourceAreaType areaType)
        {
            IFogElement element = areaType.Element;
            // The filter's field list includes the element's ID field, and the type restriction is
            // added to the filter.
            IQueryFilter filter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(element, true, false, element.Fields.IDField.InternalName), string.Empty);
            He7AreaTypes.Restrict(filter, areaType);
            return filter;
        }
    }

    public sealed class He7CatchmentShapeDensifier : HeCatchmentShapeDensifier
    {
        /// <summary>
        /// The areas of the types grouped with the given one, other than the excluded feature,
        /// get vertices where they touch the geometry.
        /// </summary>
        public override void AddExtraPointsToBoundaryCatchments(IFogRunoffSourceAreaType areaType, IGeometry geometry, int excludingFeatureOid)
        {
            // Distinct stops an area type listed twice from being densified twice. For each type,
            // the geometry is projected into that element's spatial reference before the spatial
            // filter is built.
            foreach (IFogRunoffSourceAreaType compatible in GetCompatibleAreaTypes(areaType).Distinct())
            {
                IFogElement element = compatible.Element;
                IGeometry local = GeometryUtils.CopyAndProject(geometry, element.ESRISpatialReference);
                ISpatialFilter filter = GdbUtils.CreateSpatialFilter(local, element.ESRIFeatureClass);
                string notExcluded = string.Format("{0} <> {1}", element.ESRIFeatureClass.OIDFieldName, excludingFeatureOid);
                // The OID clause, for example "OBJECTID <> 17", is set before Restrict, because
                // Restrict joins the type clause onto it with And.
                filter.WhereClause = notExcluded;
                He7AreaTypes.Restrict(filter, compatible);
                AddExtraBoundaryPointsToAreasOfType(local, compatible, filter);
            }
        }
    }

    public sealed class He7CatchmentSplitter : HeCoreCatchmentSplitter
    {
        public He7CatchmentSplitter()
        {
            // The splitter describes catchments and their parts through the He7 description
            // factory.
            AreaDescriptionFactory = new He7AreaDescriptionFactory();
        }

        protected override void AddExtraAreaTypeLimitationsToFilter(IFogRunoffSourceAreaType currentRunoffAreaType, ISpatialFilter spatialFilter)
        {
            // Splitting only considers areas of the same type as the area being split.
            He7AreaTypes.Restrict(spatialFilter, currentRunoffAreaType);
        }
    }

    /// <summary>
    /// The descriptions of the catchments being split and of their parts.
    /// </summary>
    public sealed class He7AreaDescriptionFactory : FogRunoffAreaDescriptionFactory<FogCatchmentDescription>
    {
        protected override FogCatchmentDescription CreateArea(int oid, string id, IGeometry shape)
        {
            return new FogCatchmentDescription(oid, id, shape);
        }
    }

    public sealed class He7ConnectionGeometryBuilder : HeConnectionGeometryBuilder
    {
        public He7ConnectionGeometryBuilder(IFogStructure structure)
        {
            Structure = structure;
            // Connection geometries of each element are built by the He7 single-element builder.
            SingleElementBuilder = new He7ConnectionGeometriesOfElementBuilder();
        }

        /// <summary>
        /// The catchments are connected as the site areas are.
        /// </summary>
        protected override void DefineAreaElements()
        {
            // The base elements are defined first, and the catchment element is appended after
            // them.
            base.DefineAreaElements();
            m_areaElements.Add(Structure[StructureConstants.Catchments.ELEMENT_NAME]);
        }
    }

    /// <summary>
    /// Whether a site area lies under a catchment.
    /// </summary>
    public sealed class He7AreaIntersectingCatchmentIndicator : AreaIntersectingCatchmentIndicator
    {
        private readonly IFogElement m_catchments;

        public He7AreaIntersectingCatchmentIndicator(IFogStructure structure)
        {
            // The catchment element is looked up once, at construction.
            m_catchments = structure[StructureConstants.Catchments.ELEMENT_NAME];
        }

        protected override bool IsCatchmentDatasetEmpty(IHeRunoffSourceAssignmentDataset sourceDataset)
        {
            // Emptiness is checked on the catchment element whatever source dataset is passed.
            return m_catchments.IsEmpty;
        }

        protected override bool IsOverlappedByCatchment(IHeRunoffSourceAssignmentDataset sourceDataset, IFeature siteFeature)
        {
            // The site shape is projected into the catchment spatial reference; any catchment
            // matched by the spatial filter counts as overlapping.
            IGeometry shape = GeometryUtils.CopyAndProject(siteFeature.ShapeCopy, m_catchments.ESRISpatialReference);
            ISpatialFilter filter = GdbUtils.CreateSpatialFilter(shape, m_catchments.ESRIFeatureClass);
            return m_catchments.ESRIFeatureClass.FeatureCount(filter) > 0;
        }
    }
}

namespace FOG.Project.HystemExtran7.Catchment
{
    /// <summary>
    /// Breaks the connections of the site areas of one site layer lying in a geometry.
    /// </summary>
    public sealed class He7RunoffSourceConnectionBreakingStrategy : HeCoreRunoffSourceConnectionBreakingStrategy
    {
    }

    /// <summary>
    /// After catchments are assigned, the site areas lying in the catchments connected by the
    /// assignment lose their own connections: the catchment drains them.
    /// </summary>
    public sealed class He7SiteAreasConnectionBreakingStrategy : HeCoreSiteAreasConnectionBreakingStrategy
    {
        /// <summary>
        /// Holds the union of the catchments connected by the assignment, or null.
        /// CollectCatchmentAreasInvolved sets it, and GetCatchmentGeometryForSiteLayer reads it for
        /// each site layer.
        /// </summary>
        private IGeometry m_connectedCatchments;

        protected override void CollectCatchmentAreasInvolved(IFogProgressBar progressBar)
        {
            IFogElement catchments = Structure[StructureConstants.Catchments.ELEMENT_NAME];
            // Only assigned rows of the catchment dataset count; their catchment IDs are made
            // distinct by the set.
            var ids = new HashSet<string>(ConnectionTableRows
                .OfType<HeConnectionVisualizationRow>()
                .Where(row => row.Assigned && row.AreaDatasetName == catchments.DBName)
                .Select(row => row.CatchmentID));
            // Reset before any early return, so geometry from an earlier run is never reused.
            m_connectedCatchments = null;
            if (ids.Count == 0)
            {
                return;
            }
            IGeometryCollection bag = new GeometryBagClass();
            // Every catchment is read, and those to keep are chosen by their ID in memory;
            // catchments with an empty shape are left out.
            using (var cursor = FOGCursor.MakeSearchCursor(catchments.ESRIFeatureClass, null, false))
            {
                foreach (IFeature catchment in cursor.Features)
                {
                    if (ids.Contains(Convert.ToString(catchments.GetRowValue(catchment, catchments.Fields.IDFieldName))) &&
                        catchment.Shape != null && !catchment.Shape.IsEmpty)
                    {
                        object missing = Type.Missing;
                        // Passing Type.Missing for both position arguments appends the geometry at
                        // the end of the bag.
                        bag.AddGeometry(catchment.ShapeCopy, ref missing, ref missing);
                    }
                }
            }
            // When no connected catchment has a shape, the field stays null.
            if (bag.GeometryCount == 0)
            {
                return;
            }
            IPolygon union = new PolygonClass();
            // The spatial reference is set before ConstructUnion, so the union is in the catchment
            // reference, from which it is later projected.
            union.SpatialReference = catchments.ESRISpatialReference;
            ((ITopologicalOperator)union).ConstructUnion((IEnumGeometry)bag);
            m_connectedCatchments = union;
        }

        protected override IGeometry GetCatchmentGeometryForSiteLayer(IFogElement siteElement, IFogSiteLayer siteLayer)
        {
            // Null means no catchment geometry for any site layer; otherwise each site layer gets
            // its own projected copy.
            return m_connectedCatchments == null
                       ? null
                       : GeometryUtils.CopyAndProject(m_connectedCatchments, siteElement.ESRISpatialReference);
        }
    }
}
