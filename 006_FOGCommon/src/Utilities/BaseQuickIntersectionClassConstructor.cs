/*
 * Holds the inputs and options for building intersection feature classes: a container class, an
 * inner class, an optional cancel tracker, the attribute joining policy and the output geometry
 * type. Subclasses implement the two-class and self-intersection builds. The single-filter
 * overload delegates with no inner filter, and GetOidFieldName gives the name of the field that
 * carries an input's object IDs.
 */
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using Exception = System.Exception;
using FOG.Interfaces;

namespace FOG.Common.Utilities
{
    public abstract class BaseQuickIntersectionClassConstructor
    {
        #region Constants

        protected const string RESULT_FEATURE_CLASS_NAME = "intersection";
        protected const string FID_FIELD_NAME_PATTERN = "FID_{0}";

        #endregion

        protected BaseQuickIntersectionClassConstructor()
        {
            // Defaults: all attributes are joined, and the output keeps the input geometry type.
            AttributeJoiningPolicy = QuickIntersectionAttributes.AllAttributes;
            OutputGeometryType = QuickIntersectionOutputGeometry.InputFeatures;
        }

        #region Properties

        public ITrackCancel TrackCancel { get; set; }

        public IFeatureClass ContainerClass { get; set; }

        public IFeatureClass InnerClass { get; set; }

        public QuickIntersectionAttributes AttributeJoiningPolicy { get; set; }

        public QuickIntersectionOutputGeometry OutputGeometryType { get; set; }

        #endregion

        #region Abstract Methods

        public abstract IFeatureClass CreateIntersection(IQueryFilter containerQueryFilter, IQueryFilter innerQueryFilter);

        #endregion

        #region Public Methods

        /// <summary>
        /// The inner filter is null, so the inner class takes part without a selection.
        /// </summary>
        public IFeatureClass CreateIntersection(IQueryFilter containerQueryFilter)
        {
            IQueryFilter innerQueryFilter = null;

            return CreateIntersection(containerQueryFilter, innerQueryFilter);
        }

        public string GetOidFieldName(IFeatureClass originalFeatureClass)
        {
            string fieldName = GdbUtils.GetFeatureClassName(originalFeatureClass);

            // For a class named "Parcels" this yields "FID_Parcels".
            return string.Format(FID_FIELD_NAME_PATTERN, fieldName);
        }

        public abstract IFeatureClass CreateSelfIntersections(IQueryFilter containerQueryFilter);

        #endregion
    }
}
