/*
 * Serves as the base class for one kind of manual-assignment target. It collects the rows that a
 * query geometry hits, checks runoff-source assignments for errors, and picks out the assignments
 * that belong to its element. Subclasses supply id extraction and the construction of new
 * assignments. GetFeatureData and Check each build a fresh helper through an overridable factory,
 * and both read Element and IdField, so a subclass must set those before either is called.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using FOG.Interfaces;
using FOG.Project.Catchment.Assignment.Manual.Model;
using ESRI.ArcGIS.Geometry;

namespace FOG.Project.Catchment.Assignment.Manual
{
    public abstract class FogManualAssignmentClass : IFogManualAssignmentClass
    {
        public IFogElement Element { get; protected set; }
        public IFogField IdField { get; protected set; }

        /// <summary>
        /// Any exception from building the collector or running the query is swallowed, and the
        /// caller gets an empty FogManualAssignmentNames instead of an error.
        /// </summary>
        public IFogManualAssignmentNames GetFeatureData(IGeometry queryGeometry, CursorOptions options)
        {
            try
            {
                var collector = CreateAssignableItemsCollector();
                return collector.GetSelectedRows(queryGeometry,options);
            }
            catch (System.Exception)
            {
            }
            return new FogManualAssignmentNames();
        }

        protected virtual FogAssignEntityCollector CreateAssignableItemsCollector()
        {
            return new FogAssignEntityCollector {TargetElement = Element, IdField = IdField};
        }

        /// <summary>
        /// The base version returns the rows untouched and ignores id; a subclass that needs
        /// filtering must override it.
        /// </summary>
        public virtual IFogConnectionTableRowCollection FindAmong(IFogConnectionTableRowCollection rows, string id)
        {
            return rows;
        }

        protected bool IsValidAndSelectable(IFeatureLayer featureLayer)
        {
            return featureLayer != null && featureLayer.Valid && featureLayer.Selectable;
        }

        public abstract string GetIdFrom(IFogConnectionTableRow connectionRow);

        public abstract string GetIdFrom(IFogRunoffSourceAssignment assignment);

        public IEnumerable<IAreaAssignmentError> Check(IEnumerable<IFogRunoffSourceAssignment> assignments)
        {
            var errorChecker = CreateErrorChecker();
            return errorChecker.Check(assignments);
        }

        protected abstract FogAssignErrorChecker CreateErrorChecker();

        /// <summary>
        /// If Element is the connection-points element, every assignment passes; otherwise only
        /// those whose SourceElementName equals Element.InternalName pass. The filter is lazy, so
        /// Element is read when the result is enumerated, not when this is called.
        /// </summary>
        public IEnumerable<IFogRunoffSourceAssignment> ChooseAssociatedAssignments(IEnumerable<IFogRunoffSourceAssignment> assignments)
        {
            return assignments.Where(assignment => Element.InternalName == assignment.SourceElementName
                                                   || Element.InternalName ==
                                                   StructureConstants.ConnectionPoints.ELEMENT_NAME
            );
        }

        public abstract IFogRunoffSourceAssignment CreateNewAssignmentToInsert(
            IManualAssignmentSource source,
            IFogManualAssignmentNewTarget target);
    }
}
