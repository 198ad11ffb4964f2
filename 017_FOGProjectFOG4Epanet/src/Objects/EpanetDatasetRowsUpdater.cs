/*
 * Extends the dataset row updater with EPANET rules for consumers, pipes and catchments.
 * Initialize subscribes to creation events on the population, industry and meter feature classes.
 * New consumers get a default id, a pattern from the first simulation row and a demand zone from
 * the first intersecting catchment, or "MainD" when none intersects; a consumer whose shape
 * changes gets only the demand zone again. When pipes are created or changed, the diameter is
 * recomputed from the inner diameter, both through the row hooks and through the pipe length rule.
 * Deleting the catchment with id MainD keeps a copy of that row, which Dispose releases together
 * with the event subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using FOG.Common;
using FOG.Common.ArcGisSystem.Events;
using FOG.Common.Utilities;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Catchment;
using FOG.Project.Objects;
using FOG.Project.Objects.Synchronization;
using FOG.Project.Objects.Synchronization.Rules;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Project.FOG4Epanet.Objects
{
    internal class EpanetDatasetRowsUpdater : FogDatasetRowsUpdater
    {
        /// <summary>
        /// Keeps one emitter per consumer class subscribed in Initialize, so that Dispose can
        /// unsubscribe them.
        /// </summary>
        private List<IFogObjectClassEvents> m_consumerClassEventList = new List<IFogObjectClassEvents>();
        /// <summary>
        /// Set in OnDeletingRow and released in Dispose.
        /// </summary>
        private IFeatureBuffer m_deletedMainDCatchment;

        public override void Initialize(ICalveNia project)
        {
            base.Initialize(project);

            // Any failure, such as an element missing from the structure, is swallowed; classes
            // subscribed before the failure stay subscribed.
            try
            {
                var ElementList = new[]
                {
                    EpanetStructureConstants.Populations.ELEMENT_NAME,
                    EpanetStructureConstants.Industries.ELEMENT_NAME,
                    EpanetStructureConstants.Meters.ELEMENT_NAME
                };
                foreach (var elementName in ElementList)
                {
                    var elem = this.Structure[elementName];
                    var fc = elem.ESRIFeatureClass;
                    // Routes the feature class's create events to the one-argument
                    // OnCreateConsumer.
                    var consumerEmmiter = FogContextEventFactoryProvider.Default.EventsFactory.CreateObjectClassEventsEmitter(fc);
                    consumerEmmiter.OnCreate += this.OnCreateConsumer;
                    this.m_consumerClassEventList.Add(consumerEmmiter);
                }
            }
            catch (Exception)
            {
            }
        }

        private void OnCreateConsumer(IObject obj)
        {
            try
            {
                // Resolves the element from the dataset name of the object's class. Objects of
                // unknown classes are ignored, and any exception is only written to the trace.
                var elem = this.Structure.GetElementByDatabaseName(((IDataset)obj.Class).Name);
                if (elem is null)
                    return;
                this.OnCreateConsumer(obj, elem);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        protected override void OnCreatingRow(IRowBuffer rowBuffer, IFogElement rowElement)
        {
            base.OnCreatingRow(rowBuffer, rowElement);
            // Only buffers that are also objects get consumer defaults, while every buffer goes
            // through the diameter step, which itself filters to pipes.
            if (rowBuffer is IObject)
                this.OnCreateConsumer((IObject)rowBuffer, rowElement);
            this.OnChangePipeDiameter(rowBuffer, rowElement);
        }

        protected override void OnChangingRow(IRow row, IFogElement rowElement)
        {
            base.OnChangingRow(row, rowElement);
            // Both helpers return early for elements they don't handle, so every changed row can
            // pass through both of them.
            this.OnChangeConsumer((IObject)row, rowElement);
            this.OnChangePipeDiameter(row, rowElement);
        }

        public override void OnDeletingRow(IRow row)
        {
            try
            {
                // Only features of feature classes with an object id are examined. Errors are
                // swallowed so that the base handler always runs, and it runs after the copy is
                // taken.
                if (row is IFeature &&
                    row.Table is IFeatureClass &&
                    row.HasOID)
                {
                    var catchment = this.Structure[StructureConstants.Catchments.ELEMENT_NAME];
                    if (GdbUtils.Equals((IFeatureClass)row.Table, catchment.ESRIFeatureClass))
                    {
                        var id = catchment.GetRowValue<string>(
                            (IRowBuffer)row, StructureConstants.Catchments.CATCHMENT_ID);

                        // Matches the id ignoring case under the current culture, so "maind" also
                        // counts.
                        if (string.Equals(id, "MainD", StringComparison.CurrentCultureIgnoreCase))
                        {
                            var copier = new RowValueCopier();
                            // Maps the catchment table onto itself, so that CopyValuesToNewBuffer
                            // yields a new buffer holding the deleted row's values.
                            copier.InitializeMappingToItsel(catchment.ESRITable);
                            this.m_deletedMainDCatchment = (IFeatureBuffer)copier.CopyValuesToNewBuffer(row);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            base.OnDeletingRow(row);
        }

        /// <summary>
        /// The base's pipe length rule is replaced by one that, after the length, also calculates
        /// the EPANET pipe attributes below when the rule applies.
        /// </summary>
        protected override UpdatePipeLengthRule CreatePipeLengthRule()
        {
            // The rule hands in a callback for the base length calculation. Calling it first means
            // the attributes are computed after the length.
            return new PipeAttributesRule((pipeRowBuffer, element, calculateLength) =>
            {
                calculateLength();
                CalculatePipeAttributes(pipeRowBuffer);
            });
        }

        /// <summary>
        /// Sets the diameter to the inner diameter divided by 1000, with null counting as 0; for
        /// example, 150 gives 0.15. Non-feature buffers are always updated. Features are updated
        /// only when IRowChanges reports a changed inner diameter. Errors are swallowed.
        /// </summary>
        protected virtual void CalculatePipeAttributes(IRowBuffer pipeRowBuffer)
        {
            try
            {
                var pipes = this.Structure[StructureConstants.Pipes.ELEMENT_NAME];
                var innerIndex = pipes.Fields.FindESRIIndex(EpanetStructureConstants.Pipes.INNER_DIAMETER);
                if (!(pipeRowBuffer is IFeature) ||
                    (pipeRowBuffer is IRowChanges && ((IRowChanges)pipeRowBuffer).get_ValueChanged(innerIndex)))
                {
                    var inner = GdbUtils.GetRowValue(pipeRowBuffer, innerIndex);
                    var innerDiam = CommonUtils.IsNull(inner) ? 0 : (Convert.ToDouble(inner) / 1000);

                    GdbUtils.SetRowValue(pipeRowBuffer,
                        pipes.Fields.FindESRIIndex(StructureConstants.Pipes.DIAMETER), innerDiam);
                }
            }
            catch (Exception)
            {
            }
        }

        private void OnChangeConsumer(IObject obj, IFogElement consumerElement)
        {
            // Handles only dataset elements listed in CONSUMER_ELEMENT_AND_TYPE_NAMES, and only
            // when the shape changed, so attribute-only edits keep the current demand zone id.
            if ((consumerElement.ClassType != ObjectClassType.Dataset) ||
                (!EpanetConsumerTypesDescription.CONSUMER_ELEMENT_AND_TYPE_NAMES
                    .Select(pair => pair.Key)
                    .Contains(consumerElement.InternalName)))
                return;

            var feature = (IFeature)obj;
            if (!((IFeatureChanges)feature).ShapeChanged)
                return;

            var hasIntersectedDemandZone = this.AssignIntersectingDemandZoneToConsumer(consumerElement, (IFeatureBuffer)feature);
            if (!hasIntersectedDemandZone)
            {
                //set MAIN DEMAND ZONE ID.
                consumerElement.SetRowValue(feature, EpanetStructureConstants.Consumer.DEMAND_ZONE_ID, "MainD");
            }
        }

        /// <summary>
        /// Searches for catchments with a non-null id that intersect the consumer's shape, after
        /// projecting it into the catchment spatial reference. The first match with a non-empty
        /// shape sets the demand zone id and stops the search. Returns false, with the field
        /// unchanged, when no catchment qualifies.
        /// </summary>
        private bool AssignIntersectingDemandZoneToConsumer(IFogElement consumerElement,
            IFeatureBuffer feature)
        {
            bool hasIntersectedDemandZone = false;

            var catchments = this.Structure[StructureConstants.Catchments.ELEMENT_NAME];
            var catchmentIdField = catchments.Fields.IDField;

            var projectedShape = GeometryUtils.CopyAndProject(
                feature.Shape, catchments.ESRISpatialReference);

            var filter = GdbUtils.CreateSpatialFilter(
                FOGCursor.MakeFieldsList(catchments, true, true, catchmentIdField.InternalName),
                string.Format("{0} IS NOT NULL", catchmentIdField.ESRIName),
                projectedShape,
                catchments.Fields.ShapeFieldName,
                esriSpatialRelEnum.esriSpatialRelIntersects);

            using (var search = FOGCursor.MakeSearchCursor(catchments.ESRIFeatureClass, filter, true))
            {
                foreach (var cf in search.Features)
                {
                    if (!GeometryUtils.IsNullOrEmpty(cf.Shape))
                    {
                        var catchmentId = (string)GdbUtils.GetRowValue(cf, catchmentIdField.ESRIIndex);
                        consumerElement.SetRowValue(feature, EpanetStructureConstants.Consumer.DEMAND_ZONE_ID, catchmentId);
                        hasIntersectedDemandZone = true;
                        break;
                    }
                }
            }

            // The filter and the projected copy are released after the using block has closed the
            // cursor.
            CommonUtils.ReleaseComObjects(filter, projectedShape);

            return hasIntersectedDemandZone;
        }

        /// <summary>
        /// Called both from the class create event and from OnCreatingRow. It fills the id, then
        /// the pattern, then the demand zone, falling back to MainD.
        /// </summary>
        private void OnCreateConsumer(IObject obj, IFogElement consumerElement)
        {
            if ((consumerElement.ClassType != ObjectClassType.Dataset)
                || (consumerElement.ESRIFeatureClass == null))
                return;

            var name = consumerElement.InternalName;

            if (!EpanetConsumerTypesDescription.CONSUMER_ELEMENT_AND_TYPE_NAMES
                    .Select(pair => pair.Key).Contains(name))
                return;

            var feature = (IFeatureBuffer)obj;

            this.SetDefaultConsumerId(consumerElement, feature);
            this.SetDefaultPattern(consumerElement, feature);

            var hasIntersectedDemandZone = this.AssignIntersectingDemandZoneToConsumer(consumerElement, feature);
            if (!hasIntersectedDemandZone)
            {
                //set MAIN DEMAND ZONE ID.
                consumerElement.SetRowValue(feature, EpanetStructureConstants.Consumer.DEMAND_ZONE_ID, "MainD");
            }
        }

        /// <summary>
        /// A non-empty id is kept. Otherwise the prefix is the first three characters of the
        /// internal name plus an underscore (for example, "Meters" gives "Met_"), and
        /// GetFreeObjectName picks a free name with that prefix.
        /// </summary>
        private void SetDefaultConsumerId(IFogElement consumerElement, IFeatureBuffer feature)
        {
            var name = consumerElement.InternalName;
            var idFieldCombinedIndex = consumerElement.Fields.FaceIDField.ESRIIndex;
            if (string.IsNullOrEmpty((string)GdbUtils.GetRowValue(feature, idFieldCombinedIndex)))
            {
                var newId = this.GetFreeObjectName(
                    consumerElement, name.Substring(0, 3) + "_");

                GdbUtils.SetRowValue(feature, idFieldCombinedIndex, newId);
            }
        }

        private void SetDefaultPattern(IFogElement consumerElement, IFeatureBuffer feature)
        {
            //Set Consumers Pattern if not set.
            if (string.IsNullOrEmpty(
                    consumerElement.GetRowValue(feature, EpanetStructureConstants.Consumer.PATTERN_ID) as string))
            {
                // Takes the pattern from the first row the simulation cursor returns; when the
                // table is empty, the pattern stays unset.
                var simulation = this.Structure[EpanetStructureConstants.Simulation.ELEMENT_NAME];
                using (var simulationSearch = FOGCursor.MakeSearchCursor(
                    simulation.ESRITable, null, true)
                    )
                {
                    if (simulationSearch.GetNext())
                    {
                        var pattern = simulation.GetRowValue(
                            simulationSearch.CurrentRow,
                            EpanetStructureConstants.Simulation.PATTERN);
                        consumerElement.SetRowValue(feature, EpanetStructureConstants.Consumer.PATTERN_ID, pattern);
                    }
                }
            }
        }

        /// <summary>
        /// Releases the saved catchment copy and detaches every consumer handler, so the emitters
        /// stop calling into this instance.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CommonUtils.ReleaseComObject(this.m_deletedMainDCatchment);
                this.m_deletedMainDCatchment = null;
                foreach (var eventChecker in this.m_consumerClassEventList)
                {
                    eventChecker.OnCreate -= this.OnCreateConsumer;
                }
                this.m_consumerClassEventList.Clear();
                this.m_consumerClassEventList = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Recalculate the diameter parameter in meters in case inner diameter parameter has been changed.
        /// </summary>
        private void OnChangePipeDiameter(IRowBuffer pipeRow, IFogElement pipeElement)
        {
            if (pipeElement.InternalName != StructureConstants.Pipes.ELEMENT_NAME)
                return;

            // Same conversion as CalculatePipeAttributes, but applied through the element's
            // helpers and only for the pipe element; for example, an inner diameter of 200 gives
            // 0.2, and a null gives 0.
            var innerDiameterIndex = pipeElement.Fields.FindESRIIndex(EpanetStructureConstants.Pipes.INNER_DIAMETER);
            // Buffers that do not track changes always have the diameter recomputed.
            if (!(pipeRow is IRowChanges) ||
                ((IRowChanges)pipeRow).get_ValueChanged(innerDiameterIndex))
            {
                var innerDiameter = pipeElement.GetNullableRowValue<double>(pipeRow,
                    EpanetStructureConstants.Pipes.INNER_DIAMETER) ?? 0;
                pipeElement.SetRowValue(pipeRow, StructureConstants.Pipes.DIAMETER, innerDiameter / 1000);
            }
        }
    }
}
