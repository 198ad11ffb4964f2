/*
 * Connects HystemExtran 7 catchments and site areas to the shared assignment framework. The two
 * dataset classes tell the framework which rows are valid, which sewer type an area may drain
 * into, and whether an area may be assigned. Every request to drop connections goes to
 * He7AreaConnections.Break, which turns the request into a predicate over the rows of the
 * connection table and deletes the rows that match. Setting a reference on an area buffer does
 * nothing, because nothing is stored on the area. The factories let the framework create these
 * datasets through its interfaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Catchment;
using FOG.Project.DorneTia;
using FOG.Project.DorneTia.Catchment.Assign;

namespace FOG.Project.HystemExtran7.Catchment
{
    /// <summary>
    /// The areas of a HystemExtran 7 project hold no reference to a connection point themselves;
    /// their connections are rows of the connection table, which these operations delete.
    /// </summary>
    internal static class He7AreaConnections
    {
        /// <summary>
        /// A connection row is deleted only when all of these hold: it belongs to this area dataset
        /// by database name, it is unlocked (or locked rows may be overridden), its area is among
        /// the selected areas (when only selected areas count), and both filters accept it. With
        /// null options, locked rows are deleted and the selection is ignored. For example, with
        /// selected areas "A1" and "A2", a row for area "A3" stays even though both filters accept
        /// it.
        /// </summary>
        public static void Break(IFogElement areaElement, Func<string, bool> areaFilter, Func<string, bool> connectionPointFilter,
                                 IHeNullifyConnectionPointReferenceOptions options)
        {
            HashSet<string> selected = null;
            // The selection applies only when the element has a feature layer; without one, all
            // areas of the dataset count.
            if (options != null && options.OnlySelectedAreas && areaElement.ESRIFeatureLayer != null)
            {
                selected = new HashSet<string>();
                foreach (int oid in areaElement.ESRIFeatureLayer.GetSelectedOids())
                {
                    // Selected OIDs are turned into IDs, because connection rows refer to areas by
                    // their ID.
                    selected.Add(Convert.ToString(areaElement.GetRowValue(areaElement.ESRITable.GetRow(oid), areaElement.Fields.IDFieldName)));
                }
            }
            bool overrideLocked = options == null || options.OverrideLocked;
            string datasetName = areaElement.DBName;
            // Callers narrow the deletion through the two filters and pass a filter that always
            // returns true to mean "any".
            He7Connections.Delete(areaElement.Structure,
                row => row.AreaDatasetName == datasetName
                       && (overrideLocked || !row.Locked)
                       && (selected == null || selected.Contains(row.AreaId))
                       && areaFilter(row.AreaId)
                       && connectionPointFilter(row.ConnectionPointId));
        }

        /// <summary>
        /// An area is valid only if its ID is neither null nor empty; an area without an ID cannot
        /// match a connection row.
        /// </summary>
        public static IQueryFilter ValidAreas(IFogElement element)
        {
            return GdbUtils.CreateQueryFilter(string.Empty, FogQueryConstructor.FieldIsNotNullOrEmptyString(element, element.Fields.IDFieldName));
        }
    }

    public sealed class He7CatchmentAssignmentDataset : HeCatchmentAssignmentDataset
    {
        public He7CatchmentAssignmentDataset(IFogElement catchmentElement)
            : base(catchmentElement)
        {
            IdField = Element.Fields.IDField;
        }

        public override IQueryFilter CreateAllValidQuery()
        {
            return He7AreaConnections.ValidAreas(Element);
        }

        public override IQueryFilter CreateValidCatchmentsOfTypeQuery(HeSewerType sewerType)
        {
            // This is the valid-area filter with an equality on the catchment type field added,
            // using the sewer type as an integer.
            IQueryFilter filter = CreateAllValidQuery();
            filter.WhereClause = FogQueryConstructor.And(filter.WhereClause,
                FogQueryConstructor.FieldEquals(Element, FogSourceOrConsumerAreasEngine.CATCHMENT_TYPE_FOG_FIELD_NAME, (int)sewerType));
            return filter;
        }

        /// <summary>
        /// Reads the area's ID from the row and deletes only that area's connections to the given
        /// points.
        /// </summary>
        public override void NullifyConnectionPointReferences(IRow siteRow, HashSet<string> connectionPointIds, IHeNullifyConnectionPointReferenceOptions options)
        {
            string id = Convert.ToString(Element.GetRowValue(siteRow, Element.Fields.IDFieldName));
            He7AreaConnections.Break(Element, areaId => areaId == id, connectionPointIds.Contains, options);
        }

        /// <summary>
        /// Deletes every connection of the given areas, whatever the point.
        /// </summary>
        public override void NullifyConnectionPointReferencesForRunoffSources(IEnumerable<string> ids, IFogProgressBar progressBar, IHeNullifyConnectionPointReferenceOptions options)
        {
            var areaIds = new HashSet<string>(ids);
            He7AreaConnections.Break(Element, areaIds.Contains, connectionPointId => true, options);
        }

        /// <summary>
        /// Deletes the connections of all areas of this dataset to the given points.
        /// </summary>
        public override void NullifyConnectionPointReferences(IEnumerable<string> connectionPointIds, IFogProgressBar progressBar, IHeNullifyConnectionPointReferenceOptions options)
        {
            var pointIds = new HashSet<string>(connectionPointIds);
            He7AreaConnections.Break(Element, areaId => true, pointIds.Contains, options);
        }

        /// <summary>
        /// Deletes every connection of this dataset, limited only by the options.
        /// </summary>
        public override void NullifyConnectionPointReferences(IFogProgressBar progressBar, IHeNullifyConnectionPointReferenceOptions options)
        {
            He7AreaConnections.Break(Element, areaId => true, connectionPointId => true, options);
        }

        /// <summary>
        /// A catchment holds no reference; its connection is a row of the connection table.
        /// </summary>
        public override void SetConnectionPointReferenceToRunoffSource(IFeatureBuffer feature, IFogRunoffAreaAssignment assignment)
        {
        }

        /// <summary>
        /// The sewer type of the pipes a catchment may drain into is its catchment type.
        /// </summary>
        public override HeSewerType GetAllowedConnectionsDiapason(IFeatureBuffer catchmentFeature)
        {
            // A catchment with no type value is treated as Combined; any stored value is cast
            // straight to the sewer type.
            short? type = Element.GetNullableRowValue<short>(catchmentFeature, FogSourceOrConsumerAreasEngine.CATCHMENT_TYPE_FOG_FIELD_NAME);
            return type.HasValue ? (HeSewerType)type.Value : HeSewerType.Combined;
        }

        public override bool IsAssignmentAllowed(IFeatureBuffer feature)
        {
            // Only an explicit true in the no-runoff field blocks assignment; a null value allows
            // it. Calculation follows the same rule.
            return !(Element.GetNullableRowValue<bool>(feature, He7StructureConstants.Catchments.NO_RUNOFF) ?? false);
        }

        public override bool IsCalculationAllowed(IFeatureBuffer feature)
        {
            return IsAssignmentAllowed(feature);
        }
    }

    public sealed class He7RunoffSourceAssignmentDataset : HeRunoffSourceAssignmentDataset
    {
        public He7RunoffSourceAssignmentDataset(IFogSiteLayer siteLayer)
            : base(siteLayer)
        {
        }

        public He7RunoffSourceAssignmentDataset(IFogElement element, SiteLayerType predefinedLayerType)
            : base(element, predefinedLayerType)
        {
        }

        public override IQueryFilter CreateAllValidQuery()
        {
            return He7AreaConnections.ValidAreas(Element);
        }

        /// <summary>
        /// Every feature of the layer gets the predefined type; the feature itself is not read.
        /// </summary>
        public override SiteLayerType GetSiteLayerType(IFeature feature)
        {
            return PredefinedSiteLayerType;
        }

        /// <summary>
        /// Every valid site area is assignable, and every valid site area may depend on the
        /// catchments.
        /// </summary>
        public override IQueryFilter CreateAllAssignableQuery()
        {
            return CreateAllValidQuery();
        }

        public override IQueryFilter CreateAllPossiblyCatchmentDependentQuery()
        {
            return CreateAllValidQuery();
        }

        /// <summary>
        /// The site areas connected to the given connection points, by their IDs.
        /// </summary>
        public override IQueryFilter CreateAllConnectedToConnectionPointsQuery(IEnumerable<string> connectionPointIds)
        {
            // Reads the whole connection table and keeps the rows of this dataset whose point is
            // in the set; a null point ID is compared as an empty string. Area IDs are made
            // distinct, so rows (A1,P1), (A1,P2) and (A2,P3) with the points {P1,P2} give just A1.
            var pointIds = new HashSet<string>(connectionPointIds);
            string datasetName = Element.DBName;
            List<string> areaIds = He7Connections.Read(Element.Structure)
                                                 .Where(row => row.AreaDatasetName == datasetName && pointIds.Contains(row.ConnectionPointId ?? string.Empty))
                                                 .Select(row => row.AreaId)
                                                 .Distinct()
                                                 .ToList();
            // When no area matches, the query is always false, so no site area is returned.
            return GdbUtils.CreateQueryFilter(string.Empty, areaIds.Count == 0
                                                                ? FogQueryConstructor.AlwaysFalseQuery(Element)
                                                                : FogQueryConstructor.IdFieldInList(Element, Element.Fields.IDFieldName, areaIds));
        }

        /// <summary>
        /// Site areas are assigned by their location; none is independent of the catchments.
        /// </summary>
        public override bool IsCatchmentIndependentAssignment(IFeature feature)
        {
            return false;
        }

        public override bool IsContainingConnectionPointReference(IFeature feature)
        {
            // Site areas store no connection reference on their features, so this check is false
            // for every feature.
            return false;
        }

        public override bool IsArbitrarilyAssignable()
        {
            return true;
        }

        public override void NullifyConnectionPointReferences(IRow siteRow, HashSet<string> connectionPointIds, IHeNullifyConnectionPointReferenceOptions options)
        {
            string id = Convert.ToString(Element.GetRowValue(siteRow, Element.Fields.IDFieldName));
            He7AreaConnections.Break(Element, areaId => areaId == id, connectionPointIds.Contains, options);
        }

        public override void NullifyConnectionPointReferencesForRunoffSources(IEnumerable<string> ids, IFogProgressBar progressBar, IHeNullifyConnectionPointReferenceOptions options)
        {
            var areaIds = new HashSet<string>(ids);
            He7AreaConnections.Break(Element, areaIds.Contains, connectionPointId => true, options);
        }

        public override void NullifyConnectionPointReferences(IEnumerable<string> connectionPointIds, IFogProgressBar progressBar, IHeNullifyConnectionPointReferenceOptions options)
        {
            var pointIds = new HashSet<string>(connectionPointIds);
            He7AreaConnections.Break(Element, areaId => true, pointIds.Contains, options);
        }

        public override void NullifyConnectionPointReferences(IFogProgressBar progressBar, IHeNullifyConnectionPointReferenceOptions options)
        {
            He7AreaConnections.Break(Element, areaId => true, connectionPointId => true, options);
        }

        /// <summary>
        /// A site area holds no reference; its connection is a row of the connection table.
        /// </summary>
        public override void SetConnectionPointReferenceToRunoffSource(IFeatureBuffer feature, IFogRunoffAreaAssignment assignment)
        {
        }

        /// <summary>
        /// Storm site areas drain into storm or combined pipes, sanitary sites into sanitary or
        /// combined ones.
        /// </summary>
        public override HeSewerType GetAllowedConnectionsDiapason(IFeatureBuffer catchmentFeature)
        {
            // The feature is not read: the Separate layer type gives Sanitary, and every other
            // layer type gives Storm.
            return PredefinedSiteLayerType == SiteLayerType.Separate ? HeSewerType.Sanitary : HeSewerType.Storm;
        }

        public override bool IsAssignmentAllowed(IFeatureBuffer feature)
        {
            // Every site area may be assigned and calculated.
            return true;
        }

        public override bool IsCalculationAllowed(IFeatureBuffer feature)
        {
            return true;
        }
    }

    public sealed class He7CatchmentAssignmentDatasetFactory : IHeCatchmentAssignmentDatasetFactory
    {
        /// <summary>
        /// Lets the framework create the catchment dataset without naming the HystemExtran 7 type.
        /// </summary>
        public IHeCatchmentAssignmentDataset CreateDataset(IFogElement catchmentElement)
        {
            return new He7CatchmentAssignmentDataset(catchmentElement);
        }
    }

    public sealed class He7RunoffSourceAssignmentDatasetFactory : IHeRunoffSourceAssignmentDatasetFactory
    {
        /// <summary>
        /// Both overloads pass their arguments straight to the matching constructor of the
        /// site-area dataset.
        /// </summary>
        public IHeRunoffSourceAssignmentDataset CreateDataset(IFogElement element, SiteLayerType predefinedLayerType)
        {
            return new He7RunoffSourceAssignmentDataset(element, predefinedLayerType);
        }

        public IHeRunoffSourceAssignmentDataset CreateDataset(IFogSiteLayer siteLayer)
        {
            return new He7RunoffSourceAssignmentDataset(siteLayer);
        }
    }
}
