/*
 * Represents a consumer feature as an editable object whose properties cover identity, demand
 * inputs, allocation settings, zone lookups and the projected demand node. Editing amount, factor,
 * coefficient or the lock flag recomputes the demand unless it is locked. Store compares the
 * stored and current key, demand node, pattern and demand before calling the base store, then
 * writes the consumer's row in the demand node table if any of them changed. Last, it recalculates
 * the catchment of the consumer's demand zone. The nested ManualAssigner reads the values it needs
 * before the base store and later does all the demand node table reads and writes.
 */
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using ESRI.ArcGIS.Geometry;
using System;
using System.Collections.Generic;
using FOG.Project.FOG4Epanet.Catchment;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Class for consumer feature in the project
    /// </summary>
    internal sealed class EpanetConsumerObject : FogObject
    {
        #region Constructor

        /// <summary>
        /// Class constructor. Creates new instance of the class
        /// </summary>
        /// <param name="parentGroup">string: Name of the Parent group</param>
        /// <param name="feature">IFeature: Feature to use</param>
        /// <param name="objectGroup">IFogObjectGroup: object group element</param>
        /// <param name="project">ICalveNia: Parent project</param>
        public EpanetConsumerObject(
            string parentGroup, IFeature feature,
            IFogObjectGroup objectGroup, ICalveNia project)
            : base(parentGroup, feature, objectGroup, project)
        {
            // The key property is named after the group's key field, so it matches whatever ID
            // field the consumer element defines.
            AddProperty(new InternalProperty(objectGroup.KeyField, FogObjectPropertyType.Text) as IObjectProperty);
            AddProperty(new InternalProperty("Comment", FogObjectPropertyType.Text) as IObjectProperty);
            AddProperty(new InternalProperty("SiteID1", FogObjectPropertyType.Text) as IObjectProperty);
            AddProperty(new InternalProperty("SiteID2", FogObjectPropertyType.Text) as IObjectProperty);
            AddProperty(new InternalProperty("Type", FogObjectPropertyType.Text) as IObjectProperty);

            //amount block
            AddProperty(new InternalProperty("LockDemand", FogObjectPropertyType.TrueFalse) as IObjectProperty);
            // Amount, Factor and Coefficient are multiplied into DEMAND by SetValueNoValidation.
            AddProperty(new InternalProperty("Amount", FogObjectPropertyType.Decimal) as IObjectProperty);
            AddProperty(new InternalProperty("Factor", FogObjectPropertyType.Decimal) as IObjectProperty);
            AddProperty(new InternalProperty("Coefficient", FogObjectPropertyType.Decimal) as IObjectProperty);
            AddProperty(new InternalProperty(EpanetStructureConstants.Consumer.DEMAND
                , FogObjectPropertyType.Decimal) as IObjectProperty);

            // Pattern IDs are looked up among the time series IDs of the time series element.
            var pattern = new InternalProperty(EpanetStructureConstants.Consumer.PATTERN_ID,
                                               FogObjectPropertyType.Lookup) as IObjectProperty;
            pattern.LookupTable = new PropertyLookupTable(
                StructureConstants.TimeSeries.ELEMENT_NAME,
                StructureConstants.TimeSeries.TIME_SERIES_ID)
                as ILookupTableReference;
            AddProperty(pattern);

            // The allocation method and snapping radius are the two fields whose edits make
            // EpanetConsumerGroupReallocator reset a consumer.
            AddProperty(new InternalProperty(EpanetStructureConstants.Consumer.ALLOCATION_METHOD,
                                               FogObjectPropertyType.List) as IObjectProperty);
            AddProperty(new InternalProperty(EpanetStructureConstants.Consumer.SNAPPING_RADIUS,
                                               FogObjectPropertyType.Decimal) as IObjectProperty);

            //projected geometry
            AddProperty(new InternalProperty(EpanetStructureConstants.Consumer.DEMAND_NODE_ID,
                                               FogObjectPropertyType.Text) as IObjectProperty);
            AddProperty(new InternalProperty(EpanetStructureConstants.Consumer.PIPE_ID,
                                               FogObjectPropertyType.Text) as IObjectProperty);

            //zone block
            var zone = new InternalProperty(EpanetStructureConstants.Consumer.DEMAND_ZONE_ID,
                                            FogObjectPropertyType.Lookup) as IObjectProperty;
            // The demand zone ID is looked up among catchment IDs; Store passes this value to the
            // catchment recalculation.
            zone.LookupTable = new PropertyLookupTable(
                StructureConstants.Catchments.ELEMENT_NAME,
                StructureConstants.Catchments.CATCHMENT_ID)
                as ILookupTableReference;
            AddProperty(zone);

            AddProperty(new InternalProperty("DemandBoundary", FogObjectPropertyType.TrueFalse) as IObjectProperty);

            var pressureZone = new InternalProperty("PressureZoneID",
                                            FogObjectPropertyType.Lookup) as IObjectProperty;
            // The pressure zone ID is looked up among the IDs of the pressure zone element.
            pressureZone.LookupTable = new PropertyLookupTable(
            EpanetStructureConstants.PressureZones.ELEMENT_NAME,
                EpanetStructureConstants.PressureZones.PRESSURE_ZONE_ID)
                as ILookupTableReference;
            AddProperty(pressureZone);
            AddProperty(new InternalProperty("DataOriginSource", FogObjectPropertyType.List) as IObjectProperty);

            // This runs only after every property has been registered.
            InitReplacingNulls();
        }

        #endregion Constructor

        #region Base implementations

        protected override IFogObjectControl InstantiateControl()
        {
            return new EpanetConsumerControl(this, Group.GroupName, Group.GroupFactory);
        }

        /// <summary>
        /// The base setter runs first, so the GetValue calls below already see the new value. For
        /// example, Amount 10, Factor 2 and Coefficient 1.5 give a demand of 10 * 2 * 1.5 = 30. If
        /// any of the three is null, the demand is set to null. Convert.ToBoolean turns a null lock
        /// into false, so an unset lock counts as unlocked. The inner call for DEMAND does not
        /// match the four names, so the recursion stops there.
        /// </summary>
        public override void SetValueNoValidation(string sName, object value)
        {
            base.SetValueNoValidation(sName, value);
            if (sName == "Amount" || sName == "Factor" || sName == "Coefficient" || sName == "LockDemand")
            {
                bool lockDemand = Convert.ToBoolean(GetValue("LockDemand"));
                if (!lockDemand)
                {
                    object amount = GetValue("Amount");
                    object factor = GetValue("Factor");
                    object coeff = GetValue("Coefficient");
                    object demand = null;
                    if (amount != null && factor != null && coeff != null)
                    { demand = Convert.ToDouble(amount) * Convert.ToDouble(factor) * Convert.ToDouble(coeff); }
                    SetValueNoValidation(EpanetStructureConstants.Consumer.DEMAND, demand);
                }
            }
        }

        /// <summary>
        /// Initialize and IsReassignmentRequired are called before base.Store, while stored and
        /// current values can still differ. The demand node table is written only afterwards, once
        /// the consumer itself has been stored.
        /// </summary>
        public override bool Store()
        {
            var assigner = new ManualAssigner(this);
            assigner.Initialize();
            var needReassignment = assigner.IsReassignmentRequired();
            bool result = base.Store();
            if (needReassignment)
            { assigner.Assign(); }
            // Any exception from the recalculation, including a failed cast of the catchment
            // engine, is discarded. The returned value therefore comes only from base.Store.
            try
            {
                ((EpanetCatchmentEngine)Structure.Catchment).
                    CalculateCatchment((string)GetValue(EpanetStructureConstants.Consumer.DEMAND_ZONE_ID));
            }
            catch { }//calc zone isn't important
            return result;
        }

        #endregion Base implementations

        /// <summary>
        /// Keeps the consumer's row in the demand node table in line with its key, demand node,
        /// pattern and type.
        /// </summary>
        private class ManualAssigner
        {
            /// <summary>
            /// This is the key held before the store, so a renamed consumer's existing row can
            /// still be found by its old ID.
            /// </summary>
            private string m_prevСonsumerID;
            /// <summary>
            /// Read from the current value during Initialize; when it is null or empty, Assign
            /// deletes the consumer's row.
            /// </summary>
            private string m_storedDemandNodeID;
            /// <summary>
            /// Built at the start of Assign and shared by the helper methods, then released and
            /// cleared at the end of Assign, so the helpers work only inside Assign.
            /// </summary>
            private IQueryFilter m_demandNodeTableQueryFilter;

            public ManualAssigner(EpanetConsumerObject consumerObject)
            { ConsumerObject = consumerObject; }

            private EpanetConsumerObject ConsumerObject { get; set; }

            public void Initialize()
            {
                m_prevСonsumerID = (string) ConsumerObject.GetStoredValue(ConsumerObject.Group.KeyField);
                m_storedDemandNodeID = (string) ConsumerObject.GetValue(EpanetStructureConstants.Consumer.DEMAND_NODE_ID);
            }

            public bool IsReassignmentRequired()
            {
                string prevconsumerID = (string)ConsumerObject.GetStoredValue(ConsumerObject.Group.KeyField);
                string prevDemandNodeID = (string)ConsumerObject.GetStoredValue(EpanetStructureConstants.Consumer.DEMAND_NODE_ID);
                string prevPatternID = (string)ConsumerObject.GetStoredValue(EpanetStructureConstants.Consumer.PATTERN_ID);
                double prevDemand = Convert.ToDouble(ConsumerObject.GetStoredValue(EpanetStructureConstants.Consumer.DEMAND));

                string consumerID = (string)ConsumerObject.GetValue(ConsumerObject.Group.KeyField);
                string demandNodeID = (string)ConsumerObject.GetValue(EpanetStructureConstants.Consumer.DEMAND_NODE_ID);
                string patternID = (string)ConsumerObject.GetValue(EpanetStructureConstants.Consumer.PATTERN_ID);
                string demandZoneID = (string)ConsumerObject.GetValue(EpanetStructureConstants.Consumer.DEMAND_ZONE_ID);
                double demand = Convert.ToDouble(ConsumerObject.GetValue(EpanetStructureConstants.Consumer.DEMAND));

                return (prevconsumerID != consumerID) || (prevDemandNodeID != demandNodeID) || (prevDemand != demand) || (prevPatternID != patternID);
            }

            /// <summary>
            /// Chooses one of three actions: with no demand node it deletes the consumer's rows;
            /// with an existing row it updates that row; otherwise it inserts a new row.
            /// </summary>
            public void Assign()
            {
                var demandNodeTable = ConsumerObject.Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
                var demandNodeTableFC = demandNodeTable.ESRIFeatureClass;

                // A consumer never stored before has no prior key, so its current key is used.
                if (String.IsNullOrEmpty(m_prevСonsumerID))
                { m_prevСonsumerID = (string)ConsumerObject.GetValue(ConsumerObject.Group.KeyField); }

                // The filter matches the pre-store key, and quotes are doubled, so an ID of a'b is
                // written as 'a''b' in the clause.
                m_demandNodeTableQueryFilter = GdbUtils.CreateQueryFilter("", String.Format("{0}='{1}'",
                    demandNodeTable.Fields.FindESRIName(EpanetStructureConstants.DemandNodeTable.CONSUMER_ID), EscapeQuotes(m_prevСonsumerID)));

                if (String.IsNullOrEmpty(m_storedDemandNodeID))
                { DeleteDemandNodeTableFeature(demandNodeTableFC); }
                else
                {
                    if (IsDemandNodeTableFeatureFeatureExisting(demandNodeTableFC))
                    { UpdateExistingDemandNodeTableFeature(demandNodeTableFC); }
                    else
                    { InsertNewDemandNodeTableFeature(demandNodeTableFC); }
                }
                CommonUtils.ReleaseComObject(m_demandNodeTableQueryFilter);
                m_demandNodeTableQueryFilter = null;
                // The element is refreshed once the table writes are finished.
                demandNodeTable.Refresh();
            }

            private static string EscapeQuotes(string value)
            { return value == null ? null : value.Replace("'", "''"); }

            private bool IsDemandNodeTableFeatureFeatureExisting(IFeatureClass demandNodetableFC)
            {
                // Any count of one or more matching rows counts as existing.
                var count = GdbUtils.GetFeatureCount(demandNodetableFC, m_demandNodeTableQueryFilter);
                return count > 0;
            }

            /// <summary>
            /// Removes every row that matches the consumer filter.
            /// </summary>
            private void DeleteDemandNodeTableFeature(IFeatureClass demandNodetableFC)
            { GdbUtils.ClearFeatureClass(demandNodetableFC, m_demandNodeTableQueryFilter); }

            private void UpdateExistingDemandNodeTableFeature(IFeatureClass demandNodetableFC)
            {
                // Only the first matching row is updated.
                using (FOGCursor featureCursor = FOGCursor.MakeUpdateCursor(demandNodetableFC, m_demandNodeTableQueryFilter))
                {
                    if (featureCursor.GetNext())
                    {
                        UpdateDemandNodeFeature((IFeatureBuffer)featureCursor.CurrentFeature);
                        featureCursor.UpdateCurrent();
                    }
                }
            }

            private void InsertNewDemandNodeTableFeature(IFeatureClass demandNodetableFC)
            {
                using (FOGCursor featureCursor = FOGCursor.MakeInsertCursor(demandNodetableFC))
                {
                    // The buffer is filled, inserted, then released inside the cursor scope.
                    IFeatureBuffer featureBuffer = GdbUtils.CreateFeatureBuffer(demandNodetableFC);
                    UpdateDemandNodeFeature(featureBuffer);
                    featureCursor.InsertFeature(featureBuffer);
                    CommonUtils.ReleaseComObject(featureBuffer);
                    featureBuffer = null;
                }
            }

            /// <summary>
            /// Fills a demand node row with the demand node ID, the consumer's current key (so a
            /// renamed consumer's row takes the new ID), the pattern and the demand type. The zone,
            /// factor and point are read from the manhole whose ID equals the demand node ID.
            /// Transfer demand and demand are both set to 0. The shape is a line from the consumer
            /// to that manhole, and the coefficient comes from the demand zone table.
            /// </summary>
            private void UpdateDemandNodeFeature(IFeatureBuffer demandNodeTableFeatureBuffer)
            {
                IFogElement demandNodeTable = ConsumerObject.Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
                var demandNodeID = ConsumerObject.GetValue(EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID);
                demandNodeTable.SetRowValue(demandNodeTableFeatureBuffer,
                    EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID, demandNodeID);
                demandNodeTable.SetRowValue(demandNodeTableFeatureBuffer,
                    EpanetStructureConstants.DemandNodeTable.CONSUMER_ID,
                    ConsumerObject.GetValue(ConsumerObject.Group.KeyField));
                demandNodeTable.SetRowValue(demandNodeTableFeatureBuffer,
                    EpanetStructureConstants.DemandNodeTable.PATTERN_ID,
                    ConsumerObject.GetValue(EpanetStructureConstants.Consumer.PATTERN_ID));
                string demandType = GetDemandType();
                demandNodeTable.SetRowValue(demandNodeTableFeatureBuffer,
                    EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE, demandType);

                string demandZoneID;
                double demandFactor;
                IGeometry demandNodePoint;
                GetDemandNodeParameters(demandNodeID, out demandZoneID, out demandFactor, out demandNodePoint);
                demandNodeTable.SetRowValue(demandNodeTableFeatureBuffer,
                    EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID, demandZoneID);
                demandNodeTable.SetRowValue(demandNodeTableFeatureBuffer,
                    EpanetStructureConstants.DemandNodeTable.DEMAND_FACTOR, demandFactor);
                demandNodeTable.SetRowValue(demandNodeTableFeatureBuffer,
                    EpanetStructureConstants.DemandNodeTable.TRANSFER_DEMAND, (short)0);
                demandNodeTable.SetRowValue(demandNodeTableFeatureBuffer,
                    EpanetStructureConstants.DemandNodeTable.DEMAND, 0);
                // The line is built before the manhole point copy is released.
                IPolyline polyline = ConstructDemandConnectingGeometry(demandNodeTable, demandNodePoint);
                demandNodeTableFeatureBuffer.Shape = polyline;
                CommonUtils.ReleaseComObject(demandNodePoint);
                demandNodePoint = null;

                // The coefficient depends on the zone taken from the manhole, so it is fetched
                // only after GetDemandNodeParameters.
                double demandCoefficient = GetDemandCoefficientFromDemandZone(demandType, demandZoneID);

                demandNodeTable.SetRowValue(demandNodeTableFeatureBuffer,
                    EpanetStructureConstants.DemandNodeTable.DEMAND_COEFF, demandCoefficient);
            }

            /// <summary>
            /// Projects both the consumer geometry and the manhole point into the demand node
            /// table's spatial reference. If either of them is null or empty, the array keeps two
            /// null entries.
            /// </summary>
            private IPolyline ConstructDemandConnectingGeometry(IFogElement demandNodeTableElement, IGeometry demandNodePoint)
            {
                IPoint[] pointsLine = new IPoint[2];

                if (!demandNodePoint.IsNullOrEmpty() && !ConsumerObject.Geometry.IsNullOrEmpty())
                {
                    pointsLine[0] = GeometryUtils.Project(
                        GeometryUtils.CreateCopy(ConsumerObject.Geometry),
                        demandNodeTableElement.ESRISpatialReference) as IPoint;
                    pointsLine[1] = GeometryUtils.Project(
                        GeometryUtils.CreateCopy(demandNodePoint),
                        demandNodeTableElement.ESRISpatialReference) as IPoint;
                }
                return GeometryUtils.CreatePolyline(pointsLine);
            }

            /// <summary>
            /// Leaves the zone null, the factor 1.0 and the point null when no manhole matches.
            /// Otherwise the first matching manhole supplies all three values.
            /// </summary>
            private void GetDemandNodeParameters(object demandNodeID,
                out string demandZoneID, out double demandFactor, out IGeometry demandNodePoint)
            {
                demandZoneID = null;
                demandFactor = 1.0f;
                demandNodePoint = null;

                IFogElement manholesElement = ConsumerObject.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogField idField = manholesElement.Fields.IDField;
                IFogField cathcmentIDField = manholesElement.Fields[EpanetStructureConstants.Manholes.CATCHMENT_ID];
                IFogField demandFactorField = manholesElement.Fields[EpanetStructureConstants.Manholes.DEMAND_FACTOR];

                // The ID, catchment and demand factor fields are named in the field list.
                IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(manholesElement, true, true,
                    idField.InternalName, cathcmentIDField.InternalName, demandFactorField.InternalName),
                    String.Format("{0}='{1}'", idField.ESRIName, EscapeQuotes(Convert.ToString(demandNodeID))));
                using (FOGCursor featureCursor = FOGCursor.MakeSearchCursor(manholesElement.ESRIFeatureClass, queryFilter, true))
                {
                    if (featureCursor.GetNext())
                    {
                        demandZoneID = (string)GdbUtils.GetRowValue(featureCursor.CurrentFeature, cathcmentIDField.ESRIIndex);
                        // A null demand factor converts to 0, not to the default of 1.0.
                        demandFactor = Convert.ToDouble(GdbUtils.GetRowValue(featureCursor.CurrentFeature, demandFactorField.ESRIIndex));
                        // ShapeCopy gives the caller its own point, which UpdateDemandNodeFeature
                        // releases.
                        demandNodePoint = featureCursor.CurrentFeature.ShapeCopy;
                    }
                }
                CommonUtils.ReleaseComObject(queryFilter);
                queryFilter = null;
            }

            /// <summary>
            /// Returns 1.0 when the zone is null or when no row matches both the zone and the
            /// demand type. Otherwise the first matching row's coefficient is returned.
            /// </summary>
            private double GetDemandCoefficientFromDemandZone(string demandType, string demandZoneID)
            {
                double result = 1.0f;
                if (demandZoneID != null)
                {
                    IFogElement demandZoneTable = ConsumerObject.Structure[EpanetStructureConstants.DemandZoneTable.ELEMENT_NAME];
                    IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, String.Format("{0}='{1}' AND {2}='{3}'",
                        demandZoneTable.Fields.FindESRIName(EpanetStructureConstants.DemandZoneTable.DEMAND_ZONE_ID), EscapeQuotes(demandZoneID),
                        demandZoneTable.Fields.FindESRIName(EpanetStructureConstants.DemandZoneTable.DEMAND_TYPE), EscapeQuotes(demandType)));
                    using (FOGCursor featureCursor = FOGCursor.MakeSearchCursor(demandZoneTable.ESRITable, queryFilter, true))
                        if (featureCursor.GetNext())
                        {
                            result = Convert.ToDouble(GdbUtils.GetRowValue(featureCursor.CurrentRow,
                                demandZoneTable.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DEMAND_COEFF)));
                        }
                    CommonUtils.ReleaseComObject(queryFilter);
                    queryFilter = null;
                }
                return result;
            }

            /// <summary>
            /// Maps the group name to Population, Industry or Meter. Any other group gives null,
            /// which String.Format writes as an empty string in the demand zone query.
            /// </summary>
            private string GetDemandType()
            {
                string demandType = null;
                if (ConsumerObject.Group.GroupName == EpanetStructureConstants.Populations.ELEMENT_NAME)
                    demandType = "Population";
                else if (ConsumerObject.Group.GroupName == EpanetStructureConstants.Industries.ELEMENT_NAME)
                    demandType = "Industry";
                else if (ConsumerObject.Group.GroupName == EpanetStructureConstants.Meters.ELEMENT_NAME)
                    demandType = "Meter";
                return demandType;
            }
        }
    }
}
