/*
 * Base class for manual assignment strategies. It holds the element, ID field, display name,
 * source and targets of one kind of assignment, checks the element's layer, and hands spatial
 * collection of candidate features to a FogAssignEntityCollector. Subclasses must supply ID
 * extraction from connection rows and assignments, and the creation of new assignments to insert.
 * They may override FindAmong, Check, HasSelectedFeatures and the collector factory, whose
 * defaults are deliberately permissive.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Catchment.Assignment.Manual.Model;
using System;
using ESRI.ArcGIS.Carto;

namespace FOG.Project.Catchment.Assignment.Manual
{
    public abstract class ManualAssignmentStrategy : IFogManualAssignmentStrategy
    {
        public IFogElement Element { get; protected set; }
        public IFogField IdField { get; protected set; }
        public string DisplayName { get; protected set; }
        public IList<IFogAssignTargetClass> Targets { get; protected set; }
        public IFogAssignTargetClass Source { get; protected set; }

        /// <summary>
        /// True only when the element's layer exists, is valid, is selectable and has a non-empty
        /// selection.
        /// </summary>
        public virtual bool HasSelectedFeatures()
        {
            var targetFeatureLayer = Element.ESRIFeatureLayer;
            return IsValidAndSelectable(targetFeatureLayer) && targetFeatureLayer.HasNotEmptySelection();
        }

        public bool IsValidAndSelectableLayer()
        {
            return IsValidAndSelectable(Element.ESRIFeatureLayer);
        }

        protected bool IsValidAndSelectable(IFeatureLayer featureLayer)
        {
            return featureLayer != null && featureLayer.Valid && featureLayer.Selectable;
        }

        /// <summary>
        /// Any exception from building the collector or running the query is swallowed and becomes
        /// an empty result, so callers cannot tell a failure from a query with no hits.
        /// </summary>
        public IFogManualAssignmentNames GetFeatureData(IGeometry queryGeometry, CursorOptions options)
        {
            try
            {
                FogAssignEntityCollector collector = CreateAssignableItemsCollector();
                return collector.GetSelectedRows(queryGeometry, options);
            }
            catch (Exception)
            {
            }

            return new FogManualAssignmentNames();
        }

        /// <summary>
        /// Override point for a differently configured collector; the default copies Element and
        /// IdField, which GetSelectedRows needs.
        /// </summary>
        protected virtual FogAssignEntityCollector CreateAssignableItemsCollector()
        {
            return new FogAssignEntityCollector { TargetElement = Element, IdField = IdField };
        }

        public abstract string GetIdFrom(IFogConnectionTableRow connectionRow);
        public abstract string GetIdFrom(IFogRunoffSourceAssignment assignment);
        /// <summary>
        /// The default ignores id and returns the whole collection unfiltered.
        /// </summary>
        public virtual IFogConnectionTableRowCollection FindAmong(IFogConnectionTableRowCollection rows, string id)
        {
            return rows;
        }
        public abstract IFogRunoffSourceAssignment CreateNewAssignmentToInsert(IManualAssignmentSource source, IFogManualAssignmentNewTarget target);
        /// <summary>
        /// The default reports no errors for any input.
        /// </summary>
        public virtual IEnumerable<IAreaAssignmentError> Check(IEnumerable<IFogRunoffSourceAssignment> assignments)
        {
            return new IAreaAssignmentError[0];
        }

        /// <summary>
        /// Keeps an assignment when its source element name equals this element's internal name. If
        /// this element is the connection points element, every assignment is kept. Where is lazy,
        /// so Element is read when the result is enumerated.
        /// </summary>
        public IEnumerable<IFogRunoffSourceAssignment> ChooseAssociatedAssignments(IEnumerable<IFogRunoffSourceAssignment> assignments)
        {
            return assignments.Where(assignment => Element.InternalName == assignment.SourceElementName || Element.InternalName == StructureConstants.ConnectionPoints.ELEMENT_NAME);
        }
    }
}
