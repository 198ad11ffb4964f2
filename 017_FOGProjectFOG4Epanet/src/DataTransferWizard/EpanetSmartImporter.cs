/*
 * Fills in and corrects EPANET-specific values while rows are copied into the pipe, manhole and
 * consumer elements, and then reconciles related layers once an element's import is finished.
 * During the per-row pass, CustomActions sends pipes, manholes and the three consumer kinds to
 * their handlers. For each pipe, the pipe handler looks up the elevations of the pipe's end
 * manholes in the target manhole class. It also records, per manhole ID, the largest inner
 * diameter among the pipes that touch it. PostImportAllCustomAction then uses that record to set
 * manhole bottom levels and moves valves to pipe midpoints. After the manhole import, it rebuilds
 * connection points from manhole shapes. Pipe levels can only be filled from manholes that are
 * already stored in the target class.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.DataTransfer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FOG.Project.FOG4Epanet.DataTransferWizard
{
    /// <summary>
    /// SmartImporter specialisation whose hooks are InstantiateCache, CustomActions for each
    /// imported row, and PostImportAllCustomAction for each finished element. It keeps two
    /// per-instance fields between calls: the manhole diameter map and the cached default pattern.
    /// </summary>
    class EpanetSmartImporter : SmartImporter
    {
        /// <summary>
        /// Passes the structure and associations factory unchanged to the base importer.
        /// </summary>
        public EpanetSmartImporter(IFogStructure structure, IAssociationsFactory associationsFactory)
            : base(structure, associationsFactory)
        {
        }

        /// <summary>
        /// Supplies the EPANET-specific cache type instead of the base cache.
        /// </summary>
        protected override SmartImporterCache InstantiateCache()
        {
            return new EpanetSmartImporterCache();
        }

        /// <summary>
        /// Returns true when this class handled the row itself. Elements it doesn't recognise fall
        /// through to the base implementation and take its result. The buffer is cast to
        /// IFeatureBuffer for every handled element, so those elements are expected to be feature
        /// classes rather than plain tables.
        /// </summary>
        protected override bool CustomActions(IFogElement fogElement, IRowBuffer featureBuffer, IRow externalRow)
        {
            if (fogElement.InternalName == StructureConstants.Pipes.ELEMENT_NAME)
            {
                PipeCustomAction(fogElement, (IFeatureBuffer)featureBuffer, externalRow);
                return true;
            }
            else if (fogElement.InternalName == StructureConstants.Manholes.ELEMENT_NAME)
            {
                ManholeCustomAction(fogElement, (IFeatureBuffer)featureBuffer, externalRow);
                return true;
            }
            else if (fogElement.InternalName == EpanetStructureConstants.Populations.ELEMENT_NAME ||
                fogElement.InternalName == EpanetStructureConstants.Meters.ELEMENT_NAME ||
                fogElement.InternalName == EpanetStructureConstants.Industries.ELEMENT_NAME)
            {
                SiteDataCustomAction(fogElement, (IFeatureBuffer)featureBuffer, externalRow);
                return true;
            }
            else
            {
                return base.CustomActions(fogElement, featureBuffer, externalRow);
            }
        }

        /// <summary>
        /// Works only on the target buffer, after the mapped values are in it. The external row is
        /// not read here.
        /// </summary>
        private void PipeCustomAction(IFogElement pipeElement, IFeatureBuffer featureBuffer, IRow externalRow)
        {
            #region Check anomalous values

            // A from-manhole ID of "0" or "" is turned into null. The level lookup below then
            // treats the end as having no manhole and returns before querying.
            string fromId = pipeElement.GetRowValue<string>(featureBuffer, StructureConstants.Pipes.FROM_MANHOLE_ID);
            if (fromId == "0" || fromId == string.Empty)
                pipeElement.SetRowValue(featureBuffer, StructureConstants.Pipes.FROM_MANHOLE_ID, null);

            string toId = pipeElement.GetRowValue<string>(featureBuffer, StructureConstants.Pipes.TO_MANHOLE_ID);
            if (toId == "0" || toId == string.Empty)
                pipeElement.SetRowValue(featureBuffer, StructureConstants.Pipes.TO_MANHOLE_ID, null);

            #endregion

            #region Fill target fields depending on source values

            // When the inner diameter is known, it fills an empty nominal diameter as-is and an
            // empty diameter divided by 1000. For example, an inner diameter of 200 gives a
            // nominal diameter of 200 and a diameter of 0.2.
            double? innerDiameter = pipeElement.GetNullableRowValue<double>(featureBuffer, EpanetStructureConstants.Pipes.INNER_DIAMETER);
            if (innerDiameter.HasValue)
            {
                double? nominalDiameter = pipeElement.GetNullableRowValue<double>(featureBuffer, EpanetStructureConstants.Pipes.NOMINAL_DIAMETER);
                if (!nominalDiameter.HasValue)
                    pipeElement.SetRowValue(featureBuffer, EpanetStructureConstants.Pipes.NOMINAL_DIAMETER, innerDiameter);
                double? diameter = pipeElement.GetNullableRowValue<double>(featureBuffer, StructureConstants.Pipes.DIAMETER);
                if (!diameter.HasValue)
                    pipeElement.SetRowValue(featureBuffer, StructureConstants.Pipes.DIAMETER, innerDiameter.GetValueOrDefault() / 1000);
            }
            // An empty manual length is copied from LENGTH, which may itself be null.
            double? manualLength = pipeElement.GetNullableRowValue<double>(featureBuffer, EpanetStructureConstants.Pipes.MANUAL_LENGTH);
            if (!manualLength.HasValue)
                pipeElement.SetRowValue(featureBuffer, EpanetStructureConstants.Pipes.MANUAL_LENGTH, pipeElement.GetNullableRowValue<double>(featureBuffer, StructureConstants.Pipes.LENGTH));

            #endregion

            // Runs last, so it sees the IDs already cleared of "0" and "".
            UpdateLevelsByManholeElevation(pipeElement, featureBuffer);
        }

        /// <summary>
        /// Maps a manhole ID, compared case-insensitively, to the largest pipe inner diameter seen
        /// for it during this pipe import. It is created lazily by UpdateLevelsByManholeElevation
        /// and emptied and reset to null by PostPipesImportAction.
        /// </summary>
        private Dictionary<string, double> m_epanetTouchedManholeInnerDiameters;

        /// <summary>
        /// Fills the pipe's from/to level and status from the end manholes' elevations, and adds
        /// this pipe's inner diameter to the per-manhole maximum. Levels and statuses that are
        /// mapped and non-null are left as imported.
        /// </summary>
        private void UpdateLevelsByManholeElevation(IFogElement pipeElement, IFeatureBuffer featureBuffer)
        {
            string pipeId = pipeElement.GetRowValue<string>(featureBuffer, StructureConstants.Pipes.PIPE_ID);
            string fromManholeID = pipeElement.GetRowValue<string>(featureBuffer, StructureConstants.Pipes.FROM_MANHOLE_ID);
            string toManholeID = pipeElement.GetRowValue<string>(featureBuffer, StructureConstants.Pipes.TO_MANHOLE_ID);
            double? pipeInnerDiameterValue = pipeElement.GetNullableRowValue<double>(featureBuffer, EpanetStructureConstants.Pipes.INNER_DIAMETER);
            double? pipeFromLevel = pipeElement.GetNullableRowValue<double>(featureBuffer, StructureConstants.Pipes.FROM_LEVEL);
            fogMeasurementTypes? pipeFromStatus = pipeElement.GetNullableRowValue<fogMeasurementTypes>(featureBuffer, StructureConstants.Pipes.FROM_STATUS);
            double? pipeToLevel = pipeElement.GetNullableRowValue<double>(featureBuffer, StructureConstants.Pipes.TO_LEVEL);
            fogMeasurementTypes? pipeToStatus = pipeElement.GetNullableRowValue<fogMeasurementTypes>(featureBuffer, StructureConstants.Pipes.TO_STATUS);

            // A field counts as "mapped" here only if the mapping includes it and the buffer
            // actually holds a value for it. A mapped field that arrived empty is still filled.
            bool isFromLevelMapped = IsFieldMapped(pipeElement, StructureConstants.Pipes.FROM_LEVEL) && pipeFromLevel.HasValue;
            bool isFromStatusMapped = IsFieldMapped(pipeElement, StructureConstants.Pipes.FROM_STATUS) && pipeFromStatus.HasValue;
            bool isToLevelMapped = IsFieldMapped(pipeElement, StructureConstants.Pipes.TO_LEVEL) && pipeToLevel.HasValue;
            bool isToStatusMapped = IsFieldMapped(pipeElement, StructureConstants.Pipes.TO_STATUS) && pipeToStatus.HasValue;

            // Only when all four values came from the source is nothing changed. In that case the
            // diameter map is not updated for this pipe either.
            if (isFromLevelMapped && isFromStatusMapped && isToLevelMapped && isToStatusMapped)
                return; // NOTHING TO UPDATE

            // Both ends must have a manhole ID. A pipe missing either one also leaves the diameter
            // map untouched.
            if (string.IsNullOrEmpty(fromManholeID) || string.IsNullOrEmpty(toManholeID))
                return; // NO MANHOLES, NO UPDATE

            // Case-insensitive keys, so "MH1" and "mh1" share one entry.
            if (m_epanetTouchedManholeInnerDiameters == null)
                m_epanetTouchedManholeInnerDiameters = new Dictionary<string, double>(StringComparer.CurrentCultureIgnoreCase);

            IFogElement manholesElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            try
            {
                // Selects only the one or two end manholes that have a non-null elevation. An end
                // whose manhole lacks an elevation gets no row, so its level and status stay as
                // they are.
                string queryWhere = FogQueryConstructor.And(FogQueryConstructor.FieldIsNotNull(manholesElement, EpanetStructureConstants.Manholes.ELEVATION),
                    FogQueryConstructor.IdFieldInList(manholesElement, StructureConstants.Manholes.MANHOLE_ID, new string[] { fromManholeID, toManholeID }));
                IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, queryWhere);
                // The third argument of MakeSearchCursor is left as passed; the loop only reads
                // the manhole rows.
                using (FOGCursor fogCursor = FOGCursor.MakeSearchCursor(manholesElement.ESRIFeatureClass, queryFilter, true))
                {
                    foreach (IFeature manholeFeature in fogCursor.Features)
                    {
                        // A pipe whose from and to IDs are equal only updates the from end,
                        // because of the else-if.
                        string manholeID = manholesElement.GetRowValue<string>(manholeFeature, StructureConstants.Manholes.MANHOLE_ID);
                        double? manholeElevation = manholesElement.GetNullableRowValue<double>(manholeFeature, EpanetStructureConstants.Manholes.ELEVATION);
                        // Updates manhole data for pipe with specified mode
                        if (manholeID == fromManholeID)
                        {
                            // A manhole with an elevation gives status code 1, otherwise 3. The
                            // query filter above means rows returned here carry an elevation.
                            if (!isFromLevelMapped)
                                pipeElement.SetRowValue(featureBuffer, StructureConstants.Pipes.FROM_LEVEL, manholeElevation);
                            if (!isFromStatusMapped)
                                pipeElement.SetRowValue(featureBuffer, StructureConstants.Pipes.FROM_STATUS,
                                    manholeElevation.HasValue ? (short)1 : (short)3);
                        }
                        else if (manholeID == toManholeID)
                        {
                            if (!isToLevelMapped)
                                pipeElement.SetRowValue(featureBuffer, StructureConstants.Pipes.TO_LEVEL, manholeElevation);
                            if (!isToStatusMapped)
                                pipeElement.SetRowValue(featureBuffer, StructureConstants.Pipes.TO_STATUS,
                                    manholeElevation.HasValue ? (short)1 : (short)3);
                        }

                        // Save and update biggest inner diameter
                        if (manholeID != null)
                        {
                            double innerDiameter;
                            if (m_epanetTouchedManholeInnerDiameters.TryGetValue(manholeID, out innerDiameter))
                            {
                                if (innerDiameter < Convert.ToDouble(pipeInnerDiameterValue))
                                    m_epanetTouchedManholeInnerDiameters[manholeID] = Convert.ToDouble(pipeInnerDiameterValue);
                            }
                            else
                                m_epanetTouchedManholeInnerDiameters[manholeID] = Convert.ToDouble(pipeInnerDiameterValue);
                        }
                    }
                }
                // The filter is released only on the success path.
                CommonUtils.ReleaseComObject(queryFilter);
            }
            catch (Exception ex)
            {
                // Wraps any query or update failure with the pipe ID and rethrows. This fails the
                // row, unlike the post-import steps, which swallow errors.
                throw new Exception(string.Format("Can't adjust pipe levels for target with id {0}", pipeId), ex);
            }
        }

        /// <summary>
        /// Normalises the manhole elevation and its status, then fills the top level from the
        /// elevation. The external row is not read.
        /// </summary>
        private void ManholeCustomAction(IFogElement manholeElement, IFeatureBuffer featureBuffer, IRow externalRow)
        {
            #region 1. EVAL SOURCE VALUES FOR MANHOLE ELEVATION

            double? elevation = manholeElement.GetNullableRowValue<double>(featureBuffer, EpanetStructureConstants.Manholes.ELEVATION);

            // 1a. A zero elevation counts as non-existing
            bool hasElevation = elevation.GetValueOrDefault() != 0;
            // Both a null elevation and an elevation of 0 land here. The stored elevation is
            // cleared to null.
            if (!hasElevation)
            {
                elevation = null;
                manholeElement.SetRowValue(featureBuffer, EpanetStructureConstants.Manholes.ELEVATION, null);
            }

            // 1b. Check anomalous elevation status value
            fogMeasurementTypes? elevationStatus = manholeElement.GetNullableRowValue<fogMeasurementTypes>(featureBuffer, EpanetStructureConstants.Manholes.ELEVATION_STATUS);
            // Rewrites the status when it is missing, or when there is no elevation but the status
            // isn't Unreal. For example, elevation 0 with status Real becomes elevation null,
            // status Unreal. An elevation of 12.5 with no status becomes Real, and an existing
            // status alongside a real elevation is kept.
            if (elevationStatus == null || (!hasElevation && elevationStatus != fogMeasurementTypes.Unreal))
            {
                if (hasElevation)
                    manholeElement.SetRowValue(featureBuffer, EpanetStructureConstants.Manholes.ELEVATION_STATUS, fogMeasurementTypes.Real);
                else
                {
                    // Non-existing elevation
                    elevation = null;
                    // Repeats the clearing of the elevation so the buffer is consistent whichever
                    // branch set the status.
                    manholeElement.SetRowValue(featureBuffer, EpanetStructureConstants.Manholes.ELEVATION_STATUS, fogMeasurementTypes.Unreal);
                    manholeElement.SetRowValue(featureBuffer, EpanetStructureConstants.Manholes.ELEVATION, null);
                }
            }

            #endregion

            #region 2. FILL MANHOLE LEVELS

            // May be anomalies has been found - elevation can be changed!
            if (elevation.HasValue)
            {
                #region 2a. Fill top level value

                // Reached only with a non-zero elevation.
                double? topLevel = manholeElement.GetNullableRowValue<double>(featureBuffer, StructureConstants.Manholes.TOP_LEVEL);
                fogMeasurementTypes? topStatus = manholeElement.GetNullableRowValue<fogMeasurementTypes>(featureBuffer, StructureConstants.Manholes.TOP_STATUS);

                // An empty top level takes the elevation and status code 1, even if a top status
                // was mapped.
                if (topLevel == null)
                {
                    manholeElement.SetRowValue(featureBuffer, StructureConstants.Manholes.TOP_LEVEL, elevation);
                    manholeElement.SetRowValue(featureBuffer, StructureConstants.Manholes.TOP_STATUS, (short)1);
                }
                else if (!IsFieldMapped(manholeElement, StructureConstants.Manholes.TOP_STATUS))
                {
                    // A missing or unreal status becomes real
                    if (!topStatus.HasValue || topStatus == fogMeasurementTypes.Unreal)
                        manholeElement.SetRowValue(featureBuffer, StructureConstants.Manholes.TOP_STATUS, (short)1);
                }

                #endregion
            }

            #endregion
        }

        /// <summary>
        /// Sets a manhole's bottom level to its elevation minus the largest inner diameter, divided
        /// by 1000, among pipes whose from or to ID equals this manhole's ID. For example, an
        /// elevation of 105.3 and pipes of 200 and 300 give 105.3 − 0.3 = 105.0, with bottom status
        /// code 1. A null elevation counts as 0.
        /// </summary>
        private void RecalculateBottomLevelByPipeElevations(IFogElement manholeElement, IFeatureBuffer featureBuffer, double? elevation) 
        {
            string manholeId = manholeElement.GetRowValue<string>(featureBuffer, StructureConstants.Manholes.MANHOLE_ID);
            // An empty manhole ID skips the whole calculation, leaving the bottom fields
            // untouched.
            if (!string.IsNullOrEmpty(manholeId))
            {
                double maxDiameter = 0;
                IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
                // Query errors are swallowed. The bottom level is then written with the maximum
                // diameter still at 0, or at whatever was reached before the failure.
                try
                {
                    string queryWhere = FogQueryConstructor.Or(FogQueryConstructor.FieldEquals(pipeElement, StructureConstants.Pipes.FROM_MANHOLE_ID, manholeId),
                            FogQueryConstructor.FieldEquals(pipeElement, StructureConstants.Pipes.TO_MANHOLE_ID, manholeId));
                    IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, queryWhere);

                    using (FOGCursor fogCursor = FOGCursor.MakeSearchCursor(pipeElement.ESRIFeatureClass, queryFilter, true))
                        foreach (IFeature pipeFeature in fogCursor.Features)
                        {
                            double? pipeInnerDiameter = pipeElement.GetNullableRowValue<double>(pipeFeature, EpanetStructureConstants.Pipes.INNER_DIAMETER);
                            if (pipeInnerDiameter.HasValue && maxDiameter < pipeInnerDiameter)
                                maxDiameter = pipeInnerDiameter.Value;
                        }
                    CommonUtils.ReleaseComObject(queryFilter);
                }
                catch (Exception)
                {
                    // Suppress calculating errors, so - without pipe diameter, default value (0) will be used!
                }

                if (!Double.IsNaN(maxDiameter))
                {
                    manholeElement.SetRowValue(featureBuffer, StructureConstants.Manholes.BOTTOM_LEVEL, elevation.GetValueOrDefault() - maxDiameter / 1000);
                    manholeElement.SetRowValue(featureBuffer, StructureConstants.Manholes.BOTTOM_STATUS, (short)1);
                }
            }
        }

        /// <summary>
        /// Caches the PATTERN value from the first Simulation row for the rest of this importer's
        /// lifetime. It stays null, and is looked up again for each row, while no row or no value
        /// is found.
        /// </summary>
        private string m_epanetDefaultPattern;

        /// <summary>
        /// Handles population, meter and industry rows alike. It sets their pattern and, unless the
        /// demand is locked, recomputes the demand.
        /// </summary>
        private void SiteDataCustomAction(IFogElement siteDataElement, IFeatureBuffer featureBuffer, IRow externalRow)
        {
            #region Find default pattern

            if (m_epanetDefaultPattern == null)
            {
                IFogElement simulationElement = Structure[EpanetStructureConstants.Simulation.ELEMENT_NAME];
                // A failed lookup is only traced, and the row is still imported with a null
                // pattern.
                try
                {
                    using (FOGCursor fogCursor = FOGCursor.MakeSearchCursor(simulationElement.ESRITable, null, true))
                    {
                        IRow simulationRow = fogCursor.Rows.FirstOrDefault();
                        if (simulationRow != null)
                            m_epanetDefaultPattern = simulationElement.GetRowValue<string>(simulationRow, EpanetStructureConstants.Simulation.PATTERN);
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.ToString());
                }
            }
            // Overwrites any imported pattern ID with the cached default, including with null.
            siteDataElement.SetRowValue(featureBuffer, EpanetStructureConstants.Consumer.PATTERN_ID, m_epanetDefaultPattern);

            #endregion

            #region Recalculate demand
            {
                bool? lockDemand = siteDataElement.GetNullableRowValue<bool>(featureBuffer, EpanetStructureConstants.Consumer.LOCK_DEMAND);
                // A null lock counts as unlocked, so only an explicit true keeps the imported
                // demand.
                if (!lockDemand.GetValueOrDefault() || !lockDemand.HasValue)
                {
                    // Missing inputs count as 0. For example, amount 10, factor 0.2 and
                    // coefficient 1.5 give a demand of 3, while any missing input gives 0.
                    double amount = siteDataElement.GetNullableRowValue<double>(featureBuffer, EpanetStructureConstants.Consumer.AMOUNT).GetValueOrDefault();
                    double factor = siteDataElement.GetNullableRowValue<double>(featureBuffer, EpanetStructureConstants.Consumer.FACTOR).GetValueOrDefault();
                    double coefficient = siteDataElement.GetNullableRowValue<double>(featureBuffer, EpanetStructureConstants.Consumer.COEFFICIENT).GetValueOrDefault();
                    double demand = amount * factor * coefficient;
                    siteDataElement.SetRowValue(featureBuffer, EpanetStructureConstants.Consumer.DEMAND, demand);
                }
            }
            #endregion
        }

        /// <summary>
        /// Update manholes bottom levels after import is done.
        /// </summary>
        protected override void PostImportAllCustomAction(IFogElement targetElement)
        {
            // Only pipes and manholes have post-import work. Other elements are ignored, and
            // nothing is passed to the base class.
            if (targetElement.InternalName == StructureConstants.Pipes.ELEMENT_NAME)
            {
                PostPipesImportAction(targetElement);
            }
            else if (targetElement.InternalName == StructureConstants.Manholes.ELEMENT_NAME)
            {
                PostManholesImportAction(targetElement);
            }
        }

        /// <summary>
        /// Writes bottom levels for the manholes collected during the pipe pass, then moves valves
        /// to the midpoints of the pipes that share their ID.
        /// </summary>
        private void PostPipesImportAction(IFogElement targetElement)
        {
            // Skipped when no pipe reached the diameter-recording step. This includes the case
            // where an earlier call already consumed the map.
            if (m_epanetTouchedManholeInnerDiameters != null && m_epanetTouchedManholeInnerDiameters.Count > 0)
            {
                try
                {
                    IFogElement manholesElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
                    string queryWhere = FogQueryConstructor.FieldIsNotNull(manholesElement, EpanetStructureConstants.Manholes.ELEVATION);
                    IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, queryWhere);
                    // Update cursor over the manholes that have an elevation. Manholes not in the
                    // map are read but not written.
                    using (FOGCursor fogCursor = FOGCursor.MakeUpdateCursor(manholesElement.ESRIFeatureClass, queryFilter))
                        foreach (IFeature manholeFeature in fogCursor.Features)
                        {
                            string manholeId = manholesElement.GetRowValue<string>(manholeFeature, StructureConstants.Manholes.MANHOLE_ID);
                            if (!string.IsNullOrEmpty(manholeId))
                            {
                                double manholeElevation = manholesElement.GetNullableRowValue<double>(manholeFeature, EpanetStructureConstants.Manholes.ELEVATION).GetValueOrDefault();
                                double innerDiameter;
                                if (m_epanetTouchedManholeInnerDiameters.TryGetValue(manholeId, out innerDiameter))
                                {
                                    double? manholeLevel = manholesElement.GetNullableRowValue<double>(manholeFeature, StructureConstants.Manholes.BOTTOM_LEVEL);

                                    // Bottom level = elevation − diameter/1000, so an elevation of
                                    // 50.0 and a largest diameter of 400 give 49.6. The bottom
                                    // status copies the elevation status when the bottom level was
                                    // empty, and otherwise becomes Virtual.
                                    manholesElement.SetRowValue(manholeFeature, StructureConstants.Manholes.BOTTOM_LEVEL, manholeElevation - innerDiameter / 1000);
                                    manholesElement.SetRowValue(manholeFeature, StructureConstants.Manholes.BOTTOM_STATUS, !manholeLevel.HasValue ? 
                                        manholesElement.GetNullableRowValue<fogMeasurementTypes>(manholeFeature, EpanetStructureConstants.Manholes.ELEVATION_STATUS) : 
                                        fogMeasurementTypes.Virtual);
                                    fogCursor.UpdateCurrent();
                                }
                            }
                        }
                    CommonUtils.ReleaseComObject(queryFilter);
                }
                catch (Exception) { }
                m_epanetTouchedManholeInnerDiameters.Clear();
                m_epanetTouchedManholeInnerDiameters = null;
            }

            #region Relocate valves for pipes with VALVE_ID set

            // Maps a pipe ID, case-insensitively, to the midpoint geometry that its valve should
            // move to.
            Dictionary<string, IGeometry> pipeValveGeometryDictionary = new Dictionary<string, IGeometry>(StringComparer.CurrentCultureIgnoreCase);

            #region Find pipe-valve shared fields and get points

            IFogElement valveElement = Structure[EpanetStructureConstants.Valves.ELEMENT_NAME];
            // Guards the deletion pass. If the join failed, no valve is deleted, because an empty
            // dictionary would otherwise remove every valve.
            bool pipeValvesRead = false;
            {
                try
                {
                    // Joins the pipe and valve tables on pipe ID = valve ID, where the pipe ID is
                    // not null.
                    IQueryDef pipeValveQueryDef = ((IFeatureWorkspace)Structure.Workspace).CreateQueryDef();
                    pipeValveQueryDef.Tables = string.Format("{0},{1}", targetElement.DBName, valveElement.DBName);
                    string pipePipeIdField = targetElement.Fields.GetQualifiedESRIName(StructureConstants.Pipes.PIPE_ID);
                    string valveValveIdField = valveElement.Fields.GetQualifiedESRIName(EpanetStructureConstants.Valves.VALVE_ID);
                    pipeValveQueryDef.WhereClause = FogQueryConstructor.And(FogQueryConstructor.FieldIsNotNull(pipePipeIdField),
                        FogQueryConstructor.FieldsAreEqual(pipePipeIdField, valveValveIdField));

                    using (FOGCursor pipeValveCursor = FOGCursor.MakeSearchCursor(pipeValveQueryDef.Evaluate()))
                        foreach (IFeature valveFeature in pipeValveCursor.Features)
                        {
                            // The shape of each joined row is read as a polyline. QueryPoint with
                            // ratio 0.5 and asRatio true places the point halfway along its
                            // length. The key is the pipe ID column, looked up in the joined
                            // cursor by its qualified name.
                            if (!valveFeature.Shape.IsNullOrEmpty())
                            {
                                string valveValve = (string)GdbUtils.GetRowValue(valveFeature, pipeValveCursor.FindField(pipePipeIdField));
                                if (!string.IsNullOrEmpty(valveValve))
                                {
                                    IPoint middlePoint = GeometryUtils.CreatePoint(0, 0, targetElement.ESRISpatialReference);
                                    ((IPolyline)valveFeature.Shape).QueryPoint(ESRI.ArcGIS.Geometry.esriSegmentExtension.esriNoExtension, 0.5, true, middlePoint);
                                    // A repeated pipe ID keeps the last midpoint found.
                                    pipeValveGeometryDictionary[valveValve] = middlePoint;
                                }
                            }
                        }

                    CommonUtils.ReleaseComObject(pipeValveQueryDef);
                    // Set only after the whole join has been read without error.
                    pipeValvesRead = true;
                }
                catch (Exception) { }
            }
            #endregion

            try
            {
                // Deletes each valve with a non-null ID that matched no pipe in the join.
                IQueryFilter valveQueryFilter =
                    GdbUtils.CreateQueryFilter(string.Empty, FogQueryConstructor.FieldIsNotNull(valveElement, EpanetStructureConstants.Valves.VALVE_ID));
                using (FOGCursor fogCursor = FOGCursor.MakeUpdateCursor(valveElement.ESRIFeatureClass, valveQueryFilter))
                    foreach (IFeature valveFeature in fogCursor.Features)
                    {
                        string valveId = valveElement.GetRowValue<string>(valveFeature, EpanetStructureConstants.Valves.VALVE_ID);
                        if (pipeValvesRead && !pipeValveGeometryDictionary.ContainsKey(valveId))
                            fogCursor.DeleteCurrent();
                    }
            }
            catch (Exception) {}

            try
            {
                // Moves matching valves to their pipe's midpoint, projected toward the valve
                // layer's spatial reference. The entry is removed after use, so when several
                // valves share one ID, only the first one visited is moved.
                using (FOGCursor fogCursor = FOGCursor.MakeUpdateCursor(valveElement.ESRIFeatureClass, null))
                    foreach (IFeature valveFeature in fogCursor.Features)
                    {
                        string valveId = valveElement.GetRowValue<string>(valveFeature, EpanetStructureConstants.Valves.VALVE_ID);
                        IGeometry middlePointGeometry;
                        if (valveId != null && pipeValveGeometryDictionary.TryGetValue(valveId, out middlePointGeometry))
                        {
                            GeometryUtils.Project(middlePointGeometry, valveElement.ESRISpatialReference);
                            valveFeature.Shape = middlePointGeometry;
                            fogCursor.UpdateCurrent();
                            pipeValveGeometryDictionary.Remove(valveId);
                        }
                    }
            }
            catch (Exception) {}

            #endregion
        }

        /// <summary>
        /// Makes the connection points mirror the manholes that have an ID and a non-null, non-zero
        /// "DemandAllowed" value. It deletes unmatched points, moves matched ones onto the manhole
        /// shape and inserts points for the rest. Each of the four steps swallows its own errors,
        /// so a later step still runs after an earlier one fails.
        /// </summary>
        private void PostManholesImportAction(IFogElement targetElement)
        {
            // Maps a manhole ID, case-insensitively, to a copy of its shape. Entries are removed
            // as points are updated, so what remains at the end is what gets inserted.
            Dictionary<string, IGeometry> manholeGeometryDictionary = new Dictionary<string, IGeometry>(StringComparer.CurrentCultureIgnoreCase);

            #region Save maneuver points from imported manholes

            string manholeIdField;
            string manholeAlignIdField;
            IQueryFilter manholeQueryFilter;
            int manholeIdFieldIndex;
            string manholeId;
            bool manholesRead = false;

            try
            {
                manholeIdField = targetElement.Fields.FindESRIName(StructureConstants.Manholes.MANHOLE_ID);
                manholeAlignIdField = targetElement.Fields.FindESRIName("DemandAllowed");
                // The filter requires an ID and a non-zero "DemandAllowed". Manholes failing it
                // lose their connection points in the next step.
                manholeQueryFilter = GdbUtils.CreateQueryFilter(string.Empty, string.Format("({0} IS NOT NULL) AND ({1} IS NOT NULL) AND ({1}<>0)",
                    manholeIdField, manholeAlignIdField));
                using (FOGCursor fogCursor = FOGCursor.MakeSearchCursor(targetElement.ESRIFeatureClass, manholeQueryFilter, true))
                {
                    manholeIdFieldIndex = targetElement.Fields.FindESRIIndex(StructureConstants.Manholes.MANHOLE_ID);
                    foreach (IFeature manholeFeature in fogCursor.Features)
                    {
                        manholeId = (string)GdbUtils.GetRowValue(manholeFeature, manholeIdFieldIndex);
                        // A manhole with an empty shape is left out, so its connection point is
                        // deleted rather than moved.
                        if (!manholeFeature.Shape.IsNullOrEmpty())
                            manholeGeometryDictionary[manholeId] = manholeFeature.ShapeCopy;
                    }
                }
                CommonUtils.ReleaseComObject(manholeQueryFilter);
                // Reached only if every manhole was read. Otherwise the deletion step is skipped
                // and nothing is removed.
                manholesRead = true;
            }
            catch (Exception) { }
            #endregion

            #region Update connection points with saved maneuver points

            {
                IFogElement connectionPointsElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
                IFogField connectionPointIdField = connectionPointsElement.Fields[StructureConstants.ConnectionPoints.CONNECTION_POINT_ID];

                // Remove connection points
                try
                {
                    // The filter selects connection points with a non-null "ConnectionPointID".
                    IQueryFilter connectionPointQueryFilter = GdbUtils.CreateQueryFilter("", string.Format("{0} IS NOT NULL", connectionPointsElement.Fields.FindESRIName("ConnectionPointID")));
                    using (FOGCursor fogCursor = FOGCursor.MakeUpdateCursor(connectionPointsElement.ESRIFeatureClass, connectionPointQueryFilter))
                    {
                        string connectionPointId;
                        foreach (IFeature connectionPointFeature in fogCursor.Features)
                        {
                            connectionPointId = (string)GdbUtils.GetRowValue(connectionPointFeature, connectionPointIdField.ESRIIndex);
                            // Deletes points whose ID is not a qualifying manhole. This only
                            // happens when the manhole read succeeded.
                            if (manholesRead && !manholeGeometryDictionary.ContainsKey(connectionPointId))
                                fogCursor.DeleteCurrent();
                        }
                    }
                    CommonUtils.ReleaseComObject(connectionPointQueryFilter);
                }
                catch (Exception) { }

                // Update connection points
                try
                {
                    // Walks every connection point with no filter. A point whose ID is found takes
                    // the manhole's shape, projected toward the connection point layer's spatial
                    // reference. Its entry is then removed, so a second point with the same ID
                    // keeps its old shape.
                    using (FOGCursor fogCursor = FOGCursor.MakeUpdateCursor(connectionPointsElement.ESRIFeatureClass, null))
                    {
                        IGeometry manholeMiddlePoint;
                        string connectionPointId;
                        foreach (IFeature connectionPointFeature in fogCursor.Features)
                        {
                            connectionPointId = (string)GdbUtils.GetRowValue(connectionPointFeature, connectionPointIdField.ESRIIndex);
                            if (connectionPointId != null && manholeGeometryDictionary.TryGetValue(connectionPointId, out manholeMiddlePoint))
                            {
                                GeometryUtils.Project(manholeMiddlePoint, connectionPointsElement.ESRISpatialReference);
                                connectionPointFeature.Shape = manholeMiddlePoint;
                                fogCursor.UpdateCurrent();
                                manholeGeometryDictionary.Remove(connectionPointId);
                            }
                        }
                    }
                }
                catch (Exception) { }

                // Create manholes connection points
                try
                {
                    // Inserts one connection point, using a single reused buffer, for each manhole
                    // ID still left in the dictionary. For example, if manholes A, B and C qualify
                    // and only A already had a point, B and C are created here.
                    using (FOGCursor fogCursor = FOGCursor.MakeInsertCursor(connectionPointsElement.ESRIFeatureClass, true))
                    {
                        IFeatureBuffer connectionPointFeatureBuffer = GdbUtils.CreateFeatureBuffer(connectionPointsElement.ESRIFeatureClass);
                        foreach (KeyValuePair<string, IGeometry> manholeInfo in manholeGeometryDictionary)
                        {
                            GdbUtils.SetRowValue(connectionPointFeatureBuffer, connectionPointIdField.ESRIIndex, manholeInfo.Key);
                            connectionPointFeatureBuffer.Shape = GeometryUtils.Project(manholeInfo.Value, connectionPointsElement.ESRISpatialReference);
                            fogCursor.InsertFeature(connectionPointFeatureBuffer);
                        }
                        // The buffer is released after the loop, inside the cursor's using block.
                        CommonUtils.ReleaseComObject(connectionPointFeatureBuffer);
                    }
                }
                catch (Exception) { }
            }

            #endregion
        }
    }
}
