/*
 * Keeps the demand zones of the Epanet model in step with the features that carry a zone id:
 * manholes, pipes, demand-node rows, the zone demand table and the population, industry and meter
 * consumers. Assignment is spatial. Manholes and consumers join a zone by intersecting it, and
 * pipes join by where their midpoint lies. The reserved zone MainD collects whatever lies outside
 * every other zone and is reinserted if it is deleted. The Load/Save pairs read and write demand
 * types, zone demand rows and zone features, and the Save methods apply deletions before updates
 * and inserts, then recalculate the affected zones through the shared demand zone calculator.
 * Automatic operations and full recalculation run inside one workspace edit operation, which is
 * either stopped with an undo label or aborted and rethrown.
 */
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.ProgressBars;
using FOG.Interfaces;
using FOG.Project.Catchment;
using FOG.Project.Catchment.Construction;
using FOG.Project.FOG4Epanet.Catchment.Allocation;
using FOG.Project.FOG4Epanet.Catchment.Construction;
using FOG.Project.FOG4Epanet.Catchment.DemandReference;
using FOG.Project.FOG4Epanet.Properties;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FOG.Project.FOG4Epanet.Catchment
{
    /// <summary>
    /// Represents a catchment engine for Epanet
    /// </summary>
    internal sealed class EpanetCatchmentEngine : FogSourceOrConsumerAreasEngine
    {
        #region Constants

        /// <summary>
        /// Constant for the name for the main demand zone
        /// </summary>
        public const string MAIN_D_CATCHMENT_ID = "MainD";

        /// <summary>
        /// Constant for the population demand group/type
        /// </summary>
        public const string POPULATION_DEMAND_TYPE_ID = "Population";

        /// <summary>
        /// Constant for the industry demand group/type
        /// </summary>
        public const string INDUSTRY_DEMAND_TYPE_ID = "Industry";

        /// <summary>
        /// Constant for the meter demand group/type
        /// </summary>
        public const string METER_DEMAND_TYPE_ID = "Meter";

        /// <summary>
        /// Constant for the unaccounted demand group/type
        /// </summary>
        public const string UNACCOUNTED_DEMAND_TYPE_ID = "Unaccounted";

        /// <summary>
        /// Constant for the leak demand group/type
        /// </summary>
        public const string LEAK_DEMAND_TYPE_ID = "Leak";

        /// <summary>
        /// Constant for the new demand group/type
        /// </summary>
        public const string NEW_DEMAND_TYPE_ID = "New demand";

        #endregion

        /// <summary>
        /// The workspace giving access to the demand types.
        /// </summary>
        private readonly EpanetDemandWorkspace m_demandWorkspace;

        /// <summary>
        /// The calculator of the demand zones.
        /// </summary>
        private readonly EpanetDemandZoneCalculator m_demandZoneCalculator;

        /// <summary>
        /// Initializes a new instance of the EpanetCatchmentEngine class.
        /// </summary>
        /// <param name="project"> The ICalveNia.</param>
        public EpanetCatchmentEngine(ICalveNia project)
            : base(project, new[] { StructureConstants.Catchments.ELEMENT_NAME })
        {
            // These base-class settings make the manholes element the parent of the connection
            // points. The relationship type links one zone to several consuming connection points
            // rather than to a single one.
            CatchmentModel = new EpanetCatchmentModel();
            ConnectionPointParent = StructureConstants.Manholes.ELEMENT_NAME;
            CatchmentRelationshipType = FogCatchmentRelationshipType.ToMultipleConsumingConnectionPoints;

            // Structure is already set here because the base constructor runs first. The workspace
            // must be created before the next line, which passes this same instance to the
            // calculator.
            m_demandWorkspace = new EpanetDemandWorkspace { Structure = Structure };
            m_demandZoneCalculator = new EpanetDemandZoneCalculator { Structure = Structure, DemandWorkspace = m_demandWorkspace };
            // Initialize is called only after the editor has been given the project, because the
            // initializer in the previous statement sets CurrentProject first.
            CatchmentEditor = new EpanetDemandZoneEditor { CurrentProject = project };
            CatchmentEditor.Initialize();
            // The dataset behind LoadDemandNodeTableRows, SaveDemandNodeTableRows and
            // ClearDemandNodeTableRows. It shares the same Structure as the other helpers.
            DemandNodeTableRowDataset =
            new EpanetDemandNodeTableRowDataset { Structure = Structure };
        }

        #region IFogCatchmentEngine<IFeature> implementation

        #region Assign to catchments

        /// <summary>
        /// Method for assigning features to a catchment
        /// </summary>
        /// <param name="catchmentGeometry"> Geometry of the catchment to assign features to</param>
        /// <param name="catchmentId"> Id of the catchment to assign features to</param>
        /// <param name="overrideLockedRelationships">
        /// Specifies whether locked relationships should be overriden. Locked relationships
        /// are relationships where the demand zone of a feature remain so despite the catchment that
        /// spatially overlaps it is another. Although, the only way to get a features of this type is to
        /// assign them by editing, not by spatial intersection.
        /// </param>
        public void AssignToCatchment(IGeometry catchmentGeometry, string catchmentId, bool overrideLockedRelationships)
        {
            // Collects the ids of the manholes moved in the first step. The second step matches
            // demand-node rows against this set by node id, not spatially, so a demand-node row
            // follows its manhole only if the manhole itself was moved.
            HashSet<string> hashOfManholesIds = new HashSet<string>();

            #region Assign the manholes

            // Each step sits in its own try block, so an exception skips only the rest of that
            // step. If the manhole step fails partway, the ids collected so far are still used,
            // and the pipes and consumers are still processed.
            try
            {
                IFogElement manholesElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
                // The catchment polygon is projected into the manholes' spatial reference so that
                // the intersect filter compares shapes in one coordinate system.
                IGeometry projectedGeometry = GeometryUtils.Project(GeometryUtils.CreateCopy(catchmentGeometry), manholesElement.ESRISpatialReference);

                IFogField idField = manholesElement.Fields.IDField;
                IFogField demandLockfield = manholesElement.Fields[EpanetStructureConstants.Manholes.LOCK_DEMAND_ZONE];
                IFogField catchmentIdField = manholesElement.Fields[EpanetStructureConstants.Manholes.CATCHMENT_ID];

                string subFields = FOGCursor.MakeFieldsList(manholesElement, true, true, idField.InternalName, demandLockfield.InternalName, catchmentIdField.InternalName);
                // With override on, there is no attribute filter and every intersecting manhole is
                // taken. Otherwise only manholes whose lock is null or 0 are selected. For
                // example, a manhole inside the polygon with lock = 1 keeps its current zone.
                string whereClause = overrideLockedRelationships ? string.Empty : string.Format("({0} IS NULL) OR ({0}={1})", demandLockfield.ESRIName, 0);

                IQueryFilter query = GdbUtils.CreateSpatialFilter(subFields, whereClause, projectedGeometry, manholesElement.Fields.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);

                using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(manholesElement.ESRIFeatureClass, query))
                {
                    // Every selected manhole receives the zone id and has its lock reset to 0, so
                    // later spatial passes may move it again. A manhole with a null id is still
                    // updated but is not added to the set, so its demand-node rows are not moved.
                    foreach (IFeature feature in cursor.Features)
                    {
                        string manholeId = (string)GdbUtils.GetRowValue(feature, idField.ESRIIndex);
                        if (manholeId != null)
                        {
                            hashOfManholesIds.Add(manholeId);
                        }

                        GdbUtils.SetRowValue(feature, catchmentIdField.ESRIIndex, catchmentId);
                        GdbUtils.SetRowValue(feature, demandLockfield.ESRIIndex, 0);
                        cursor.UpdateCurrent();
                    }
                }

                CommonUtils.ReleaseComObjects(query, projectedGeometry);
            }
            catch (Exception)
            {
            }

            #endregion

            #region Assign the demands nodes belonging to the moved manholes

            if (hashOfManholesIds.Count > 0)
            {
                try
                {
                    IFogElement demandNodesElement = Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
                    IFogField manholeIdField = demandNodesElement.Fields[EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID];
                    IFogField catIdField = demandNodesElement.Fields[EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID];
                    // The filter only drops rows without a node id. Membership in the moved set is
                    // tested in memory, so every demand-node row that has an id is read once per
                    // call.
                    IQueryFilter selectQuery = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(demandNodesElement, true, false, manholeIdField.InternalName, catIdField.InternalName), string.Format("{0} IS NOT NULL", manholeIdField.ESRIName));
                    using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(demandNodesElement.ESRITable, selectQuery))
                    {
                        foreach (IRow row in cursor.Rows)
                        {
                            string manholeId = (string)GdbUtils.GetRowValue(row, manholeIdField.ESRIIndex);
                            // The HashSet uses the default ordinal comparer, so the node id must
                            // match the manhole id exactly, including case. Rows of manholes that
                            // were not moved keep their zone.
                            if (hashOfManholesIds.Contains(manholeId))
                            {
                                GdbUtils.SetRowValue(row, catIdField.ESRIIndex, catchmentId);
                                cursor.UpdateCurrent();
                            }
                        }
                    }

                    CommonUtils.ReleaseComObject(selectQuery);
                }
                catch (Exception)
                {
                }
            }

            #endregion

            #region Assign the pipes

            try
            {
                IFogElement pipesElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
                // Pipes are projected separately because the pipes feature class can have a
                // spatial reference different from the manholes'.
                IGeometry pipesProjectedGeometry = GeometryUtils.Project(GeometryUtils.CreateCopy(catchmentGeometry), pipesElement.ESRISpatialReference);

                IFogField pipeDemandZoneLockField = pipesElement.Fields[EpanetStructureConstants.Pipes.DEMAND_ZONE_LOCK];
                IFogField pipeDemandZoneField = pipesElement.Fields[EpanetStructureConstants.Pipes.DEMAND_ZONE];
                string pipeSubFields = FOGCursor.MakeFieldsList(pipesElement, true, true, pipeDemandZoneLockField.InternalName, pipeDemandZoneField.InternalName);
                // Pipes follow the same lock rule as manholes, using the pipe lock field. A null
                // or 0 lock can be reassigned, and override removes the filter entirely.
                string pipeWhereClause = overrideLockedRelationships ? string.Empty : string.Format("({0} IS NULL) OR ({0}={1})", pipeDemandZoneLockField.ESRIName, 0);
                IQueryFilter pipesQuery = GdbUtils.CreateSpatialFilter(pipeSubFields, pipeWhereClause, pipesProjectedGeometry, pipesElement.Fields.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);

                using (FOGCursor pipesCursor = FOGCursor.MakeUpdateCursor(pipesElement.ESRIFeatureClass, pipesQuery))
                {
                    // A single point is created once and reused for every pipe, because QueryPoint
                    // writes the computed location into the point it is given.
                    IPoint pointInMiddle = GeometryUtils.CreatePoint(0.0, 0.0, pipesElement.ESRISpatialReference);

                    foreach (IFeature pipeFeature in pipesCursor.Features)
                    {
                        IPolyline pipeGeom = pipeFeature.ShapeCopy as IPolyline;
                        if (!GeometryUtils.IsNullOrEmpty(pipeGeom))
                        {
                            // A distance of 0.5 with asRatio true gives the point halfway along
                            // the pipe's length. For example, for a 100 m pipe with 60 m inside
                            // the zone, the 50 m mark lies inside and the pipe joins the zone.
                            // With only 40 m inside, the pipe is left unchanged.
                            pipeGeom.QueryPoint(esriSegmentExtension.esriNoExtension, 0.5, true, pointInMiddle);
                            // The intersect filter also returns pipes that merely touch the
                            // polygon. Only those whose midpoint is within it are rewritten; the
                            // rest keep their zone and lock. Empty pipe shapes are skipped.
                            if (!pointInMiddle.IsEmpty && ((IRelationalOperator)pointInMiddle).Within(pipesProjectedGeometry))
                            {
                                GdbUtils.SetRowValue(pipeFeature, pipeDemandZoneField.ESRIIndex, catchmentId);
                                GdbUtils.SetRowValue(pipeFeature, pipeDemandZoneLockField.ESRIIndex, 0);
                                pipesCursor.UpdateCurrent();
                            }
                        }

                        // The shape copy is released on every iteration, whether or not the pipe
                        // was updated.
                        CommonUtils.ReleaseComObject(pipeGeom);
                    }

                    CommonUtils.ReleaseComObject(pointInMiddle);
                }

                CommonUtils.ReleaseComObjects(pipesQuery, pipesProjectedGeometry);
            }
            catch (Exception)
            {
            }

            #endregion

            // Consumers are handled last, by a separate method that projects the original
            // catchment geometry into each consumer element's own spatial reference.
            ReassignConsumerToDemandZone(catchmentId, catchmentGeometry);
        }

        /// <summary>
        /// Method for assigning features to the default catchment
        /// </summary>
        /// <param name="overrideLockedRelationships">
        /// Specifies whether locked relationships should be overriden. Locked relationships
        /// are relationships where the demand zone of a feature remain so despite the catchment that
        /// spatially overlaps it is another. Although, the only way to get a features of this type is to
        /// assign them by editing, not by spatial intersection.
        /// </param>
        private void AssignToDefaultDemandZone(bool overrideLockedRelationships)
        {
            // Moves to MainD every feature that lies outside the union of all zones other than
            // MainD. The union is built once and reused, projected separately for manholes, pipes
            // and each consumer element.
            IFogElement catchment = Structure[StructureConstants.Catchments.ELEMENT_NAME];
            // The filter excludes MainD itself, so the union covers only the regular zones.
            IQueryFilter query = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(catchment, true, true, catchment.Fields.IDFieldName), string.Format("{0}<>'{1}'", catchment.Fields.IDField.ESRIName, MAIN_D_CATCHMENT_ID));
            
            // When no other zone exists, featuressUnion stays null and each step falls back to a
            // plain attribute filter. In that case every feature that is not yet in MainD, and
            // passes the lock rule where one applies, is moved.
            bool hasFeatures = GdbUtils.HasFeatures(catchment.ESRIFeatureClass, query);
            IPolygon featuressUnion = hasFeatures ? GeometryUtils.MakePolygonUnion(catchment.ESRIFeatureClass, query) : null;

            // Ids of the manholes moved to MainD. The demand-node step below uses them in the same
            // way as in AssignToCatchment.
            HashSet<string> hashOfManholesIds = new HashSet<string>();

            #region Assign the manholes

            try
            {
                IFogElement manholesElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogField idField = manholesElement.Fields.IDField;
                IFogField demandLockfield = manholesElement.Fields[EpanetStructureConstants.Manholes.LOCK_DEMAND_ZONE];
                IFogField catchmentIdField = manholesElement.Fields[EpanetStructureConstants.Manholes.CATCHMENT_ID];

                string subFields = FOGCursor.MakeFieldsList(manholesElement, true, true, idField.InternalName, demandLockfield.InternalName, catchmentIdField.InternalName);
                // Rows already in MainD are excluded so they are not rewritten. Rows with a null
                // zone are included.
                string whereClause = string.Format("(({0} IS NULL) OR ({0}<>'{1}'))", catchmentIdField.ESRIName, MAIN_D_CATCHMENT_ID);

                if (!overrideLockedRelationships)
                {
                    // Without override, the lock condition is appended with AND, giving: (zone is
                    // null or not MainD) and (lock is null or 0).
                    whereClause += string.Format(" AND (({0} IS NULL) OR ({0}={1}))", demandLockfield.ESRIName, 0);
                }

                IGeometry projectedGeometry = null;
                IQueryFilter manholesQuery;
                if (hasFeatures)
                {
                    // IGeometry.Project changes the geometry it is called on. Projecting a copy
                    // leaves featuressUnion in its original reference for the pipe and consumer
                    // steps.
                    projectedGeometry = GeometryUtils.CreateCopy<IPolygon>(featuressUnion);
                    projectedGeometry.Project(manholesElement.ESRISpatialReference);

                    // esriSpatialRelRelation takes a DE-9IM pattern. "******T**" requires only the
                    // seventh cell, one geometry's exterior meeting the other's interior, and
                    // leaves the other eight cells unconstrained.
                    manholesQuery = new SpatialFilterClass()
                    {
                        Geometry = projectedGeometry,
                        GeometryField = manholesElement.Fields.ShapeFieldName,
                        SpatialRel = esriSpatialRelEnum.esriSpatialRelRelation,
                        SpatialRelDescription = "******T**",
                        SubFields = subFields,
                        WhereClause = whereClause
                    };
                }
                else
                {
                    // With no other zones, only the attribute filter applies, so every manhole
                    // outside MainD that passes the lock rule moves to MainD.
                    manholesQuery = GdbUtils.CreateQueryFilter(subFields, whereClause);
                }

                using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(manholesElement.ESRIFeatureClass, manholesQuery))
                {
                    foreach (IFeature feature in cursor.Features)
                    {
                        string manholeId = (string)GdbUtils.GetRowValue(feature, idField.ESRIIndex);
                        if (manholeId != null)
                        {
                            hashOfManholesIds.Add(manholeId);
                        }

                        // Each selected manhole gets MainD and has its lock cleared, in the same
                        // way as a regular assignment.
                        GdbUtils.SetRowValue(feature, catchmentIdField.ESRIIndex, MAIN_D_CATCHMENT_ID);
                        GdbUtils.SetRowValue(feature, demandLockfield.ESRIIndex, 0);
                        cursor.UpdateCurrent();
                    }
                }

                CommonUtils.ReleaseComObjects(manholesQuery, projectedGeometry);
            }
            catch (Exception)
            {
            }

            #endregion

            #region Assign the demands nodes belonging to the moved manholes

            if (hashOfManholesIds.Count > 0)
            {
                try
                {
                    IFogElement demandNodesElement = Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
                    IFogField manholeIdField = demandNodesElement.Fields[EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID];
                    IFogField catIdField = demandNodesElement.Fields[EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID];
                    // This filter already excludes rows whose zone is MainD, so those rows are not
                    // visited again. Rows are then matched against the moved manhole ids in
                    // memory.
                    IQueryFilter selectQuery = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(demandNodesElement, true, false, manholeIdField.InternalName, catIdField.InternalName), string.Format("({0} IS NOT NULL) AND (({1} IS NULL) OR ({1}<>'{2}'))", manholeIdField.ESRIName, catIdField.ESRIName, MAIN_D_CATCHMENT_ID));
                    using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(demandNodesElement.ESRITable, selectQuery))
                    {
                        foreach (IRow row in cursor.Rows)
                        {
                            string manholeId = (string)GdbUtils.GetRowValue(row, manholeIdField.ESRIIndex);
                            if (hashOfManholesIds.Contains(manholeId))
                            {
                                GdbUtils.SetRowValue(row, catIdField.ESRIIndex, MAIN_D_CATCHMENT_ID);
                                cursor.UpdateCurrent();
                            }
                        }
                    }

                    CommonUtils.ReleaseComObject(selectQuery);
                }
                catch (Exception)
                {
                }
            }

            #endregion

            #region Assign the pipes

            try
            {
                IFogElement pipesElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
                IFogField pipeDemandZoneLockField = pipesElement.Fields[EpanetStructureConstants.Pipes.DEMAND_ZONE_LOCK];
                IFogField pipeDemandZoneField = pipesElement.Fields[EpanetStructureConstants.Pipes.DEMAND_ZONE];
                
                string pipeSubFields = FOGCursor.MakeFieldsList(pipesElement, true, true, pipeDemandZoneLockField.InternalName, pipeDemandZoneField.InternalName);
                // Pipes use the same zone and lock conditions as manholes, with the pipe lock and
                // demand zone fields.
                string pipeWhereClause = string.Format("(({0} IS NULL) OR ({0}<>'{1}'))", pipeDemandZoneField.ESRIName, MAIN_D_CATCHMENT_ID);
                if (!overrideLockedRelationships)
                {
                    pipeWhereClause += string.Format(" AND (({0} IS NULL) OR ({0}={1}))", pipeDemandZoneLockField.ESRIName, 0);
                }

                IGeometry pipesProjectedGeometry = null;
                IQueryFilter pipesQuery;
                if (hasFeatures)
                {
                    // As with manholes, the union is copied before the in-place projection so the
                    // shared union stays unprojected.
                    pipesProjectedGeometry = GeometryUtils.CreateCopy<IPolygon>(featuressUnion);
                    pipesProjectedGeometry.Project(pipesElement.ESRISpatialReference);

                    pipesQuery = new SpatialFilterClass()
                    {
                        Geometry = pipesProjectedGeometry,
                        GeometryField = pipesElement.Fields.ShapeFieldName,
                        SpatialRel = esriSpatialRelEnum.esriSpatialRelRelation,
                        SpatialRelDescription = "******T**",
                        SubFields = pipeSubFields,
                        WhereClause = pipeWhereClause
                    };
                }
                else
                {
                    pipesQuery = GdbUtils.CreateQueryFilter(pipeSubFields, pipeWhereClause);
                }

                using (FOGCursor pipesCursor = FOGCursor.MakeUpdateCursor(pipesElement.ESRIFeatureClass, pipesQuery))
                {
                    // The scratch point is needed only when there is a union to test against.
                    // Without a union, every selected pipe is moved and no midpoint is computed.
                    IPoint scratch = null;
                    if (hasFeatures)
                    {
                        scratch = GeometryUtils.CreatePoint(0.0, 0.0, pipesElement.ESRISpatialReference);
                    }

                    foreach (IFeature pipeFeature in pipesCursor.Features)
                    {
                        bool witinItsDemandZone = false;
                        if (hasFeatures)
                        {
                            // The midpoint is computed as in AssignToCatchment and written into
                            // the shared scratch point.
                            IPolyline firstGeom = pipeFeature.ShapeCopy as IPolyline;
                            if (!GeometryUtils.IsNullOrEmpty(firstGeom))
                            {
                                firstGeom.QueryPoint(esriSegmentExtension.esriNoExtension, 0.5, true, scratch);
                                // The flag is true when the midpoint is not within the union, that
                                // is, when the pipe's middle lies outside every regular zone. A
                                // pipe with an empty shape keeps false and is left unchanged.
                                witinItsDemandZone = !scratch.IsEmpty && !((IRelationalOperator)scratch).Within(pipesProjectedGeometry);
                            }

                            CommonUtils.ReleaseComObject(firstGeom);
                        }

                        // Example: if a pipe's midpoint falls inside some zone's area, the pipe
                        // keeps its zone even if part of it crosses outside. If there are no
                        // regular zones, every selected pipe goes to MainD and has its lock
                        // cleared.
                        if (!hasFeatures || witinItsDemandZone)
                        {
                            GdbUtils.SetRowValue(pipeFeature, pipeDemandZoneField.ESRIIndex, MAIN_D_CATCHMENT_ID);
                            GdbUtils.SetRowValue(pipeFeature, pipeDemandZoneLockField.ESRIIndex, 0);
                            pipesCursor.UpdateCurrent();
                        }
                    }

                    CommonUtils.ReleaseComObject(scratch);
                }

                CommonUtils.ReleaseComObjects(pipesQuery, pipesProjectedGeometry);
            }
            catch (Exception)
            {
            }

            #endregion

            #region Assign the consumers

            // The three consumer elements are handled in turn. No lock field is read for
            // consumers, so the override flag has no effect on them.
            string[] consumerElementNames = new[] { 
                        EpanetStructureConstants.Populations.ELEMENT_NAME, 
                        EpanetStructureConstants.Industries.ELEMENT_NAME, 
                        EpanetStructureConstants.Meters.ELEMENT_NAME 
            };

            foreach (string elementName in consumerElementNames)
            {
                try
                {
                    IFogElement element = Structure[elementName];
                    // The demand zone field of consumers is looked up by the literal name
                    // "DemandZoneID".
                    IFogField demandZoneIdField = element.Fields["DemandZoneID"];

                    string consumerWhereClause = string.Format("(({0} IS NULL) OR ({0}<>'{1}'))", demandZoneIdField.ESRIName, MAIN_D_CATCHMENT_ID);
                    string consumerSubFields = FOGCursor.MakeFieldsList(element, true, true, demandZoneIdField.InternalName);
                    IGeometry consumerProjectedGeometry = null;
                    IQueryFilter consumerQuery;
                    if (hasFeatures)
                    {
                        consumerProjectedGeometry = GeometryUtils.CreateCopy<IPolygon>(featuressUnion);
                        // Each consumer element gets its own projected copy of the union, released
                        // after that element is done.
                        consumerProjectedGeometry.Project(element.ESRISpatialReference);

                        consumerQuery = new SpatialFilterClass()
                        {
                            Geometry = consumerProjectedGeometry,
                            GeometryField = element.Fields.ShapeFieldName,
                            SpatialRel = esriSpatialRelEnum.esriSpatialRelRelation,
                            SpatialRelDescription = "******T**",
                            SubFields = consumerSubFields,
                            WhereClause = consumerWhereClause
                        };
                    }
                    else
                    {
                        consumerQuery = GdbUtils.CreateQueryFilter(consumerSubFields, consumerWhereClause);
                    }

                    using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(element.ESRIFeatureClass, consumerQuery))
                    {
                        foreach (IFeature feature in cursor.Features)
                        {
                            // Every selected consumer is set to MainD. Consumers have no lock
                            // field, so no lock is reset.
                            GdbUtils.SetRowValue(feature, demandZoneIdField.ESRIIndex, MAIN_D_CATCHMENT_ID);
                            cursor.UpdateCurrent();
                        }
                    }

                    CommonUtils.ReleaseComObjects(consumerQuery, consumerProjectedGeometry);
                }
                catch (Exception)
                {
                }
            }

            #endregion
        }

        #endregion

        #region Catchment information

        /// <summary>
        /// Method for getting the data used to construct a catchment
        /// </summary>
        /// <param name="catchmentFeature"> Polygon division feature </param>
        /// <returns> Catchment construction parameters </returns>
        public override IFogAreaConstructionParameters GetCatchmentParameters(IFeature catchmentFeature)
        {
            // A parameters object is always returned. A null feature gives one with no extra
            // entries, and an empty zone id gives only PatternZoneID.
            IFogAreaConstructionParameters construction = new FogAreaConstructionParameters();
            if (catchmentFeature != null)
            {
                IFogElement catchmentElement = Structure[StructureConstants.Catchments.ELEMENT_NAME];

                // The zone id is read from the face id field of the catchment element. Demand rows
                // are loaded only when this value is non-empty.
                string demandZoneID = (string)GdbUtils.GetRowValue(catchmentFeature, catchmentElement.Fields.FaceIDField.ESRIIndex);
                if (!string.IsNullOrEmpty(demandZoneID))
                {
                    // Entries are stored under fixed string keys. A consumer of these parameters
                    // has to read them back as a list of zone demand rows and as a dictionary of
                    // node rows keyed by node id.
                    construction.OtherParameters.Add("DemandZoneTableRows", LoadDemandZoneTableRows(demandZoneID));
                    Dictionary<string, IList<EpanetDemandNodeTableRow>> demandNodesDictionary = new Dictionary<string, IList<EpanetDemandNodeTableRow>>();

                    IFogElement demandNodesElement = Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
                    // Selects every demand-node row whose zone equals this zone id, using the
                    // common query constructor for the comparison.
                    IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, FogQueryConstructor.FieldEquals(demandNodesElement, EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID, demandZoneID));
                    using (FOGCursor search = FOGCursor.MakeSearchCursor(demandNodesElement.ESRITable, queryFilter, true))
                    {
                        foreach (IRow row in search.Rows)
                        {
                            string demandNodeID = demandNodesElement.GetRowValue<string>(row, EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID);
                            // Rows without a node id are left out of the dictionary.
                            if (!string.IsNullOrEmpty(demandNodeID))
                            {
                                IList<EpanetDemandNodeTableRow> list;
                                // Rows are grouped by node id. For example, two rows for node J1
                                // and one for J2 give two keys with lists of two and one rows.
                                if (!demandNodesDictionary.TryGetValue(demandNodeID, out list))
                                {
                                    demandNodesDictionary[demandNodeID] = list = new List<EpanetDemandNodeTableRow>();
                                }

                                list.Add(new EpanetDemandNodeTableRow(demandNodesElement, row));
                            }
                        }
                    }

                    CommonUtils.ReleaseComObject(queryFilter);
                    construction.OtherParameters["DemandNodeTableRows"] = demandNodesDictionary;
                }
                
                // The pattern zone id is added whenever a feature is given, even when it has no
                // zone id.
                construction.OtherParameters["PatternZoneID"] = catchmentElement.GetRowValue<string>(catchmentFeature, EpanetStructureConstants.Catchments.PATTERN_ZONE_ID);
            }

            return construction;
        }

        #endregion

        #region Delete catchments

        /// <summary>
        /// Override method for deleting a catchment
        /// </summary>
        /// <param name="names">Names of the catchments to delete</param>
        public override void DeleteCatchments(IFOGGroupObjectNamesList names)
        {
            // Wraps any failure in a FogCatchmentException. A null or empty list returns at once.
            try
            {
                if (names == null || names.Count == 0)
                {
                    return;
                }

                // CompleteNames is called when the list is not fully described, because the delete
                // below uses OIDs and DeleteCatchment uses ids.
                if (!names.IsWellDescribed)
                {
                    names.CompleteNames(true, true);
                }

                IFogElement element = Structure[names.ListGroup.GroupName];

                // MainD is removed from the list, so its feature is never deleted here and its
                // references are never moved.
                var foundName = names.Get(MAIN_D_CATCHMENT_ID);
                if(foundName != null)
                {
                    names.Remove(foundName);
                }
                
                // The OIDs of the remaining names form one IN list, so all their features are
                // deleted in a single ClearFeatureClass call before any references are moved.
                string oidsList = FOGCursor.CreateCommaSeparatedList(names, (IFOGObjectName objName) => objName.OID.ToString());
                var queryFilter = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0} IN ({1})", element.Fields.OIDFieldName, oidsList));
                
                GdbUtils.ClearFeatureClass(element.ESRIFeatureClass, queryFilter);
                CommonUtils.ReleaseComObject(queryFilter);

                // Each remaining zone is handled on its own, and every call recalculates MainD.
                // Deleting three zones therefore recalculates MainD three times.
                foreach (IFOGObjectName name in names)
                {
                    DeleteCatchment(name.ID);
                }
            }
            catch (Exception ex)
            {
                throw new FogCatchmentException(FOG.Common.Properties.Resources.CANT_DELETE_CATCHMENT, ex);
            }
        }

        /// <summary>
        /// Method for delete a catchment
        /// </summary>
        /// <param name="catchmentID"> Id of the catchment to delete </param>
        protected void DeleteCatchment(string catchmentID)
        {
            // A null id or MainD is ignored, so the main zone can never be moved into itself.
            if (catchmentID == null || catchmentID == MAIN_D_CATCHMENT_ID)
            {
                return;
            }

            //Manholes
            ChangeCatchmentReferences(catchmentID, MAIN_D_CATCHMENT_ID, StructureConstants.Manholes.ELEMENT_NAME, EpanetStructureConstants.Manholes.CATCHMENT_ID);

            //Pipes
            ChangeCatchmentReferences(catchmentID, MAIN_D_CATCHMENT_ID, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.DEMAND_ZONE);

            //Demand zone table
            IFogElement element = Structure[EpanetStructureConstants.DemandZoneTable.ELEMENT_NAME];
            // The zone's rows in the demand zone table are deleted rather than moved to MainD,
            // unlike the manholes, pipes, demand nodes and consumers around it. The id is
            // quote-escaped before it goes into the clause.
            IQueryFilter query = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0}='{1}'", element.Fields.FindESRIName(EpanetStructureConstants.DemandZoneTable.DEMAND_ZONE_ID), EscapeQueryValue(catchmentID)));
            GdbUtils.ClearTable(element.ESRITable, query);
            CommonUtils.ReleaseComObject(query);

            //Demand nodes
            ChangeCatchmentReferences(catchmentID, MAIN_D_CATCHMENT_ID, EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME, EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID);

            //Consumers
            string[] consumerElementNames = new[] 
                        { 
                            EpanetStructureConstants.Populations.ELEMENT_NAME, 
                            EpanetStructureConstants.Industries.ELEMENT_NAME, 
                            EpanetStructureConstants.Meters.ELEMENT_NAME 
                        };

            foreach (string elementName in consumerElementNames)
            {
                // Consumers are moved through the literal field name "DemandZoneID". MainD is then
                // recalculated, so its totals include the features it has just received.
                ChangeCatchmentReferences(catchmentID, MAIN_D_CATCHMENT_ID, elementName, "DemandZoneID");
            }

            //Update main demand zone
            CalculateCatchment(MAIN_D_CATCHMENT_ID);
        }

        #endregion

        #region Catchments deleted

        /// <summary>
        /// Override method for performing processing after catchments are deleted
        /// </summary>
        /// <param name="deletedNames">Names of the deleted catchments</param>
        public override void OnAfterCatchmentsDeleted(IFOGGroupObjectNamesList deletedNames)
        {
            // Runs after zone features have been deleted. It restores MainD if needed, points the
            // references of the deleted zones to MainD, and recalculates MainD. Failures are
            // wrapped in a FogCatchmentException.
            try
            {
                if (deletedNames == null || deletedNames.Count == 0)
                {
                    return;
                }

                // Called before m_catchmentFeatureClass and m_catchmentElement are read below.
                InitDatabaseMembers();

                IFOGObjectName mainDemandZoneName = deletedNames.Get(MAIN_D_CATCHMENT_ID);
                if (mainDemandZoneName != null)
                {
                    // If MainD was among the deleted zones, a new MainD feature with an empty
                    // polygon is inserted, so the reserved zone exists again before references are
                    // pointed at it.
                    using (FOGCursor inCursor = FOGCursor.MakeInsertCursor(m_catchmentFeatureClass))
                    {
                        IFeatureBuffer insertedFeature = GdbUtils.CreateFeatureBuffer(m_catchmentFeatureClass);

                        GdbUtils.SetRowValue(insertedFeature, m_catchmentElement.Fields.FindESRIIndex(StructureConstants.Catchments.CATCHMENT_ID), MAIN_D_CATCHMENT_ID);
                        insertedFeature.Shape = GeometryUtils.CreateEmptyGeometry(esriGeometryType.esriGeometryPolygon, m_catchmentElement.ESRISpatialReference);
                        inCursor.InsertFeature(insertedFeature);
                    }
                }

                // MainD is mapped to null using a case-insensitive comparison, so the list holds
                // only the other deleted ids. An empty list ends the method after the reinsertion,
                // with nothing moved and no recalculation.
                string elementList = FOGCursor.CreateCommaSeparatedList(deletedNames, (IFOGObjectName objName) => string.Equals(objName.ID, MAIN_D_CATCHMENT_ID, StringComparison.CurrentCultureIgnoreCase) ? null : objName.ID, true);
                if (string.IsNullOrEmpty(elementList))
                {
                    return;
                }

                // Unlike DeleteCatchment, this path re-points the demand zone table rows of the
                // deleted zones to MainD instead of deleting them.
                ChangeCatchmentReferencesToMainD(StructureConstants.Manholes.ELEMENT_NAME, EpanetStructureConstants.Manholes.CATCHMENT_ID, elementList);
                ChangeCatchmentReferencesToMainD(StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.DEMAND_ZONE, elementList);
                ChangeCatchmentReferencesToMainD(EpanetStructureConstants.DemandZoneTable.ELEMENT_NAME, EpanetStructureConstants.DemandZoneTable.DEMAND_ZONE_ID, elementList);
                ChangeCatchmentReferencesToMainD(EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME, EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID, elementList);

                string[] consumerElementNames = new[] 
                        { 
                            EpanetStructureConstants.Populations.ELEMENT_NAME, 
                            EpanetStructureConstants.Industries.ELEMENT_NAME, 
                            EpanetStructureConstants.Meters.ELEMENT_NAME 
                        };

                foreach (string elementName in consumerElementNames)
                {
                    // Consumers are updated through the Consumer.DEMAND_ZONE_ID constant instead
                    // of a literal field name.
                    ChangeCatchmentReferencesToMainD(elementName, EpanetStructureConstants.Consumer.DEMAND_ZONE_ID, elementList);
                }

                // MainD is recalculated once, after every table has been re-pointed.
                CalculateCatchment(MAIN_D_CATCHMENT_ID);
            }
            catch (Exception ex)
            {
                throw new FogCatchmentException(FOG.Common.Properties.Resources.ERROR_DELETING_AFTER_CATCHMENTS, ex);
            }
        }

        /// <summary>
        /// Method for changing an element's demand zone for a set of demand zones
        /// </summary>
        /// <param name="elementName"> Name of the element where to change the demand zones </param>
        /// <param name="demandZoneIdFieldName"> Name of the demand zone in an element</param>
        /// <param name="commaSeparatedCatchmentIds"> Comma separated string of catchment ids </param>
        private void ChangeCatchmentReferencesToMainD(string elementName, string demandZoneIdFieldName, string commaSeparatedCatchmentIds)
        {
            // Rewrites the zone field to MainD in one bulk UpdateSearchedRows call for every row
            // whose zone is in the list. Rows already in MainD are excluded by the where clause. A
            // missing element, or a field with index -1, leaves the table untouched, and
            // exceptions are swallowed.
            try
            {
                IFogElement elementToChange = Structure[elementName];
                if (elementToChange != null)
                {
                    IFogField idField = elementToChange.Fields[demandZoneIdFieldName];
                    if (idField != null && idField.ESRIIndex > -1)
                    {
                        // The list is inserted into the IN clause exactly as given, so it must
                        // already be a valid comma-separated SQL value list.
                        IQueryFilter filter = GdbUtils.CreateQueryFilter(idField.ESRIName, string.Format("({0}<>'{1}') AND ({0} IN ({2}))", idField.ESRIName, MAIN_D_CATCHMENT_ID, commaSeparatedCatchmentIds));
                        ITable table = elementToChange.ESRITable;
                        IRowBuffer rowBuffer = table.CreateRowBuffer();
                        GdbUtils.SetRowValue(rowBuffer, idField.ESRIIndex, MAIN_D_CATCHMENT_ID);
                        table.UpdateSearchedRows(filter, rowBuffer);
                        CommonUtils.ReleaseComObjects(filter, rowBuffer);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        #endregion

        #region Show catchment dialog

        /// <summary>
        /// Method for showing the dialog of a catchment
        /// </summary>
        /// <param name="elementName">Name of the element containing the catchment</param>
        /// <param name="oid">OID of the feature that holds the catchment</param>
        /// <param name="modal">Value indication the form to be show as modal</param>
        public override void ShowCatchment(string elementName, int oid, bool modal)
        {
            try
            {
                // An open catchment form for the same OID is brought to the front instead of
                // opening a second one. The element name is not used to find or build the form.
                FOGEpanetCatchmentForm frm = CommonUtils.FindOpenedForms<FOGEpanetCatchmentForm>(form => form.CatchmentOId == oid).FirstOrDefault();
                if (frm != null)
                {
                    frm.Activate();
                }
                else
                {
                    frm = new FOGEpanetCatchmentForm(CurrentProject, oid, true);

                    if (modal)
                    {
                        // A modal form blocks until closed and is disposed right after. A modeless
                        // form stays open, owned by the application window, and is not disposed
                        // here.
                        frm.ShowDialog(m_appContext.ApplicationWnd);
                        frm.Dispose();
                    }
                    else
                    {
                        frm.Show(m_appContext.ApplicationWnd);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #endregion

        #region Specific inherited methods

        /// <inheritdoc/>
        protected override FogConnectionPointsConstructor CreateConnectionPointsConstructor()
        {
            // Supplies the Epanet constructor of connection points to the base class, sharing this
            // engine's Structure.
            return new EpanetConnectionPointsConstructor { Structure = Structure };
        }
        
        /// <inheritdoc/>
        protected bool DeleteConnectionPointsInternal(IFOGGroupObjectNamesList conPointNames)
        {
            // Disallows demand on the deleted manholes and removes their demand-node rows, then
            // disallows demand on the selected pipes and on pipes touching those manholes, and
            // finally recalculates the affected zones. It returns false on any exception and true
            // otherwise, with earlier writes kept.
            try
            {
                if(conPointNames != null)
                {
                    if (conPointNames.Count > 0)
                    {
                        // Disallow demands on the deleted manholes
                        Dictionary<string, object> allocatedDemandNodeIds = new Dictionary<string, object>();

                        IFogElement manholesElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
                        IFogField manholeIdField = manholesElement.Fields.IDField;
                        IFogField demandAllowedField = manholesElement.Fields[EpanetStructureConstants.Manholes.DEMAND_ALLOWED];
                        IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(
                            FOGCursor.MakeFieldsList(manholesElement, true, false, manholeIdField.InternalName, demandAllowedField.InternalName),
                            string.Format("({0} IS NOT NULL) AND ({1}<>0)", manholeIdField.ESRIName, demandAllowedField.ESRIName));

                        // Reads only manholes with an id and demand allowed set to nonzero.
                        // Whether a manhole was deleted is tested per row against the name list.
                        using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(manholesElement.ESRITable, queryFilter))
                        {
                            IFogObjectGroup group = manholesElement.FogObjectGroup;
                            foreach (IRow row in cursor.Rows)
                            {
                                string manholeId = (string)GdbUtils.GetRowValue(row, manholeIdField.ESRIIndex);
                                if (conPointNames.Get(manholeId) != null)
                                {
                                    // If the manhole object has already been requested in its
                                    // object group, the flag is cleared through that object and
                                    // stored. Otherwise the row is written directly and its id is
                                    // queued. Only manholes changed through the row path have
                                    // their demand-node rows deleted below.
                                    IFogObject obj = group.FindObjectAmongAlreadyRequested(manholeId);
                                    if (obj != null)
                                    {
                                        if (Convert.ToBoolean(obj.GetValue(demandAllowedField.InternalName)))
                                        {
                                            obj.SetValue(demandAllowedField.InternalName, false);
                                            obj.Store();
                                        }
                                    }
                                    else
                                    {
                                        GdbUtils.SetRowValue(row, demandAllowedField.ESRIIndex, false);
                                        cursor.UpdateCurrent();

                                        // The dictionary serves as a set of ids; its values are
                                        // not used.
                                        allocatedDemandNodeIds[manholeId] = null;
                                    }
                                }
                            }
                        }

                        CommonUtils.ReleaseComObject(queryFilter);

                        // Delete the demand node rows of those manholes
                        if (allocatedDemandNodeIds.Count > 0)
                        {
                            IFogElement demandNodesElement = Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
                            IFogField demandNodeIdField = demandNodesElement.Fields[EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID];
                            IQueryFilter demandNodesQuery = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0} IS NOT NULL", demandNodeIdField.ESRIName));

                            // Every demand-node row with an id is scanned, and rows whose id is in
                            // the queued set are deleted.
                            using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(demandNodesElement.ESRITable, demandNodesQuery))
                            {
                                foreach (IRow row in cursor.Rows)
                                {
                                    string demandNodeId = (string)GdbUtils.GetRowValue(row, demandNodeIdField.ESRIIndex);
                                    if (allocatedDemandNodeIds.ContainsKey(demandNodeId))
                                    {
                                        cursor.DeleteCurrent();
                                    }
                                }
                            }

                            CommonUtils.ReleaseComObject(demandNodesQuery);
                        }
                    }

                    // Disallow demands on the selected pipes and on the pipes connected to the manholes
                    IFogElement pipesElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
                    // The pipe step, including the zone recalculation at its end, runs when some
                    // pipes are selected in the layer or some manholes were given.
                    HashSet<int> selectedPipesOids = new HashSet<int>(CartoUtils.GetSelectedOids(pipesElement.ESRIFeatureLayer));
                    if (selectedPipesOids.Count > 0 || conPointNames.Count > 0)
                    {
                        // Only pipes that have both end manhole ids and demand allowed set to
                        // nonzero are read.
                        IFogField fromManholeField = pipesElement.Fields[StructureConstants.Pipes.FROM_MANHOLE_ID];
                        IFogField toManholeField = pipesElement.Fields[StructureConstants.Pipes.TO_MANHOLE_ID];
                        IFogField demandAllowedField = pipesElement.Fields[EpanetStructureConstants.Pipes.DEMAND_ALLOWED];
                        IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(
                            FOGCursor.MakeFieldsList(pipesElement, true, false, demandAllowedField.InternalName, fromManholeField.InternalName, toManholeField.InternalName),
                            string.Format("({0} IS NOT NULL) AND ({1} IS NOT NULL) AND ({2}<>0)", fromManholeField.ESRIName, toManholeField.ESRIName, demandAllowedField.ESRIName));

                        using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(pipesElement.ESRITable, queryFilter))
                        {
                            IFogObjectGroup group = pipesElement.FogObjectGroup;
                            foreach (IRow row in cursor.Rows)
                            {
                                string fromManholeId = (string)GdbUtils.GetRowValue(row, fromManholeField.ESRIIndex);
                                string toManholeId = (string)GdbUtils.GetRowValue(row, toManholeField.ESRIIndex);

                                // A pipe qualifies if it is selected in the layer or either of its
                                // ends is a deleted manhole. For example, a pipe from A to B with
                                // A deleted is disallowed.
                                if (selectedPipesOids.Contains(row.OID) || conPointNames.Get(fromManholeId) != null || conPointNames.Get(toManholeId) != null)
                                {
                                    // As with manholes, an object already requested in the group
                                    // is updated through the object and stored, here found by OID.
                                    // Otherwise the row itself is written.
                                    IFogObject obj = group.FindObjectAmongAlreadyRequested(row.OID);
                                    if (obj != null)
                                    {
                                        if (Convert.ToBoolean(obj.GetValue(demandAllowedField.InternalName)))
                                        {
                                            obj.SetValue(demandAllowedField.InternalName, false);
                                            obj.Store();
                                        }
                                    }
                                    else
                                    {
                                        GdbUtils.SetRowValue(row, demandAllowedField.ESRIIndex, false);
                                        cursor.UpdateCurrent();
                                    }
                                }
                            }
                        }

                        CommonUtils.ReleaseComObject(queryFilter);

                        // Now calculate the demand zones of the manholes
                        string commaList = FOGCursor.CreateCommaSeparatedList(conPointNames, (IFOGObjectName objName) => objName.ID, true);
                        // With no manhole ids in the list, no zone is recalculated.
                        if (commaList.Length > 0)
                        {
                            IFogElement manholes = Structure[StructureConstants.Manholes.ELEMENT_NAME];
                            IFogField manholeIdField = manholes.Fields.IDField;
                            IFogField catchmentIdField = manholes.Fields[EpanetStructureConstants.Manholes.CATCHMENT_ID];

                            // Collects the distinct, non-null zone ids of the listed manholes.
                            // Each zone is recalculated separately, and a failure in one does not
                            // stop the others.
                            IQueryFilter manholesQuery = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(manholes, true, false, manholeIdField.InternalName, catchmentIdField.InternalName), string.Format("({0} IS NOT NULL) AND ({1} IN ({2}))", catchmentIdField.ESRIName, manholeIdField.ESRIName, commaList));
                            ICollection<string> catchmentIds = GdbUtils.GetUniqueValues<string>(manholes.ESRITable, manholesQuery, catchmentIdField.ESRIIndex);
                            CommonUtils.ReleaseComObject(manholesQuery);

                            if (catchmentIds != null)
                            {
                                foreach (string catchmentId in catchmentIds)
                                {
                                    try
                                    {
                                        CalculateCatchment(catchmentId);
                                    }
                                    catch { }
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc/>
        public override void OnAfterConnectionPointsDeleted(IFOGGroupObjectNamesList deletedNames)
        {
            // The base handling runs first, then the Epanet handling. The boolean returned by
            // DeleteConnectionPointsInternal is discarded, and exceptions are wrapped in a
            // FogCatchmentException.
            try
            {
                if (deletedNames != null)
                {
                    if (deletedNames.Count > 0)
                    {
                        base.OnAfterConnectionPointsDeleted(deletedNames);
                        DeleteConnectionPointsInternal(deletedNames);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new FogCatchmentException(FOG.Common.Properties.Resources.ERROR_DELETING_AFTER_CONNECTION_POINTS, ex);
            }
        }

        /// <inheritdoc/>
        public override void AutomaticAssign()
        {
            // Called before m_catchmentElement and m_connectionPointElement are read for their
            // selections.
            InitDatabaseMembers();

            // Consumers count as selected if any one of the population, industry or meter elements
            // has a selection.
            bool consumersAreSelected = Structure[EpanetStructureConstants.Populations.ELEMENT_NAME].IsExistSelection
                || Structure[EpanetStructureConstants.Industries.ELEMENT_NAME].IsExistSelection
                || Structure[EpanetStructureConstants.Meters.ELEMENT_NAME].IsExistSelection;

            // These flags tell the dialog which "selected only" choices the current selections
            // allow. The same object is passed on once the dialog closes with OK.
            var assignmentParameters = new EpanetAssignmentParameters
            {
                CanUseSelectedDemandZones = m_catchmentElement.IsExistSelection,
                CanUseSelectedConnectionPoints = m_connectionPointElement.IsExistSelection,
                CanUseSelectedConsumers = consumersAreSelected
            };

            // The dialog is disposed by the using block. Any result other than OK leaves the data
            // unchanged.
            using (var automaticAssignDialog = new FOGEpanetAutomaticAssignDialog(m_extension, assignmentParameters))
            {
                if (automaticAssignDialog.ShowDialog(m_appContext.ApplicationWnd) == DialogResult.OK)
                {
                    AutomaticAssign(assignmentParameters);
                }
            }
        }

        /// <summary>
        /// Performs the automatic assignment operation chosen in the parameters inside an edit operation
        /// </summary>
        /// <param name="parameters">Parameters of the automatic assignment</param>
        /// <exception cref="ArgumentNullException"></exception>
        public void AutomaticAssign(EpanetAssignmentParameters parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // All writes below happen in one edit operation, so a chosen action is undone as a
            // single step.
            FogWorkspaceEditingOperation editOperation = FogWorkspaceEditingOperation.Create(Structure.Workspace);
            try
            {
                editOperation.StartEditing();

                // The catchment members are refreshed inside the edit operation before the chosen
                // action runs.
                m_catchmentElement = Structure[StructureConstants.Catchments.ELEMENT_NAME];
                m_catchmentFeatureClass = m_catchmentElement.ESRIFeatureClass;
                m_catchmentFeatureLayer = m_catchmentElement.ESRIFeatureLayer;

                // Only the first flag that is set is acted on, checked in the order reassign,
                // allocate, transfer, reset. Each branch stops editing under its own undo label.
                if (parameters.ReassignFeaturesToDemandZones)
                {
                    ReassignFeaturesToDemandZones(parameters.Reassign);
                    editOperation.StopEditing(Resources.AUTOMATIC_CATCHMENT_ASSIGN);
                }
                else if (parameters.AllocateDemandNodesToConsumers)
                {
                    AllocateDemandNodes(parameters.Allocate);
                    editOperation.StopEditing(Resources.UNDO_REDO_ALLOCATE_DEMAND_NODE);
                }
                else if (parameters.TransferDemandsToDemandNodes)
                {
                    TransferDemandValues(parameters.Transfer);
                    editOperation.StopEditing(Resources.UNDO_REDO_TRANSFER_DEMAND_VALUES);
                }
                else if (parameters.ResetAllocatedDemands)
                {
                    ResetAllocatedDemands(parameters.Reset);
                    editOperation.StopEditing(Resources.UNDO_REDO_RESET_ALLOCATED_DEMANDS);
                }
                else
                {
                    // This exception is caught below, which aborts the edit operation and
                    // rethrows.
                    throw new InvalidOperationException("No assignment operation performed");
                }
            }
            catch (Exception)
            {
                // Any failure, including the one above, aborts the edit operation before being
                // rethrown.
                editOperation.AbortEditing();
                throw;
            }
        }

        /// <summary>
        /// Method for reassigning assigned features to new demand zones (catchments)
        /// </summary>
        /// <param name="parameters">
        /// Parameters for the automatic assignment of features to other demand zones
        /// </param>
        private void ReassignFeaturesToDemandZones(ReassignFeaturesToDemandZoneParameters parameters)
        {
            // Runs AssignToCatchment for each zone, then AssignToDefaultDemandZone. The default
            // pass comes last so that whatever lies outside all regular zones ends in MainD.
            var overrideLockedRelationships = parameters.OverrideLockedRelationships;
            var selectedDemandZonesOnly = parameters.SelectedDemandZonesOnly;
            IFogElement catchment = Structure[StructureConstants.Catchments.ELEMENT_NAME];
            string subfields = FOGCursor.MakeFieldsList(catchment, true, true, catchment.Fields.IDFieldName);
            IQueryFilter query = GdbUtils.CreateQueryFilter(subfields, string.Empty);

            // The cursor is opened on the layer so that the selected-only option can use the
            // layer's selection.
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(catchment.ESRIFeatureLayer, query, true, selectedDemandZonesOnly ? CursorOptions.OnlySelectedFeatures : CursorOptions.None))
            {
                foreach (IFeature feature in cursor.Features)
                {
                    string catchmentId = (string)GdbUtils.GetRowValue(feature, catchment.Fields.IDField.ESRIIndex);
                    // ShapeCopy hands over a copy of the zone's polygon, and each zone's id and
                    // polygon are passed together.
                    AssignToCatchment(feature.ShapeCopy, catchmentId, overrideLockedRelationships);
                }
            }

            CommonUtils.ReleaseComObject(query);
            // The default pass runs over the union of all regular zones, even when only the
            // selected zones were assigned above.
            AssignToDefaultDemandZone(overrideLockedRelationships);
        }

        /// <summary>
        /// Method for allocating demands
        /// </summary>
        /// <param name="parameters">
        /// Parameters for allocating demand nodes to consumers
        /// </param>
        private void AllocateDemandNodes(AllocateDemandNodesToConsumersParameters parameters)
        {
            // A progress dialog and a wait cursor are shown during allocation. The finally block
            // hides and releases them even if allocation throws.
            ArcMapProgressDialogProgressBar progressBar = new ArcMapProgressDialogProgressBar(m_appContext.Application.hWnd);
            IMouseCursor mouseCursor = m_appContext.GetMouseCursor(MouseCursorType.ProgrammedWait);

            try
            {
                EpanetConsumerAssigner assigner = new EpanetConsumerAssigner { Structure = Structure, ProgressBar = progressBar };
                assigner.AllocateDemandNodes(parameters);
            }
            finally
            {
                progressBar.Hide();
                CommonUtils.ReleaseComObject(mouseCursor);
            }
        }

        /// <summary>
        /// Method for transfering demands to demand nodes
        /// </summary>
        /// <param name="parameters">
        /// Parameters for the transfer of demand values to demand nodes
        /// </param>
        private void TransferDemandValues(TransferDemandsToDemandNodesParameters parameters)
        {
            // The transferer records consumers whose assignment proved invalid during the
            // transfer.
            EpanetDemandValuesTransferer transferer = new EpanetDemandValuesTransferer { Structure = Structure };
            transferer.TransferDemandValues(parameters);
            if (transferer.InvalidlyAssignedConsumers.Count > 0)
            {
                // The index filter keeps items 0 through 10, so at most eleven ids are listed. For
                // example, 15 invalid consumers give a message naming the first 11.
                string invalidlyAssignedConsumerList = string.Join(",", transferer.InvalidlyAssignedConsumers.Where((item, index) => (index <= 10)).ToArray());
                m_appContext.ShowInfoMessage(string.Format(Resources.INVALID_ASSIGNMENTS_DURING_TRANSFER_TEMPLATE, invalidlyAssignedConsumerList));
            }
        }

        /// <summary>
        /// Resets allocated demands through a resetter that shares this engine's Structure and gets
        /// the engine itself as CatchmentEngine.
        /// </summary>
        private void ResetAllocatedDemands(ResetAllocatedDemandsParameters parameters)
        {
            DemandAllocationResetter resetter = new DemandAllocationResetter
            {
                Structure = Structure,
                CatchmentEngine = this
            };

            resetter.ResetAllocatedDemands(parameters);
        }

        /// <inheritdoc/>
        public override void Calculate()
        {
            // Recalculates every zone inside one edit operation, so the whole recalculation is one
            // undo step. A failure aborts it and rethrows.
            FogWorkspaceEditingOperation operation = null;
            try
            {
                operation = FogWorkspaceEditingOperation.Create(Structure.Workspace);
                operation.StartEditing();

                IFogElement catchmentElement = Structure[StructureConstants.Catchments.ELEMENT_NAME];
                // A null filter reads the id of every catchment row. A null or empty result still
                // stops the edit with its label.
                IList<string> catchmentIds = GdbUtils.GetValuesFromTable<string>(catchmentElement.ESRITable, null, catchmentElement.Fields.IDField.ESRIIndex, true);
                if (catchmentIds != null && catchmentIds.Count > 0)
                {
                    foreach (string cathmentId in catchmentIds)
                    {
                        CalculateCatchment(cathmentId);
                    }

                    catchmentIds.Clear();
                }

                operation.StopEditing(Resources.DEMAND_ZONE_CALCULATION);
            }
            catch (Exception)
            {
                operation.AbortEditing();
                throw;
            }
        }

        /// <summary>
        /// Demand zones take no calculation parameters: every zone is calculated.
        /// </summary>
        public override void Calculate(ISimpleParametersDictionary parameters)
        {
            // The parameters are ignored, and every zone is recalculated as in Calculate().
            Calculate();
        }

        /// <inheritdoc/>
        public void CalculateCatchment(string catchmentId)
        {
            // Zone calculation is delegated to the calculator created in the constructor.
            m_demandZoneCalculator.CalculateCatchment(catchmentId);
        }

        /// <inheritdoc/>
        public IList<EpanetDemandTypeRow> LoadDemandTypeRows()
        {
            // Returns a list of demand types, or null if the table cannot be read at all. A row
            // that fails conversion is left out, and the rest are still returned.
            try
            {
                List<EpanetDemandTypeRow> list = new List<EpanetDemandTypeRow>();
                IFogElement element = Structure[EpanetStructureConstants.DemandTypes.ELEMENT_NAME];
                using (FOGCursor cursor = FOGCursor.MakeSearchCursor(element.ESRITable, null, true))
                {
                    int demandTypeIDIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandTypes.DEMAND_TYPE_ID);
                    int demandGroupIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandTypes.DEMAND_GROUP);
                    int commentIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandTypes.COMMENT);

                    foreach (IRow row in cursor.Rows)
                    {
                        try
                        {
                            // A demand group that cannot be converted falls back to the default
                            // EpanetDemandGroup value instead of dropping the row.
                            EpanetDemandTypeRow item = new EpanetDemandTypeRow
                            {
                                OID = row.OID,
                                DemandGroup = FogValuesConverter.ToEnum<EpanetDemandGroup>(GdbUtils.GetRowValue(row, demandGroupIndex), default(EpanetDemandGroup)),
                                DemandTypeID = (string)GdbUtils.GetRowValue(row, demandTypeIDIndex),
                                Comment = (string)GdbUtils.GetRowValue(row, commentIndex),
                            };
                            
                            list.Add(item);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                return list;
            }
            catch (Exception) { }

            return null;
        }
        
        /// <inheritdoc/>
        public void SaveDemandTypeRows(IList<EpanetDemandTypeRow> demandTypeRows, bool useEditOperation)
        {
            // A null list does nothing. The caller's list is modified in place: deleted rows are
            // removed and new rows receive their OIDs.
            if (demandTypeRows == null)
            {
                return;
            }

            IFogElement element = Structure[EpanetStructureConstants.DemandTypes.ELEMENT_NAME];
            ITable table = element.ESRITable;
            if (table != null)
            {
                // An edit operation is created only when requested. Otherwise the caller is
                // expected to supply the edit session.
                FogWorkspaceEditingOperation operation = null;

                try
                {
                    if (useEditOperation)
                    {
                        operation = FogWorkspaceEditingOperation.Create(Structure.Workspace);
                        operation.StartEditing();
                    }

                    // Delete demand type rows
                    string deletedRows = FOGCursor.CreateCommaSeparatedList(demandTypeRows, (EpanetDemandTypeRow demTypeRow) => demTypeRow.Deleted && demTypeRow.OID > -1 ? demTypeRow.DemandTypeID : null, true);
                    // The type ids of stored rows marked deleted are captured in deletedRows
                    // before those rows leave the list, because the cascade at the end needs them.
                    // Rows marked deleted that were never stored (OID -1) are dropped without any
                    // table call.
                    List<EpanetDemandTypeRow> rowThatWereStoredAndAreNowDeleted = demandTypeRows.Where(demTypeRow => demTypeRow.OID > -1 && demTypeRow.Deleted).ToList();
                    if (rowThatWereStoredAndAreNowDeleted.Any())
                    {
                        // The stored rows are deleted by OID in a single clear.
                        IQueryFilter query = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0} IN ({1})", element.Fields.OIDFieldName, FOGCursor.CreateCommaSeparatedList(rowThatWereStoredAndAreNowDeleted, (EpanetDemandTypeRow demTypeRow) => demTypeRow.OID.ToString())));
                        GdbUtils.ClearTable(element.ESRITable, query);
                        CommonUtils.ReleaseComObject(query);
                    }

                    // Deleted rows are removed from the caller's list: a List uses RemoveAll, and
                    // other mutable lists use the index loop. A read-only list keeps them, but
                    // every step below filters on !Deleted.
                    if (demandTypeRows is List<EpanetDemandTypeRow>)
                    {
                        ((List<EpanetDemandTypeRow>)demandTypeRows).RemoveAll(demTypeRow => demTypeRow.Deleted);
                    }
                    else if (!demandTypeRows.IsReadOnly)
                    {
                        for (int index = 0; index < demandTypeRows.Count; index++)
                        {
                            if (demandTypeRows[index].Deleted)
                            {
                                // The index is decremented after a removal so the item that
                                // shifted into this slot is checked next. For [a(deleted),
                                // b(deleted), c], both a and b are removed and c stays.
                                demandTypeRows.RemoveAt(index--);
                            }
                        }
                    }

                    int demandTypeIDIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandTypes.DEMAND_TYPE_ID);
                    int demandGroupIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandTypes.DEMAND_GROUP);
                    int commentIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandTypes.COMMENT);

                    // Modified demand type rows
                    IEnumerable<EpanetDemandTypeRow> modifiedDemandTypeRows = demandTypeRows.Where(demTypeRow => demTypeRow.OID > -1 && !demTypeRow.Deleted && demTypeRow.Changed);
                    // Changed rows are keyed by OID. When two rows share an OID, the first one
                    // wins.
                    Dictionary<int, EpanetDemandTypeRow> dictionaryByOID = new Dictionary<int, EpanetDemandTypeRow>();
                    foreach (EpanetDemandTypeRow demTypeRow in modifiedDemandTypeRows)
                    {
                        if (demTypeRow != null && !dictionaryByOID.ContainsKey(demTypeRow.OID))
                        {
                            dictionaryByOID.Add(demTypeRow.OID, demTypeRow);
                        }
                    }

                    if (dictionaryByOID.Count > 0)
                    {
                        // Update demand type rows
                        EpanetDemandTypeRow changedDemandTypeRow;
                        // A null filter scans the whole table. Only rows whose OID is in the
                        // dictionary are rewritten, and each row object has its status reset after
                        // the write.
                        using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(table, null))
                        {
                            foreach (IRow row in cursor.Rows)
                            {
                                if (dictionaryByOID.TryGetValue(row.OID, out changedDemandTypeRow))
                                {
                                    GdbUtils.SetRowValue(row, demandGroupIndex, changedDemandTypeRow.DemandGroup);
                                    GdbUtils.SetRowValue(row, demandTypeIDIndex, changedDemandTypeRow.DemandTypeID);
                                    GdbUtils.SetRowValue(row, commentIndex, changedDemandTypeRow.Comment);
                                    cursor.UpdateCurrent();
                                    changedDemandTypeRow.ResetRowStatus();
                                }
                            }
                        }
                    }

                    // An OID below 0 marks a row not yet stored. InsertRow returns the new OID,
                    // which is written back so the next save updates the row instead of inserting
                    // it again.
                    IList<EpanetDemandTypeRow> demTypeRows = demandTypeRows.Where(demTypeRow => demTypeRow.OID < 0 && !demTypeRow.Deleted).ToList();
                    if (demTypeRows.Any())
                    {
                        // Insert demand type rows
                        using (FOGCursor cursor = FOGCursor.MakeInsertCursor(table, true))
                        {
                            IRowBuffer rowBuffer = GdbUtils.CreateRowBuffer(table);

                            foreach (EpanetDemandTypeRow newDemandTypeRow in demTypeRows)
                            {
                                GdbUtils.SetRowValue(rowBuffer, demandTypeIDIndex, newDemandTypeRow.DemandTypeID);
                                GdbUtils.SetRowValue(rowBuffer, demandGroupIndex, newDemandTypeRow.DemandGroup);
                                GdbUtils.SetRowValue(rowBuffer, commentIndex, newDemandTypeRow.Comment);
                                newDemandTypeRow.OID = cursor.InsertRow(rowBuffer);
                                newDemandTypeRow.ResetRowStatus();
                            }

                            CommonUtils.ReleaseComObject(rowBuffer);
                        }
                    }

                    // The cascade runs only when stored types were deleted. It removes zone and
                    // node demand rows of those types, plus rows with a null type.
                    if (deletedRows.Length > 0)
                    {
                        ISet<string> changedCatchmentIds = new HashSet<string>();
                        
                        // Delete the demand zone rows of the deleted demand types
                        IFogElement demandZoneElement = Structure[EpanetStructureConstants.DemandZoneTable.ELEMENT_NAME];
                        IFogField demandTypeField = demandZoneElement.Fields[EpanetStructureConstants.DemandZoneTable.DEMAND_TYPE];
                        IFogField demandZoneIdField = demandZoneElement.Fields[EpanetStructureConstants.DemandZoneTable.DEMAND_ZONE_ID];
                        // Rows with a null demand type are deleted together with rows whose type
                        // is in the deleted list.
                        IQueryFilter queryDemZons = GdbUtils.CreateQueryFilter(string.Empty, string.Format("({0} IS NULL) OR ({0} IN ({1}))", demandTypeField.ESRIName, deletedRows));

                        using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(demandZoneElement.ESRITable, queryDemZons))
                        {
                            foreach (IRow row in cursor.Rows)
                            {
                                string catId = (string)GdbUtils.GetRowValue(row, demandZoneIdField.ESRIIndex);
                                if (catId != null)
                                {
                                    changedCatchmentIds.Add(catId);
                                }
                                // The zone id is recorded before the row is deleted so that its
                                // zone can be recalculated afterwards.
                                cursor.DeleteCurrent();
                            }
                        }

                        CommonUtils.ReleaseComObject(queryDemZons);

                        // Remove demand nodes too
                        IFogElement demandNodesElement = Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
                        IFogField demandTypeIdField = demandNodesElement.Fields[EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE];
                        IFogField demandNodeZoneIdField = demandNodesElement.Fields[EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID];
                        // Demand-node rows use the same rule as zone rows: the deleted types, or a
                        // null type.
                        IQueryFilter demandNodesQuery = GdbUtils.CreateQueryFilter(string.Empty, string.Format("({0} IS NULL) OR ({0} IN ({1}))", demandTypeIdField.ESRIName, deletedRows));

                        using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(demandNodesElement.ESRITable, demandNodesQuery))
                        {
                            foreach (IRow row in cursor.Rows)
                            {
                                string catId = (string)GdbUtils.GetRowValue(row, demandNodeZoneIdField.ESRIIndex);
                                if (catId != null)
                                {
                                    changedCatchmentIds.Add(catId);
                                }
                                cursor.DeleteCurrent();
                            }
                        }

                        CommonUtils.ReleaseComObject(demandNodesQuery);

                        // The set holds each affected zone once, so a zone is recalculated once
                        // even if it lost several rows.
                        foreach (string cathmentId in changedCatchmentIds)
                        {
                            this.CalculateCatchment(cathmentId);
                        }
                    }

                    if (useEditOperation)
                    {
                        // The edit operation is stopped only when this method started it.
                        operation.StopEditing(Resources.MESSAGE_CATCHMENT_CHANGING_DEMAND_TYPES);
                    }
                }
                catch (Exception)
                {
                    //If useEditOperation is false the operation is null
                    if (useEditOperation && operation != null)
                    {
                        // The abort runs only when this method created the operation; the
                        // exception is always rethrown.
                        operation.AbortEditing();
                    }
                    throw;
                }
            }
        }

        /// <inheritdoc/>
        public IList<EpanetDemandZoneTableRow> LoadDemandZoneTableRows(string catchmentId)
        {
            // Returns an empty list, never null, when there are no known demand types or no rows.
            // The zone id is quote-escaped, and rows with a null type are excluded by the query.
            List<EpanetDemandZoneTableRow> demandRows = new List<EpanetDemandZoneTableRow>();
            IDictionary<string, EpanetDemandGroup> dictionary = m_demandWorkspace.GetDemandTypes();
            if (dictionary != null && dictionary.Count > 0)
            {
                IFogElement element = Structure[EpanetStructureConstants.DemandZoneTable.ELEMENT_NAME];
                IQueryFilter query = GdbUtils.CreateQueryFilter(string.Empty, string.Format("({0}='{1}') AND ({2} IS NOT NULL)",
                    element.Fields.FindESRIName(EpanetStructureConstants.DemandZoneTable.DEMAND_ZONE_ID),
                    EscapeQueryValue(catchmentId),
                    element.Fields.FindESRIName(EpanetStructureConstants.DemandZoneTable.DEMAND_TYPE)));

                using (FOGCursor cursorZone = FOGCursor.MakeSearchCursor(element.ESRITable, query, true))
                {
                    int demandZoneIdIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DEMAND_ZONE_ID);
                    int demandTypeIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DEMAND_TYPE);
                    int demandIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DEMAND);
                    int demandTypeCoeffIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DEMAND_COEFF);
                    int demandAdjustedIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.AJUSTED_DEMAND);
                    int patternIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DISTRIBUTION_PATTERN_ID);
                    int methodIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DISTRIBUTION_METHOD);

                    foreach (IRow row in cursorZone.Rows)
                    {
                        string demandType = (string)GdbUtils.GetRowValue(row, demandTypeIndex);
                        EpanetDemandGroup demandGroup;
                        // Rows whose type is missing from the known demand types are left out of
                        // the result.
                        if (dictionary.TryGetValue(demandType, out demandGroup))
                        {
                            // IsAllocatedOrUser is true for every group except Distributed, so
                            // only distributed rows are treated as spread over nodes by
                            // DistributeDemands.
                            EpanetDemandZoneTableRow demRow = new EpanetDemandZoneTableRow
                            {
                                OID = row.OID,
                                DemandZoneID = (string)GdbUtils.GetRowValue(row, demandZoneIdIndex),
                                DemandType = demandType,
                                Demand = Convert.ToDouble(GdbUtils.GetRowValue(row, demandIndex)),
                                DemandTypeCoefficient = Convert.ToDouble(GdbUtils.GetRowValue(row, demandTypeCoeffIndex)),
                                DemandAdjusted = Convert.ToDouble(GdbUtils.GetRowValue(row, demandAdjustedIndex)),
                                DistributedDemandPattern = (string)GdbUtils.GetRowValue(row, patternIndex),
                                DistributedDemandMethod = FogValuesConverter.ToEnum(GdbUtils.GetRowValue(row, methodIndex), EpanetDemandDistributionMethod.Zero),
                                IsAllocatedOrUser = !(demandGroup == EpanetDemandGroup.Distributed)
                            };

                            demandRows.Add(demRow);
                        }
                    }
                }

                CommonUtils.ReleaseComObject(query);
            }

            return demandRows;
        }

        /// <inheritdoc/>
        public void SaveDemandZoneTableRows(string catchmentId, IList<EpanetDemandZoneTableRow> demandRows, bool useEditOperation)
        {
            // Applies the row states of one zone to the table: stored rows marked deleted are
            // removed, stored changed rows are updated, and new rows are inserted. A null list
            // does nothing.
            if (demandRows == null)
            {
                return;
            }

            IFogElement element = Structure[EpanetStructureConstants.DemandZoneTable.ELEMENT_NAME];
            ITable table = element.ESRITable;
            if (table != null)
            {
                FogWorkspaceEditingOperation operation = null;

                try
                {
                    if (useEditOperation)
                    {
                        operation = FogWorkspaceEditingOperation.Create(Structure.Workspace);
                        operation.StartEditing();
                    }

                    IFogField demandZoneIDField = element.Fields[EpanetStructureConstants.DemandZoneTable.DEMAND_ZONE_ID];

                    // Delete rows
                    List<EpanetDemandZoneTableRow> rowThatWereStoredAndAreNowDeleted = demandRows.Where(demZoneTableRow => demZoneTableRow.OID > -1 && demZoneTableRow.Deleted).ToList();
                    if (rowThatWereStoredAndAreNowDeleted.Any())
                    {
                        // Deletion is restricted to this zone's id as well as the OIDs, so an OID
                        // from another zone is not removed through this call.
                        IQueryFilter queryDel = GdbUtils.CreateQueryFilter(string.Empty, string.Format("({0}='{1}') AND ({2} IN ({3}))", demandZoneIDField.ESRIName, EscapeQueryValue(catchmentId), element.Fields.OIDFieldName, FOGCursor.CreateCommaSeparatedList(rowThatWereStoredAndAreNowDeleted, (EpanetDemandZoneTableRow demZoneTableRow) => demZoneTableRow.OID.ToString())));
                        GdbUtils.ClearTable(element.ESRITable, queryDel);
                        CommonUtils.ReleaseComObject(queryDel);

                        //Update rows collection
                        if (demandRows is List<EpanetDemandZoneTableRow>)
                        {
                            ((List<EpanetDemandZoneTableRow>)demandRows).RemoveAll(demZoneTableRow => demZoneTableRow.Deleted);
                        }

                        // For a List, RemoveAll has already run and this loop finds nothing. For
                        // other mutable lists, the loop removes deleted rows with the same index
                        // step-back as in SaveDemandTypeRows.
                        if (!demandRows.IsReadOnly)
                        {
                            for (int rowIndex = 0; rowIndex < demandRows.Count; rowIndex++)
                            {
                                if (demandRows[rowIndex].Deleted)
                                {
                                    demandRows.RemoveAt(rowIndex--);
                                }
                            }
                        }
                    }
                    
                    int demandTypeIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DEMAND_TYPE);
                    int demandIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DEMAND);
                    int demandCoeffIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DEMAND_COEFF);
                    int ajustedDemandIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.AJUSTED_DEMAND);
                    int demandPatternIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DISTRIBUTION_PATTERN_ID);
                    int distributedMethodIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DISTRIBUTION_METHOD);

                    // Modified rows
                    List<EpanetDemandZoneTableRow> modifiedDemandTypeRows = demandRows.Where(demZoneTableRow => demZoneTableRow.OID > -1 && !demZoneTableRow.Deleted && demZoneTableRow.Changed).ToList();
                    if (modifiedDemandTypeRows.Any())
                    {
                        Dictionary<int, EpanetDemandZoneTableRow> dictionaryByOID = new Dictionary<int, EpanetDemandZoneTableRow>();
                        foreach (EpanetDemandZoneTableRow demTypeRow in modifiedDemandTypeRows)
                        {
                            if (demTypeRow != null && !dictionaryByOID.ContainsKey(demTypeRow.OID))
                            {
                                dictionaryByOID.Add(demTypeRow.OID, demTypeRow);
                            }
                        }

                        // The update cursor scans only the rows of this zone. Changed rows stored
                        // under another zone id are not matched.
                        IQueryFilter queryRows = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0}='{1}'", demandZoneIDField.ESRIName, EscapeQueryValue(catchmentId)));
                        EpanetDemandZoneTableRow dzTRow;

                        // Update cursor
                        using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(table, queryRows))
                        {
                            foreach (IRow dtRow in cursor.Rows)
                            {
                                if (dictionaryByOID.TryGetValue(dtRow.OID, out dzTRow))
                                {
                                    // The adjusted demand written is: DemandAdjusted if it is
                                    // finite; otherwise coefficient × demand, but only if demand
                                    // or coefficient differs from the stored value; otherwise 0.
                                    // For example, NaN adjusted with demand changed to 5 and
                                    // coefficient 1.2 gives 6.
                                    double oldDemandCoefficient = Convert.ToDouble(GdbUtils.GetRowValue(dtRow, demandCoeffIndex));
                                    double oldDemand = Convert.ToDouble(GdbUtils.GetRowValue(dtRow, demandIndex));
                                    double newAjustedDemad = 0;
                                    if (!double.IsNaN(dzTRow.DemandAdjusted) && !double.IsInfinity(dzTRow.DemandAdjusted))
                                    {
                                        newAjustedDemad = dzTRow.DemandAdjusted;
                                    }
                                    else if (oldDemand != dzTRow.Demand || oldDemandCoefficient != dzTRow.DemandTypeCoefficient)
                                    {
                                        newAjustedDemad = (dzTRow.DemandTypeCoefficient * dzTRow.Demand);
                                    }

                                    // The zone id is written from the row object, so an update can
                                    // move a row to another zone.
                                    GdbUtils.SetRowValue(dtRow, demandZoneIDField.ESRIIndex, dzTRow.DemandZoneID);
                                    GdbUtils.SetRowValue(dtRow, demandTypeIndex, dzTRow.DemandType);
                                    GdbUtils.SetRowValue(dtRow, demandIndex, dzTRow.Demand);
                                    GdbUtils.SetRowValue(dtRow, demandCoeffIndex, dzTRow.DemandTypeCoefficient);
                                    GdbUtils.SetRowValue(dtRow, ajustedDemandIndex, newAjustedDemad);
                                    GdbUtils.SetRowValue(dtRow, demandPatternIndex, dzTRow.DistributedDemandPattern);
                                    GdbUtils.SetRowValue(dtRow, distributedMethodIndex, dzTRow.DistributedDemandMethod);
                                    cursor.UpdateCurrent();
                                    dzTRow.ResetRowStatus();
                                }
                            }
                        }

                        CommonUtils.ReleaseComObject(queryRows);
                    }

                    // Adding new demand zone table rows
                    List<EpanetDemandZoneTableRow> demZonTabRows = demandRows.Where(demZoneTableRow => demZoneTableRow.OID < 0 && !demZoneTableRow.Deleted).ToList();
                    // New rows with a non-finite DemandAdjusted get coefficient × demand. For
                    // example, coefficient 1.5 and demand 4 give 6. Otherwise the given value is
                    // kept.
                    if (demZonTabRows.Any())
                    {
                        using (FOGCursor cursor = FOGCursor.MakeInsertCursor(table, true))
                        {
                            IRowBuffer rowBuffer = GdbUtils.CreateRowBuffer(table);

                            foreach (EpanetDemandZoneTableRow demTypeRow in demZonTabRows)
                            {
                                GdbUtils.SetRowValue(rowBuffer, demandZoneIDField.ESRIIndex, demTypeRow.DemandZoneID);
                                GdbUtils.SetRowValue(rowBuffer, demandTypeIndex, demTypeRow.DemandType);
                                GdbUtils.SetRowValue(rowBuffer, demandIndex, demTypeRow.Demand);
                                GdbUtils.SetRowValue(rowBuffer, demandCoeffIndex, demTypeRow.DemandTypeCoefficient);

                                double ajustedDemand = (double.IsNaN(demTypeRow.DemandAdjusted) || double.IsInfinity(demTypeRow.DemandAdjusted)) ? demTypeRow.DemandTypeCoefficient * demTypeRow.Demand : demTypeRow.DemandAdjusted;
                                GdbUtils.SetRowValue(rowBuffer, ajustedDemandIndex, ajustedDemand);

                                GdbUtils.SetRowValue(rowBuffer, demandPatternIndex, demTypeRow.DistributedDemandPattern);
                                GdbUtils.SetRowValue(rowBuffer, distributedMethodIndex, demTypeRow.DistributedDemandMethod);
                                // The returned OID is written back and the status reset, so saving
                                // the same list again updates this row instead of inserting it.
                                demTypeRow.OID = cursor.InsertRow(rowBuffer);
                                demTypeRow.ResetRowStatus();
                            }

                            CommonUtils.ReleaseComObject(rowBuffer);
                        }
                    }

                    if (useEditOperation)
                    {
                        operation.StopEditing(Resources.MESSAGE_CATCHMENT_CHANGING_DEMAND_TYPES);
                    }
                }
                catch (Exception)
                {
                    //If useEditOperation is false the operation is null
                    if (useEditOperation && operation != null)
                    {
                        operation.AbortEditing();
                    }
                    throw;
                }
            }
        }

        /// <inheritdoc/>
        public IList<EpanetDemandZoneRow> LoadDemandZoneRows()
        {
            // Returns null when the catchment feature class is missing. A feature that fails
            // conversion is left out, and the rest are still returned.
            IFogElement catchmentElement = Structure[StructureConstants.Catchments.ELEMENT_NAME];
            IFeatureClass catchmentFeatureClass = catchmentElement.ESRIFeatureClass;

            if (catchmentFeatureClass != null)
            {
                int catchmentIdIndex = catchmentElement.Fields.FindESRIIndex(StructureConstants.Catchments.CATCHMENT_ID);
                int sumAllocatedAndUserDemandIndex = catchmentElement.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.SUM_ALLOCATED_AND_USER_DEMAND);
                int sumDistributedDemandIndex = catchmentElement.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.SUM_DISTRIBUTED_DEMAND);
                int demandZoneCoefficientIndex = catchmentElement.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.DEMAND_ZONE_COEFF);
                int totalDemandIndex = catchmentElement.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.TOTAL_DEMAND);
                int useCalculatedTotalDemandIndex = catchmentElement.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.USE_CALCULATED_TOTAL_DEMAND);

                List<EpanetDemandZoneRow> demandZoneRows = new List<EpanetDemandZoneRow>();
                using (FOGCursor cursor = FOGCursor.MakeSearchCursor(catchmentFeatureClass, null, true))
                {
                    foreach (IFeature feature in cursor.Features)
                    {
                        try
                        {
                            // UseCalculatedTotalDemand is read as a 16-bit integer and is true for
                            // any nonzero value.
                            EpanetDemandZoneRow row = new EpanetDemandZoneRow
                            {
                                OID = feature.OID,
                                Geometry = feature.ShapeCopy,
                                CatchmentID = (string)GdbUtils.GetRowValue(feature, catchmentIdIndex),
                                SumAllocatedAndUserDemand = Convert.ToDouble(GdbUtils.GetRowValue(feature, sumAllocatedAndUserDemandIndex)),
                                SumDistributedDemand = Convert.ToDouble(GdbUtils.GetRowValue(feature, sumDistributedDemandIndex)),
                                DemandZoneCoefficient = Convert.ToDouble(GdbUtils.GetRowValue(feature, demandZoneCoefficientIndex)),
                                TotalDemand = Convert.ToDouble(GdbUtils.GetRowValue(feature, totalDemandIndex)),
                                UseCalculatedTotalDemand = (Convert.ToInt16(GdbUtils.GetRowValue(feature, useCalculatedTotalDemandIndex)) != 0)
                            };

                            demandZoneRows.Add(row);
                        }
                        catch (Exception)
                        {

                        }
                    }
                }

                return demandZoneRows;
            }

            return null;
        }

        /// <inheritdoc/>
        public void SaveDemandZoneRows(IList<EpanetDemandZoneRow> demandZoneRows, bool useEditOperation)
        {
            // Deletes zones whose rows are marked deleted, then renames and updates changed zones.
            // It has no insert step, so rows with OID below 0 are not stored here.
            if (demandZoneRows == null)
            {
                return;
            }

            IFogElement catchmentElement = Structure[StructureConstants.Catchments.ELEMENT_NAME];
            IFeatureClass catchmentFeatureClass = catchmentElement.ESRIFeatureClass;
            if (catchmentFeatureClass != null)
            {
                FogWorkspaceEditingOperation operation = null;

                try
                {
                    if (useEditOperation)
                    {
                        operation = FogWorkspaceEditingOperation.Create(Structure.Workspace);
                        operation.StartEditing();
                    }

                    IFogField catchmentIdField = catchmentElement.Fields[StructureConstants.Catchments.CATCHMENT_ID];

                    // Delete rows
                    List<EpanetDemandZoneRow> rowThatWereStoredAndAreNowDeleted = demandZoneRows.Where(demZoneRow => demZoneRow.OID > -1 && demZoneRow.Deleted).ToList();
                    // Deleted zone features are removed by OID, and their ids are collected before
                    // each delete so their references can be handled afterwards.
                    if (rowThatWereStoredAndAreNowDeleted.Any())
                    {
                        HashSet<string> deletedCatchmentIds = new HashSet<string>();

                        string subFields = FOGCursor.MakeFieldsList(catchmentElement, true, false, catchmentIdField.InternalName);
                        string whereClause = string.Format("{0} IN ({1})", catchmentElement.Fields.OIDFieldName, FOGCursor.CreateCommaSeparatedList(rowThatWereStoredAndAreNowDeleted, (EpanetDemandZoneRow demZoneRow) => demZoneRow.OID.ToString()));
                        IQueryFilter query = GdbUtils.CreateQueryFilter(subFields, whereClause);

                        using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(catchmentFeatureClass, query))
                        {
                            foreach (IFeature feature in cursor.Features)
                            {
                                string catchmentId = (string)GdbUtils.GetRowValue(feature, catchmentIdField.ESRIIndex);
                                if (catchmentId != null)
                                {
                                    deletedCatchmentIds.Add(catchmentId);
                                }

                                cursor.DeleteCurrent();
                            }
                        }

                        CommonUtils.ReleaseComObject(query);

                        //Update rows collection
                        if (demandZoneRows is List<EpanetDemandZoneRow>)
                        {
                            ((List<EpanetDemandZoneRow>)demandZoneRows).RemoveAll(demandZoneRow => demandZoneRow.Deleted);
                        }
                        else if (!demandZoneRows.IsReadOnly)
                        {
                            for (int index = 0; index < demandZoneRows.Count; index++)
                            {
                                if (demandZoneRows[index].Deleted)
                                {
                                    demandZoneRows.RemoveAt(index--);
                                }
                            }
                        }

                        // DeleteCatchment moves each deleted zone's manholes, pipes, demand nodes
                        // and consumers to MainD, deletes its demand zone table rows, and
                        // recalculates MainD. A null id or MainD is ignored.
                        foreach (string cathmentId in deletedCatchmentIds)
                        {
                            this.DeleteCatchment(cathmentId);
                        }
                    }
                    
                    // Modified rows
                    IEnumerable<EpanetDemandZoneRow> modifiedDemandZoneRows = demandZoneRows.Where(demandZoneRow => demandZoneRow.OID > -1 && !demandZoneRow.Deleted && demandZoneRow.Changed);
                    // Changed rows are keyed by OID, keeping the first row per OID, as in the
                    // other Save methods.
                    if (modifiedDemandZoneRows.Any())
                    {
                        Dictionary<int, EpanetDemandZoneRow> dictionaryByOID = new Dictionary<int, EpanetDemandZoneRow>();
                        foreach (EpanetDemandZoneRow demTypeRow in modifiedDemandZoneRows)
                        {
                            if (demTypeRow != null && !dictionaryByOID.ContainsKey(demTypeRow.OID))
                            {
                                dictionaryByOID.Add(demTypeRow.OID, demTypeRow);
                            }
                        }

                        // Keys are the ids currently stored on the features and values are the ids
                        // from the row objects, so each entry maps an old id to a new one. Only
                        // the first feature seen per old id is kept.
                        Dictionary<string, string> oldIdsByNewOnes = new Dictionary<string, string>();

                        // See which cathment ids are changing
                        IQueryFilter query = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(new[] { catchmentElement.Fields.OIDFieldName, catchmentIdField.ESRIName }), string.Format("({0} IS NOT NULL)", catchmentIdField.ESRIName));
                        using (FOGCursor cursor = FOGCursor.MakeSearchCursor(catchmentFeatureClass, query, true))
                        {
                            foreach (IRow row in cursor.Rows)
                            {
                                EpanetDemandZoneRow dzTRow;
                                if (dictionaryByOID.TryGetValue(row.OID, out dzTRow))
                                {
                                    string actualCatchmentId = (string)GdbUtils.GetRowValue(row, catchmentIdField.ESRIIndex);
                                    if (!oldIdsByNewOnes.ContainsKey(actualCatchmentId))
                                    {
                                        oldIdsByNewOnes.Add(actualCatchmentId, dzTRow.CatchmentID);
                                    }
                                }
                            }
                        }

                        CommonUtils.ReleaseComObject(query);
                        

                        foreach (KeyValuePair<string, string> catchmentChangeId in oldIdsByNewOnes)
                        {
                            // References are renamed before the features themselves are rewritten.
                            // Identical old and new ids are skipped inside
                            // ChangeCatchmentReferences. For example, renaming Z1 to Z2 moves
                            // every manhole, pipe, demand-node row, zone demand row and consumer
                            // from Z1 to Z2.
                            this.ChangeCatchmentReferences(catchmentChangeId.Key, catchmentChangeId.Value);
                        }

                        // A null filter scans every zone feature, and only features whose OID is
                        // in the dictionary are rewritten.
                        using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(catchmentFeatureClass, null))
                        {
                            int demandZoneCoeffIndex = catchmentElement.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.DEMAND_ZONE_COEFF);
                            int totalDemandIndex = catchmentElement.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.TOTAL_DEMAND);
                            int sumAllocatedAndUserDemandIndex = catchmentElement.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.SUM_ALLOCATED_AND_USER_DEMAND);
                            int sumDistributedDemandIndex = catchmentElement.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.SUM_DISTRIBUTED_DEMAND);
                            int useCalculatedTotalDemandIndex = catchmentElement.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.USE_CALCULATED_TOTAL_DEMAND);

                            EpanetDemandZoneRow demandZoneRow = null;
                            foreach (IFeature feature in cursor.Features)
                            {
                                if (dictionaryByOID.TryGetValue(feature.OID, out demandZoneRow))
                                {
                                    GdbUtils.SetRowValue(feature, catchmentIdField.ESRIIndex, demandZoneRow.CatchmentID);
                                    GdbUtils.SetRowValue(feature, sumAllocatedAndUserDemandIndex, demandZoneRow.SumAllocatedAndUserDemand);
                                    GdbUtils.SetRowValue(feature, sumDistributedDemandIndex, demandZoneRow.SumDistributedDemand);
                                    GdbUtils.SetRowValue(feature, demandZoneCoeffIndex, demandZoneRow.DemandZoneCoefficient);
                                    GdbUtils.SetRowValue(feature, totalDemandIndex, demandZoneRow.TotalDemand);
                                    // The boolean is written into the field that
                                    // LoadDemandZoneRows reads back as a 16-bit integer.
                                    GdbUtils.SetRowValue(feature, useCalculatedTotalDemandIndex, demandZoneRow.UseCalculatedTotalDemand);
                                    cursor.UpdateCurrent();
                                    demandZoneRow.ResetRowStatus();
                                }
                            }
                        }

                        // Zones are recalculated under the ids they had before this save, taken
                        // from the keys of the rename map.
                        foreach (string criticalCatchmentId in oldIdsByNewOnes.Keys)
                        {
                            this.CalculateCatchment(criticalCatchmentId);
                        }
                    }

                    if (useEditOperation)
                    {
                        operation.StopEditing(Resources.MESSAGE_CATCHMENT_CHANGING_DEMAND_TYPES);
                    }
                }
                catch (Exception)
                {
                    //If useEditOperation is false the operation is null
                    if (useEditOperation && operation != null)
                    {
                        operation.AbortEditing();
                    }
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the Demand node table
        /// </summary>
        private EpanetDemandNodeTableRowDataset DemandNodeTableRowDataset { get; set; }

        /// <inheritdoc/>
        public IList<EpanetDemandNodeTableRow> LoadDemandNodeTableRows(string demandNodeId)
        {
            try
            {
                // Any exception yields an empty list instead of null or a throw.
                return this.DemandNodeTableRowDataset.LoadDemandNodeTableRows(demandNodeId);
            }
            catch (Exception)
            {

            }

            return new List<EpanetDemandNodeTableRow>();
        }

        /// <inheritdoc/>
        public void SaveDemandNodeTableRows(string demandNodeId, IList<EpanetDemandNodeTableRow> demandRows)
        {
            try
            {
                // Exceptions from saving are swallowed, so a caller sees no sign of failure.
                this.DemandNodeTableRowDataset.SaveDemandNodeTableRows(demandNodeId, demandRows);
            }
            catch (Exception)
            {

            }
        }

        /// <inheritdoc/>
        public void ClearDemandNodeTableRows(string demandNodeID)
        {
            try
            {
                // As with saving, a failure to clear is swallowed.
                this.DemandNodeTableRowDataset.ClearDemandNodeTableRows(demandNodeID);
            }
            catch (Exception)
            {

            }
        }

        /// <inheritdoc/>
        public bool ShowConsumer(string name, int oid, bool modal)
        {
            try
            {
                // Shows the registered editor of the element for the given OID. It returns true if
                // no exception occurred and false otherwise.
                if (modal)
                {
                    Structure.Editors.ShowDialog(m_appContext.ApplicationWnd, name, oid);
                }
                else
                {
                    Structure.Editors.Show(m_appContext.ApplicationWnd, name, oid);
                }

                return true;
            }
            catch (Exception)
            {

            }

            return false;
        }

        /// <inheritdoc/>
        public bool ShowDemandTypes(bool modal)
        {
            try
            {
                // At most one demand types form is opened through here: an open one is activated
                // instead of creating a second.
                FOGEpanetDemandTypesForm frm = CommonUtils.FindOpenedForms<FOGEpanetDemandTypesForm>().FirstOrDefault();
                if (frm != null)
                {
                    frm.Activate();
                }
                else
                {
                    // A modal form is disposed after it closes, and a modeless form is owned by
                    // the application window.
                    frm = new FOGEpanetDemandTypesForm(CurrentProject);

                    if (modal)
                    {
                        frm.ShowDialog(m_appContext.ApplicationWnd);
                        frm.Dispose();
                    }
                    else
                    {
                        frm.Show(m_appContext.ApplicationWnd);
                    }
                }

                return true;
            }
            catch (Exception)
            {

            }

            return false;
        }

        /// <inheritdoc/>
        public bool ShowTotalDemand(bool modal)
        {
            try
            {
                // Same single-instance handling as ShowDemandTypes, applied to the total demand
                // form.
                FOGEpanetTotalDemandForm frm = CommonUtils.FindOpenedForms<FOGEpanetTotalDemandForm>().FirstOrDefault();
                if (frm != null)
                {
                    frm.Activate();
                }
                else
                {
                    frm = new FOGEpanetTotalDemandForm(CurrentProject);

                    if (modal)
                    {
                        frm.ShowDialog(m_appContext.ApplicationWnd);
                        frm.Dispose();
                    }
                    else
                    {
                        frm.Show(m_appContext.ApplicationWnd);
                    }
                }

                return true;
            }
            catch (Exception) { }

            return false;
        }

        /// <inheritdoc/>
        public void SnapConsumer(DemandNodeAllocationMethod allocationMethod, IGeometry geometry, double snappingRadius, string withinCatchment, ref string demandPipeId, ref string demandNodeId)
        {
            // Chooses the demand pipe and node for a consumer geometry according to the allocation
            // method, writing into the two ref parameters. A NaN radius builds no circle, so the
            // snapping methods return nulls. Any exception is swallowed, leaving whatever values
            // were assigned before it.
            try
            {
                IFogElement pipes = Structure[StructureConstants.Pipes.ELEMENT_NAME];
                IFeatureClass pipesFeatureClass = pipes.ESRIFeatureClass;
                IFogElement manholes = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
                IFeatureClass manholesFeatureClass = manholes.ESRIFeatureClass;
                string pipeTypeField = pipes.Fields.FindESRIName(StructureConstants.Pipes.TYPE);
                string pipeDemendAllowedField = pipes.Fields.FindESRIName(EpanetStructureConstants.Pipes.DEMAND_ALLOWED);
                string pipeDemandZoneField = pipes.Fields.FindESRIName(EpanetStructureConstants.Pipes.DEMAND_ZONE);
                ISpatialReference spatialReference = Structure.CalculationSpatialReference;
                // Distances and the snapping circle are built in the calculation spatial
                // reference, then projected into the pipe and manhole references for the spatial
                // filters.
                double metersPerUnit = GeometryUtils.GetUnitsToMetersRatio(spatialReference);
                IGeometry point = GeometryUtils.Project(GeometryUtils.CreateCopy(geometry), spatialReference);
                IGeometry circle = null;
                IGeometry circleInPipesSpatialRef = null;
                IGeometry circleInManholesSpatialRef = null;

                if (!double.IsNaN(snappingRadius))
                {
                    // The radius is multiplied by the ratio reported for the calculation spatial
                    // reference before the circle is built.
                    snappingRadius *= metersPerUnit;
                    // The densify step that follows uses a maximum segment length of π·r/360,
                    // which cuts the circumference 2πr into about 720 segments before the circle
                    // is projected into the two feature class references.
                    circle = GeometryUtils.CreateCirclePolygon((IPoint)point, snappingRadius);

                    ((IPolycurve)circle).Densify(Math.PI * snappingRadius / 360.0, -1);
                    circleInPipesSpatialRef = GeometryUtils.Project(GeometryUtils.CreateCopy(circle), pipesFeatureClass);
                    circleInManholesSpatialRef = GeometryUtils.Project(GeometryUtils.CreateCopy(circle), manholesFeatureClass);
                }

                // The original geometry is projected separately into the pipe and manhole
                // references. The user-selected-pipe and snap-to-node paths measure against these
                // copies.
                IGeometry orgProjectedPointInPipesSpatialRef = GeometryUtils.Project(GeometryUtils.CreateCopy(geometry), pipesFeatureClass);
                IGeometry orgProjectedPointInManholesSpatialRef = GeometryUtils.Project(GeometryUtils.CreateCopy(geometry), manholesFeatureClass);

                if (allocationMethod == DemandNodeAllocationMethod.SnapToPipeThenToNode)
                {
                    // Both results are cleared first, so if no pipe or node qualifies, both come
                    // back null.
                    demandPipeId = null;
                    demandNodeId = null;
                    if (circle != null)
                    {
                        // The outer key is the distance from the consumer to a pipe. The inner key
                        // is the distance from the nearest point on that pipe to one of its end
                        // points. Each inner list starts with the pipe id, followed by manhole
                        // ids. Sorted keys make enumeration run from nearest to farthest.
                        SortedDictionary<double, IDictionary<double, IList<string>>> dictionary = new SortedDictionary<double, IDictionary<double, IList<string>>>();

                        // Only pipes whose type is null or 1 and whose demand allowed is nonzero
                        // qualify. When a zone is given, its quote-escaped id further restricts
                        // them.
                        string filter = string.Format("({0} IS NULL OR {0}=1) AND ({1}<>0)", pipeTypeField, pipeDemendAllowedField);
                        if (!string.IsNullOrEmpty(withinCatchment))
                        {
                            filter += string.Format(" AND ({0}='{1}')", pipeDemandZoneField, EscapeQueryValue(withinCatchment));
                        }

                        IQueryFilter query = GdbUtils.CreateSpatialFilter("", filter, circleInPipesSpatialRef, pipesFeatureClass.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);
                        using (FOGCursor cursor = FOGCursor.MakeSearchCursor(pipesFeatureClass, query, true))
                        {
                            foreach (IFeature feature in cursor.Features)
                            {
                                try
                                {
                                    IPoint pt = (IPoint)point;
                                    // Each pipe is projected into the point's reference so that
                                    // the distances compare with one another in the calculation
                                    // reference.
                                    IGeometry geom = GeometryUtils.Project(feature.ShapeCopy, pt.SpatialReference);
                                    if (!GeometryUtils.IsNullOrEmpty(geom))
                                    {
                                        string pipeId = (string)GdbUtils.GetRowValue(feature, pipes.Fields.FindESRIIndex(StructureConstants.Pipes.PIPE_ID));

                                        IPoint nearestPoint = ((IProximityOperator)geom).ReturnNearestPoint(pt, esriSegmentExtension.esriNoExtension);
                                        double distance = ((IProximityOperator)geom).ReturnDistance(pt);
                                        // Pipes at exactly the same distance share one outer
                                        // entry.
                                        if (!double.IsNaN(distance))
                                        {
                                            if (!dictionary.ContainsKey(distance))
                                            {
                                                dictionary.Add(distance, new SortedDictionary<double, IList<string>>());
                                            }

                                            IPoint fromPoint = ((IPolyline)geom).FromPoint;
                                            string fromManholeId = (string)GdbUtils.GetRowValue(feature, pipes.Fields.FindESRIIndex(StructureConstants.Pipes.FROM_MANHOLE_ID));
                                            double fromManholeDistance = GeometryUtils.GetDistanceBetweenTwoPoints(fromPoint, nearestPoint);

                                            // The pipe id is put at index 0 only when the inner
                                            // list is created. Manhole ids are appended after it,
                                            // and a null end id adds nothing.
                                            if (fromManholeId != null)
                                            {
                                                if (!dictionary[distance].ContainsKey(fromManholeDistance))
                                                {
                                                    dictionary[distance].Add(fromManholeDistance, new List<string>());
                                                    dictionary[distance][fromManholeDistance].Add(pipeId);
                                                }

                                                dictionary[distance][fromManholeDistance].Add(fromManholeId);
                                            }

                                            IPoint toPoint = ((IPolyline)geom).ToPoint;
                                            string toManholeId = (string)GdbUtils.GetRowValue(feature, pipes.Fields.FindESRIIndex(StructureConstants.Pipes.TO_MANHOLE_ID));
                                            double toManholeDistance = GeometryUtils.GetDistanceBetweenTwoPoints(toPoint, nearestPoint);
                                            if (toManholeId != null)
                                            {
                                                if (!dictionary[distance].ContainsKey(toManholeDistance))
                                                {
                                                    dictionary[distance].Add(toManholeDistance, new List<string>());
                                                    dictionary[distance][toManholeDistance].Add(pipeId);
                                                }

                                                dictionary[distance][toManholeDistance].Add(toManholeId);
                                            }
                                        }
                                    }
                                }
                                catch (Exception)
                                {

                                }
                            }
                        }

                        CommonUtils.ReleaseComObject(query);
                        string firstPipeId = null;
                        string firstManholeId = null;
                        // The lists are walked nearest pipe first, then nearest end first.
                        // Example: a pipe 2 m away whose from end is 5 m from the nearest point
                        // and whose to end is 15 m away has its from manhole tried first.
                        foreach (KeyValuePair<double, IDictionary<double, IList<string>>> keyValuePair in dictionary)
                        {
                            foreach (KeyValuePair<double, IList<string>> distancePair in keyValuePair.Value)
                            {
                                // The loop starts at 1 to skip the pipe id at index 0. A manhole
                                // is accepted only if a row with that id exists among the
                                // connection points.
                                for (int resultIndex = 1; resultIndex < distancePair.Value.Count; resultIndex++)
                                {
                                    string currentResult = distancePair.Value[resultIndex];
                                    string connectionPointIdField = manholes.Fields.FindESRIName(StructureConstants.ConnectionPoints.CONNECTION_POINT_ID);

                                    IQueryFilter connectionPointQuery = GdbUtils.CreateQueryFilter(string.Empty, connectionPointIdField + "='" + EscapeQueryValue(currentResult) + "'");
                                    // One count query runs per candidate until a match is found.
                                    int connectionPointCount = GdbUtils.GetRowCount(manholes.ESRITable, connectionPointQuery);
                                    CommonUtils.ReleaseComObject(connectionPointQuery);

                                    if (connectionPointCount > 0)
                                    {
                                        firstPipeId = distancePair.Value[0];
                                        firstManholeId = currentResult;

                                        if (firstManholeId != null && firstPipeId != null)
                                        {
                                            // Breaking here and at the two checks below stops
                                            // every level of the walk at the first pipe and
                                            // manhole pair found.
                                            break;
                                        }
                                    }
                                }

                                if (firstManholeId != null && firstPipeId != null)
                                {
                                    break;
                                }
                            }

                            if (firstManholeId != null && firstPipeId != null)
                            {
                                break;
                            }
                        }

                        // Both stay null if no candidate manhole exists among the connection
                        // points.
                        demandPipeId = firstPipeId;
                        demandNodeId = firstManholeId;
                    }
                }
                else if (allocationMethod == DemandNodeAllocationMethod.SnapToNode)
                {
                    // The nearest manhole inside the circle is chosen, with no check of zone or
                    // demand allowed. The pipe result stays null.
                    demandPipeId = null;
                    demandNodeId = null;
                    if (circle != null)
                    {
                        SortedDictionary<double, List<string>> nodesByDistance = new SortedDictionary<double, List<string>>();
                        // Manholes are filtered by the circle in the manhole reference, and
                        // distances are measured to the original point projected into that same
                        // reference.
                        IQueryFilter nodesQuery = GdbUtils.CreateSpatialFilter(circleInManholesSpatialRef, manholesFeatureClass);
                        using (FOGCursor cursor = FOGCursor.MakeSearchCursor(manholesFeatureClass, nodesQuery, true))
                        {
                            foreach (IFeature feature in cursor.Features)
                            {
                                try
                                {
                                    IGeometry geom = feature.ShapeCopy;
                                    if (!GeometryUtils.IsNullOrEmpty(geom))
                                    {
                                        string manholeId = (string)GdbUtils.GetRowValue(feature, manholes.Fields.FindESRIIndex(StructureConstants.ConnectionPoints.CONNECTION_POINT_ID));
                                        double distance = GeometryUtils.GetDistanceBetweenTwoPoints((IPoint)geom, (IPoint)orgProjectedPointInManholesSpatialRef);

                                        List<string> list;
                                        if (!nodesByDistance.TryGetValue(distance, out list))
                                        {
                                            // Manholes at exactly the same distance are collected
                                            // under one key in read order.
                                            nodesByDistance[distance] = list = new List<string>();
                                        }
                                        list.Add(manholeId);
                                    }
                                }
                                catch (Exception)
                                {

                                }
                            }
                        }

                        CommonUtils.ReleaseComObject(nodesQuery);
                        
                        string firstManholeId = null;
                        // Keys ascend, so the first non-null id found belongs to the nearest
                        // manhole. Null ids are passed over and the walk continues.
                        foreach (KeyValuePair<double, List<string>> pair in nodesByDistance)
                        {
                            foreach (string nodeId in pair.Value)
                            {
                                firstManholeId = nodeId;
                                if (firstManholeId != null)
                                {
                                    break;
                                }
                            }

                            if (firstManholeId != null)
                            {
                                break;
                            }
                        }

                        demandNodeId = firstManholeId;
                    }
                }
                else if (allocationMethod == DemandNodeAllocationMethod.UserSelectedPipe)
                {
                    // The pipe id given by the caller is kept and only the node is chosen. A null
                    // pipe id or a NaN radius leaves the node null.
                    demandNodeId = null;
                    if (demandPipeId != null && circle != null)
                    {
                        IPoint proximityPoint = null;
                        string fromManholeId = null;
                        string toManholeId = null;

                        string pipeIdField = pipes.Fields.FindESRIName("PipeID");
                        // The pipe is found by the literal field "PipeID" and must have a type
                        // that is null or 1 and a demand allowed that is non-null and nonzero. If
                        // no pipe matches, the node stays null.
                        string whereClause = string.Format("({0} IS NULL OR {0}=1) AND ({1} IS NOT NULL AND {1}<>0) AND ({2}='{3}')",
                            pipeTypeField,
                            pipeDemendAllowedField,
                            pipeIdField,
                            EscapeQueryValue(demandPipeId));

                        IQueryFilter query = GdbUtils.CreateQueryFilter("", whereClause);
                        using (FOGCursor cursor = FOGCursor.MakeSearchCursor(pipesFeatureClass, query, true))
                        {
                            // Only the first matching pipe is used. The point on it nearest the
                            // consumer, with both points in the pipe reference, is the reference
                            // point for choosing an end.
                            if (cursor.GetNext())
                            {
                                IProximityOperator proximityOperator = (IProximityOperator)cursor.CurrentFeature.Shape;
                                proximityPoint = proximityOperator.ReturnNearestPoint((IPoint)orgProjectedPointInPipesSpatialRef, esriSegmentExtension.esriNoExtension);
                                fromManholeId = (string)GdbUtils.GetRowValue(cursor.CurrentFeature, pipes.Fields.FindESRIIndex(StructureConstants.Pipes.FROM_MANHOLE_ID));
                                toManholeId = (string)GdbUtils.GetRowValue(cursor.CurrentFeature, pipes.Fields.FindESRIIndex(StructureConstants.Pipes.TO_MANHOLE_ID));
                            }
                        }

                        CommonUtils.ReleaseComObject(query);
                        if (proximityPoint != null)
                        {
                            if (fromManholeId != null || toManholeId != null)
                            {
                                var newValue = new SortedDictionary<double, List<string>>();

                                // Both end manholes are looked up. The one whose location,
                                // projected into the pipe reference, is closer to that nearest
                                // point is chosen.
                                string[] manholeIds = new[] { fromManholeId, toManholeId };
                                foreach (string manholeId in manholeIds)
                                {
                                    query = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0}='{1}'", manholes.Fields.FindESRIName(StructureConstants.ConnectionPoints.CONNECTION_POINT_ID), EscapeQueryValue(manholeId)));
                                    
                                    using (FOGCursor manholesCursor = FOGCursor.MakeSearchCursor(manholesFeatureClass, query, true))
                                    {
                                        if (manholesCursor.GetNext())
                                        {
                                            IGeometry projectedGeom = GeometryUtils.Project(manholesCursor.CurrentFeature.ShapeCopy, pipesFeatureClass);
                                            double distance = GeometryUtils.GetDistanceBetweenTwoPoints((IPoint)projectedGeom, proximityPoint);

                                            List<string> nodes;
                                            // On equal distances both ids share one entry, and the
                                            // from manhole, looked up first, wins.
                                            if (!newValue.TryGetValue(distance, out nodes))
                                            {
                                                newValue[distance] = nodes = new List<string>();
                                            }
                                            nodes.Add(manholeId);
                                            CommonUtils.ReleaseComObject(projectedGeom);
                                        }
                                    }

                                    CommonUtils.ReleaseComObject(query);
                                }

                                string firstManholeId = null;
                                foreach (KeyValuePair<double, List<string>> pair in newValue)
                                {
                                    foreach (string manholeId in pair.Value)
                                    {
                                        firstManholeId = manholeId;
                                        if (firstManholeId != null)
                                        {
                                            break;
                                        }
                                    }

                                    if (firstManholeId != null)
                                    {
                                        break;
                                    }
                                }
                                
                                // Null if neither end manhole exists in the connection points
                                // element.
                                demandNodeId = firstManholeId;
                            }
                        }
                    }
                }
                else if (allocationMethod == DemandNodeAllocationMethod.UserSelectedNode)
                {
                    // With a user-selected node, the caller's node id is kept and the pipe is
                    // cleared.
                    demandPipeId = null;
                }
                else
                {
                    // Any other method clears both results.
                    demandPipeId = demandNodeId = null;
                }
            }
            catch (Exception) { }
        }

        /// <inheritdoc/>
        public int DistributeDemands(string catchmentId, IList<EpanetDemandZoneTableRow> demandRows)
        {
            // Replaces the zone's distributed demand-node rows with new rows that split each
            // distributed demand across the zone's demand-allowed manholes. It returns the number
            // of those manholes. Exceptions are rethrown unchanged.
            int count = 0;
            try
            {
                IFogElement manholes = Structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFeatureClass manholesFeatureClass = manholes.ESRIFeatureClass;
                IFogElement manholesWithConnectionPoints = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
                IFeatureClass manholesWithConnectionPointsFeatureClass = manholesWithConnectionPoints.ESRIFeatureClass;
                IFogElement demandTypesElement = Structure[EpanetStructureConstants.DemandTypes.ELEMENT_NAME];
                IFogElement demandNodesElement = Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
                ITable demandNodesTable = demandNodesElement.ESRITable;
                IFeatureClass demandNodesFeatureClass = demandNodesElement.ESRIFeatureClass;
                IDictionary<string, EpanetDemandGroup> demandGroupByTypeID = m_demandWorkspace.GetDemandTypes();

                // The rows of this zone that have a demand type are read, and only those whose
                // type belongs to the Distributed group are deleted. Rows of allocated, user or
                // unknown types stay.
                IQueryFilter queryDemandNodeShapesToDelete = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0} IS NOT NULL AND {1}='{2}'",
                    demandNodesElement.Fields.FindESRIName(EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE),
                    demandNodesElement.Fields.FindESRIName(EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID),
                    EscapeQueryValue(catchmentId)));

                using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(demandNodesTable, queryDemandNodeShapesToDelete))
                {
                    int demandTypeIndex = demandNodesElement.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE);
                    foreach (IRow row in cursor.Rows)
                    {
                        string demandType = (string)GdbUtils.GetRowValue(row, demandTypeIndex);
                        EpanetDemandGroup demandGroup;
                        if (demandGroupByTypeID.TryGetValue(demandType, out demandGroup))
                        {
                            if (demandGroup == EpanetDemandGroup.Distributed)
                            {
                                cursor.DeleteCurrent();
                            }
                        }
                    }
                }

                CommonUtils.ReleaseComObject(queryDemandNodeShapesToDelete);
                ISet<string> allocatedConnPointsIds = new HashSet<string>();
                Dictionary<string, double> nominalDemandsByConnPoint = new Dictionary<string, double>();
                Dictionary<string, double> demandFactorsByConnectionPointId = new Dictionary<string, double>();
                Dictionary<string, double> pipeVolumesByConnectionPointId = new Dictionary<string, double>();

                // Get the total of the nominal demands, demand factors and pipe volumes
                double sumNominalDemands = 0;
                double sumDemandCoefficient = 0;
                double sumPipeVolumes = 0;
                // The receiving nodes are the manholes of this zone that have an id and a demand
                // allowed that is non-null and nonzero. Each starts with zero nominal demand,
                // factor and volume.
                IQueryFilter queryFilterManholesInCatchment = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0} IS NOT NULL AND {1}='{2}' AND ({3} IS NOT NULL AND {3}<>0)",
                    manholes.Fields.FindESRIName(StructureConstants.Manholes.MANHOLE_ID),
                    manholes.Fields.FindESRIName(EpanetStructureConstants.Manholes.CATCHMENT_ID),
                    EscapeQueryValue(catchmentId),
                    manholes.Fields.FindESRIName(EpanetStructureConstants.Manholes.DEMAND_ALLOWED)));

                using (FOGCursor allocatedConsumersCursor = FOGCursor.MakeSearchCursor(manholesFeatureClass, queryFilterManholesInCatchment, true))
                {
                    int manholeIdIndex = manholes.Fields.FindESRIIndex(StructureConstants.Manholes.MANHOLE_ID);
                    foreach (IFeature feature in allocatedConsumersCursor.Features)
                    {
                        string manholeId = (string)GdbUtils.GetRowValue(feature, manholeIdIndex);
                        allocatedConnPointsIds.Add(manholeId);
                        // Add throws on a duplicate manhole id, which ends the distribution with
                        // nothing inserted and is passed on to the caller.
                        nominalDemandsByConnPoint.Add(manholeId, 0.0);
                        demandFactorsByConnectionPointId.Add(manholeId, 0.0);
                        pipeVolumesByConnectionPointId.Add(manholeId, 0.0);
                    }
                }
                
                CommonUtils.ReleaseComObject(queryFilterManholesInCatchment);
                // Every connection point with an id is read, but only those in the receiving set
                // are used. Non-finite factors or volumes are stored as they are but left out of
                // the sums.
                IQueryFilter queryConnPointsInCatchment = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0} IS NOT NULL", manholesWithConnectionPoints.Fields.FindESRIName(StructureConstants.ConnectionPoints.CONNECTION_POINT_ID)));
                using (FOGCursor conPointsCursor = FOGCursor.MakeSearchCursor(manholesWithConnectionPointsFeatureClass, queryConnPointsInCatchment, true))
                {
                    int connectionPointIdIndex = manholesWithConnectionPoints.Fields.FindESRIIndex(StructureConstants.ConnectionPoints.CONNECTION_POINT_ID);
                    int demandFactorIndex = manholesWithConnectionPoints.Fields.FindESRIIndex(EpanetStructureConstants.ConnectionPoints.DEMAND_FACTOR);
                    int pipeVolumeIndex = manholesWithConnectionPoints.Fields.FindESRIIndex(EpanetStructureConstants.ConnectionPoints.PIPE_VOLUME);

                    foreach (IFeature feature in conPointsCursor.Features)
                    {
                        string manholeId = (string)GdbUtils.GetRowValue(feature, connectionPointIdIndex);
                        if (allocatedConnPointsIds.Contains(manholeId))
                        {
                            double demandFactor = Convert.ToDouble(GdbUtils.GetRowValue(feature, demandFactorIndex));
                            double pipeVolume = Convert.ToDouble(GdbUtils.GetRowValue(feature, pipeVolumeIndex));

                            demandFactorsByConnectionPointId[manholeId] = demandFactor;
                            pipeVolumesByConnectionPointId[manholeId] = pipeVolume;
                            if (!double.IsNaN(demandFactor) && !double.IsInfinity(demandFactor))
                            {
                                sumDemandCoefficient += demandFactor;
                            }

                            if (!double.IsNaN(pipeVolume) && !double.IsInfinity(pipeVolume))
                            {
                                sumPipeVolumes += pipeVolume;
                            }
                        }
                    }
                }

                CommonUtils.ReleaseComObject(queryConnPointsInCatchment);
                // Nominal demand is summed from the zone's demand-node rows left after the
                // deletion, so earlier distributed rows no longer count.
                IQueryFilter queryDemAllNodes = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0}='{1}' AND {2} IS NOT NULL", demandNodesElement.Fields.FindESRIName(EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID), EscapeQueryValue(catchmentId), demandNodesElement.Fields.FindESRIName(EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID)));
                using (FOGCursor cursor = FOGCursor.MakeSearchCursor(demandNodesTable, queryDemAllNodes, true))
                {
                    int demandIndex = demandNodesElement.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.DEMAND);
                    int demandNodeIndex = demandNodesElement.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID);

                    foreach (IRow row in cursor.Rows)
                    {
                        string demandNodeId = (string)GdbUtils.GetRowValue(row, demandNodeIndex);
                        if (allocatedConnPointsIds.Contains(demandNodeId))
                        {
                            double demand = Convert.ToDouble(GdbUtils.GetRowValue(row, demandIndex));
                            if (!double.IsNaN(demand) && !double.IsInfinity(demand))
                            {
                                nominalDemandsByConnPoint[demandNodeId] += demand;
                                sumNominalDemands += demand;
                            }
                        }
                    }
                }

                CommonUtils.ReleaseComObject(queryDemAllNodes);
                // The count is taken before any insert and is returned even if no row ends up
                // being inserted.
                count = allocatedConnPointsIds.Count;

                using (FOGCursor cursor = FOGCursor.MakeInsertCursor(demandNodesFeatureClass, true))
                {
                    // One feature buffer is reused for every insert, with its fields overwritten
                    // each time.
                    IFeatureBuffer rowBuffer = GdbUtils.CreateFeatureBuffer(demandNodesFeatureClass);

                    foreach (EpanetDemandZoneTableRow demRow in demandRows)
                    {
                        // Only rows that are distributed (not allocated or user), not deleted,
                        // have a method other than Zero and have a finite nonzero demand are
                        // spread over the nodes.
                        if (!demRow.IsAllocatedOrUser && !demRow.Deleted)
                        {
                            EpanetDemandDistributionMethod distributedMethodId = demRow.DistributedDemandMethod;
                            if (distributedMethodId != EpanetDemandDistributionMethod.Zero)
                            {
                                double demand = demRow.Demand;
                                if (!double.IsNaN(demand) && !double.IsInfinity(demand) && demand != 0.0)
                                {
                                    foreach (string connPointId in allocatedConnPointsIds)
                                    {
                                        double demandForDemandNode = 0.0;
                                        switch(distributedMethodId)
                                        {
                                            case EpanetDemandDistributionMethod.Evenly:
                                                // Evenly splits the demand equally: for example, 12
                                                // over 4 nodes gives 3 each.
                                                demandForDemandNode = demand / allocatedConnPointsIds.Count;
                                                break;
                                            case EpanetDemandDistributionMethod.PipeVolume:
                                                if (sumPipeVolumes != 0.0)
                                                {
                                                    // PipeVolume splits in proportion to volume: a
                                                    // demand of 10 with volumes 2 and 3 gives 4 and 6. A
                                                    // zero volume total leaves every share at 0. A
                                                    // non-finite volume makes that node's share
                                                    // non-finite, and it is skipped below.
                                                    demandForDemandNode = demand * pipeVolumesByConnectionPointId[connPointId] / sumPipeVolumes;
                                                }
                                                break;
                                            case EpanetDemandDistributionMethod.NodeNominalDemand:
                                                if (sumNominalDemands != 0.0)
                                                {
                                                    // NodeNominalDemand: a demand of 9 over nominal
                                                    // demands of 1 and 2 gives 3 and 6. A zero total
                                                    // gives no rows.
                                                    demandForDemandNode = demand * nominalDemandsByConnPoint[connPointId] / sumNominalDemands;
                                                }
                                                break;
                                            case EpanetDemandDistributionMethod.NodeDemandFactor:
                                                if (sumDemandCoefficient != 0.0)
                                                {
                                                    // NodeDemandFactor uses the same proportion with the
                                                    // demand factors and their sum.
                                                    demandForDemandNode = demand * demandFactorsByConnectionPointId[connPointId] / sumDemandCoefficient;
                                                }
                                                break;
                                        }

                                        // A zero or non-finite share inserts nothing, so that node
                                        // gets no row for this demand type.
                                        if (!double.IsNaN(demandForDemandNode) && !double.IsInfinity(demandForDemandNode) && demandForDemandNode != 0.0)
                                        {
                                            demandNodesElement.SetRowValue(rowBuffer, EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID, connPointId);
                                            demandNodesElement.SetRowValue(rowBuffer, EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE, demRow.DemandType);
                                            demandNodesElement.SetRowValue(rowBuffer, EpanetStructureConstants.DemandNodeTable.DEMAND, demandForDemandNode);
                                            demandNodesElement.SetRowValue(rowBuffer, EpanetStructureConstants.DemandNodeTable.DEMAND_COEFF, demRow.DemandTypeCoefficient);
                                            demandNodesElement.SetRowValue(rowBuffer, EpanetStructureConstants.DemandNodeTable.PATTERN_ID, demRow.DistributedDemandPattern);
                                            demandNodesElement.SetRowValue(rowBuffer, EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID, catchmentId);
                                            demandNodesElement.SetRowValue(rowBuffer, EpanetStructureConstants.DemandNodeTable.PIPE_VOLUME, pipeVolumesByConnectionPointId[connPointId]);
                                            demandNodesElement.SetRowValue(rowBuffer, EpanetStructureConstants.DemandNodeTable.DEMAND_FACTOR, demandFactorsByConnectionPointId[connPointId]);
                                            // The consumer id is left null, the zone id is set to
                                            // this zone, and the node's volume and factor are
                                            // copied onto the row.
                                            demandNodesElement.SetRowValue(rowBuffer, EpanetStructureConstants.DemandNodeTable.CONSUMER_ID, null);

                                            // Each inserted row gets an empty polyline shape in
                                            // the demand nodes' spatial reference.
                                            rowBuffer.Shape = GeometryUtils.CreateEmptyGeometry(esriGeometryType.esriGeometryPolyline, ((IFogDataLayerSet)demandNodesElement).ESRISpatialReference);

                                            cursor.InsertFeature(rowBuffer);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception) { throw; }

            return count;
        }

        /// <inheritdoc/>
        public void ChangeCatchmentReferences(string storedCatchmentId, string changedCatchmentId)
        {
            // Does nothing for a null old id or when the old and new ids are equal. Otherwise the
            // id is rewritten in manholes, pipes, demand nodes, the zone demand table and the
            // three consumer elements.
            if (storedCatchmentId != null && storedCatchmentId != changedCatchmentId)
            {
                //Manholes
                ChangeCatchmentReferences(storedCatchmentId, changedCatchmentId, StructureConstants.Manholes.ELEMENT_NAME, EpanetStructureConstants.Manholes.CATCHMENT_ID);

                //Pipes
                ChangeCatchmentReferences(storedCatchmentId, changedCatchmentId, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.DEMAND_ZONE);

                //Demand nodes
                ChangeCatchmentReferences(storedCatchmentId, changedCatchmentId, EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME, EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID);

                //Demand zone table
                ChangeCatchmentReferences(storedCatchmentId, changedCatchmentId, EpanetStructureConstants.DemandZoneTable.ELEMENT_NAME, EpanetStructureConstants.DemandZoneTable.DEMAND_ZONE_ID);

                //Consumers
                string[] consumerElementNames = new[] 
                        { 
                            EpanetStructureConstants.Populations.ELEMENT_NAME, 
                            EpanetStructureConstants.Industries.ELEMENT_NAME, 
                            EpanetStructureConstants.Meters.ELEMENT_NAME 
                        };

                foreach (string elementName in consumerElementNames)
                {
                    ChangeCatchmentReferences(storedCatchmentId, changedCatchmentId, elementName, "DemandZoneID");
                }
            }
        }

        /// <summary>
        /// Method for change an element's demand zone from another to the specified one
        /// </summary>
        /// <param name="storedCatchmentId"> Id of the demand zone that needs to be overrided </param>
        /// <param name="newCatchmentId"> Id of the demand zone where to reassign the element </param>
        /// <param name="elementName"> Name of the element to affect </param>
        /// <param name="demandZoneIdFieldName"> Name of the demand zone field in the element </param>
        private void ChangeCatchmentReferences(string storedCatchmentId, string newCatchmentId, string elementName, string demandZoneIdFieldName)
        {
            // Rewrites every row whose zone field equals the old id in one bulk UpdateSearchedRows
            // call. A missing element, or a field with index -1, skips the table, and exceptions
            // are swallowed.
            try
            {
                IFogElement dataLayerSet = Structure[elementName];
                if (dataLayerSet != null)
                {
                    IFogField field = dataLayerSet.Fields[demandZoneIdFieldName];
                    if (field != null && field.ESRIIndex > -1)
                    {
                        // The old id is quote-escaped, and only the zone field is requested.
                        IQueryFilter filter = GdbUtils.CreateQueryFilter(field.ESRIName, string.Format("{0}='{1}'", field.ESRIName, EscapeQueryValue(storedCatchmentId)));
                        ITable table = dataLayerSet.ESRITable;
                        IRowBuffer rowBuffer = table.CreateRowBuffer();
                        GdbUtils.SetRowValue(rowBuffer, field.ESRIIndex, newCatchmentId);
                        table.UpdateSearchedRows(filter, rowBuffer);
                        CommonUtils.ReleaseComObjects(filter, rowBuffer);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Method for reassigning consumers depending on the spatial relationship they have with the demand zone catchments
        /// </summary>
        /// <param name="catchmentId"> Id of the demand zone </param>
        /// <param name="catchmentGeometry"> Geometry of the demand zone </param>
        internal void ReassignConsumerToDemandZone(string catchmentId, IGeometry catchmentGeometry)
        {
            // Sets the zone id on every population, industry and meter feature that intersects the
            // geometry and is not already in that zone. Each element is handled in its own try
            // block, so a failure skips only that element.
            string[] consumerElementNames = new[] 
            { 
                EpanetStructureConstants.Populations.ELEMENT_NAME, 
                EpanetStructureConstants.Industries.ELEMENT_NAME, 
                EpanetStructureConstants.Meters.ELEMENT_NAME 
            };

            foreach (string elementName in consumerElementNames)
            {
                try
                {
                    IFogElement consumerElement = Structure[elementName];
                    IFogField demandZoneIdField = consumerElement.Fields["DemandZoneID"];

                    IGeometry projectedGeometry = GeometryUtils.Project(GeometryUtils.CreateCopy(catchmentGeometry), consumerElement.ESRISpatialReference);


                    // For a null id, the filter selects consumers that have any zone, and the
                    // update writes null into them, clearing their zone. Otherwise consumers
                    // already carrying this id are skipped.
                    string whereClause = (catchmentId == null) ? string.Format("{0} IS NOT NULL", demandZoneIdField.ESRIName) : string.Format("{0}<>'{1}'", demandZoneIdField.ESRIName, EscapeQueryValue(catchmentId));
                    string subFields = FOGCursor.MakeFieldsList(consumerElement, true, true, demandZoneIdField.InternalName);
                    ISpatialFilter query = GdbUtils.CreateSpatialFilter(subFields, whereClause, projectedGeometry, consumerElement.Fields.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);
                    using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(consumerElement.ESRIFeatureClass, query))
                    {
                        foreach (IFeature feature in cursor.Features)
                        {
                            GdbUtils.SetRowValue(feature, demandZoneIdField.ESRIIndex, catchmentId);
                            cursor.UpdateCurrent();
                        }
                    }

                    CommonUtils.ReleaseComObjects(query, projectedGeometry);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Doubles the single quotes of a value that is written into a where clause between quotes
        /// </summary>
        /// <param name="value"> Value to escape </param>
        /// <returns> The escaped value </returns>
        private static string EscapeQueryValue(string value)
        {
            // Each single quote is doubled so the value stays inside its quoted literal: a'b
            // becomes a''b. A null value stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion

        /// <inheritdoc/>
        protected override void OnSplitCatchmentsSucceeded(IFogRunoffSourceAreaType areaType, Dictionary<string, string[]> catchmentElementWithIDs)
        {
            // Once a split succeeds, a dialog is opened for each new catchment.
            ShowCatchmentDialogs(areaType.Element, catchmentElementWithIDs);
        }

        /// <summary>
        /// Shows the dialogs of the catchments created by a split
        /// </summary>
        /// <param name="catchmentElement">Element holding the catchments</param>
        /// <param name="newCatchmentIdsByOldOnes">Ids of the new catchments by catchment element name</param>
        private void ShowCatchmentDialogs(IFogElement catchmentElement, IDictionary<string, string[]> newCatchmentIdsByOldOnes)
        {
            // Only element names that are both catchment elements and keys of the map are
            // processed. Each one's new ids are turned into OIDs through an IN query on the id
            // field.
            string[] newCatchmentsIds;
            foreach (var elName in Structure.Catchment.FOGCatchmentElementNames)
            {
                if (newCatchmentIdsByOldOnes.TryGetValue(elName, out newCatchmentsIds))
                {
                    string commaSeparatedNewCatIds = FOGCursor.CreateCommaSeparatedList(newCatchmentsIds, true);
                    if (commaSeparatedNewCatIds.Length > 0)
                    {
                        IQueryFilter query = GdbUtils.CreateQueryFilter(
                            FOGCursor.MakeFieldsList(catchmentElement, true, false, catchmentElement.Fields.IDFieldName),
                            string.Format("{0} IN ({1})", catchmentElement.Fields.IDField.ESRIName, commaSeparatedNewCatIds));

                        IList<int> oIds = GdbUtils.GetOids(catchmentElement.ESRIFeatureClass, query);
                        foreach (int oid in oIds)
                        {
                            // Each new catchment gets its own modeless dialog. ShowCatchment
                            // brings an already open dialog for the same OID to the front instead
                            // of opening another.
                            ShowCatchment(elName, oid, false);
                        }
                    }
                }
            }
        }

        /// <inheritdoc/>
        protected override Dictionary<string, string[]> SplitCatchments(IFogRunoffSourceAreaType areaType, IPolycurve splittingGeometry)
        {
            // Splitting is delegated to the Epanet demand zone splitter, which shares this
            // engine's Structure and catchment creator. It returns the new ids keyed by element
            // name.
            var splitter = new EpanetDemandZoneSplitter { Structure = Structure, CatchmentCreator = CatchmentCreator };
            return splitter.SplitCatchments(splittingGeometry);
        }
    }
}
