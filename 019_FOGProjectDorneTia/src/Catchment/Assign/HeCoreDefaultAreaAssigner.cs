/*
 * Connects a single simplified runoff source to a nearby connection point.
 * AssignAreaToConnectionPoint filters out sources that should not be connected, breaks conflicting
 * direct connections for catchments, asks the derived class for the nearest connection points and
 * lets it decide whether to add a connection. Derived classes supply the distance search, the
 * conflict breaking, the site-versus-catchment check and the connection creation.
 * HasIntersectionWithCatchmentElement offers a spatial test that such a check can use.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Catchment.Assign {
    public abstract class HeCoreDefaultAreaAssigner {
        protected const int ONE_HUNDRED_METERS = 100;

        /// <summary>
        /// Set at the start of every assignment so the abstract hooks can use the connection point
        /// element.
        /// </summary>
        protected IFogElement m_connectionPointElement;

        protected abstract IFogRunoffAreaAssignment AddConnectionIfRequired(HeSimplifiedRunoffSource runoffSource,
            Dictionary<string, IHeSimplifiedConnectionPointDistance> connectionPointIds);

        protected abstract Dictionary<string, IHeSimplifiedConnectionPointDistance> GetNearestConnectionPointIds(
            HeSimplifiedRunoffSource runoffSource);

        protected abstract void BreakConflictingDirectConnections(IGeometry geometry,
            IFogRunoffSourceAreaType areaType);

        protected abstract bool IsSiteForIntersectingWithSomeCatchment(IFogElement siteAreaElement,
            IGeometry siteGeometry);

        public IFogStructure Structure { get; set; }

        /// <summary>
        /// Assumes the structure's catchment engine is a HeCoreCatchmentEngine; any other engine
        /// makes the cast throw.
        /// </summary>
        protected HeCoreCatchmentEngine Catchment {
            get { return ((HeCoreCatchmentEngine)Structure.Catchment); }
        }

        /// <summary>
        /// Returns null when nothing is connected; otherwise it returns whatever
        /// AddConnectionIfRequired produces.
        /// </summary>
        public IFogRunoffAreaAssignment AssignAreaToConnectionPoint(HeSimplifiedRunoffSource runoffSource) {
            m_connectionPointElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
            IFogRunoffSourceAreaType areaType = runoffSource.AreaType;
            IGeometry geometry = runoffSource.Geometry;

            // Sources marked as having no runoff, and area types that are neither catchment nor
            // site, are never connected.
            if(runoffSource.NoRunoff || ((!areaType.IsCatchment) && (!areaType.IsSite))) {
                return null;
            }

            // A site that the derived check links to some catchment gets no direct connection.
            if(areaType.IsSite && IsSiteForIntersectingWithSomeCatchment(areaType.Element, geometry)) {
                return null;
            }

            // Only catchments have conflicting direct connections broken, and this happens before
            // the nearest points are searched.
            if(areaType.IsCatchment) {
                BreakConflictingDirectConnections(geometry, areaType);
            }

            Dictionary<string, IHeSimplifiedConnectionPointDistance> connectionPointIds =
                GetNearestConnectionPointIds(runoffSource);

            // An empty result ends here, so AddConnectionIfRequired always receives at least one
            // candidate.
            if(connectionPointIds.Count == 0) {
                return null;
            }

            return AddConnectionIfRequired(runoffSource, connectionPointIds);
        }

        protected static bool HasIntersectionWithCatchmentElement(IGeometry siteGeometry, IFogElement catchmentElement) {
            // The copy is projected instead of the input, because Project changes the geometry in
            // place.
            IGeometry localGeometry = siteGeometry.CreateCopy();
            localGeometry.Project(catchmentElement.ESRISpatialReference);

            IQueryFilter queryFilter =
                GdbUtils.CreateSpatialFilter(localGeometry, catchmentElement.ESRIFeatureClass);
            // Sub-fields are narrowed, since only the existence of a match is needed.
            queryFilter.SubFields = FOGCursor.MakeFieldsList(catchmentElement, true, true);
            bool hasFeatures = catchmentElement.ESRIFeatureClass.HasFeatures(queryFilter);

            // Both the filter and the projected copy are COM objects and are released before
            // returning.
            CommonUtils.ReleaseComObjects(queryFilter, localGeometry);
            return hasFeatures;
        }
    }
}
