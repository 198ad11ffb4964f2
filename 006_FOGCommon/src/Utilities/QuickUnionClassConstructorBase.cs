/*
 * Holds the state shared by union builders: a protected geoprocessor for subclasses, an optional
 * cancel tracker, the attribute joining policy (AllAttributes by default) and its Union keyword
 * mapping. It also builds the "FID_" name of the field that carries an input's object IDs, and
 * uses "union" as the result class name.
 */
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessor;
using FOG.Interfaces;
using Exception = System.Exception;

namespace FOG.Common.Utilities
{
    public abstract class QuickUnionClassConstructorBase
    {
        #region Constants

        protected const string RESULT_FEATURE_CLASS_NAME = "union";
        protected const string FID_FIELD_NAME_PATTERN = "FID_{0}";

        #endregion

        /// <summary>
        /// Not created here; a subclass must assign it before running any tool.
        /// </summary>
        protected Geoprocessor m_geoprocessor;

        protected QuickUnionClassConstructorBase()
        {
            this.AttributeJoiningPolicy = QuickIntersectionAttributes.AllAttributes;
        }

        #region Properties

        public ITrackCancel TrackCancel { get; set; }

        public QuickIntersectionAttributes AttributeJoiningPolicy { set; get; }

        #endregion

        /// <summary>
        /// Converts the policy into the tool's keyword; any value other than the two handled ones
        /// throws.
        /// </summary>
        protected string GetJoinAttributesValue()
        {
            switch (this.AttributeJoiningPolicy)
            {
                case QuickIntersectionAttributes.AllAttributes:
                    return "ALL";
                case QuickIntersectionAttributes.OnlyFid:
                    return "ONLY_FID";
                default:
                    throw new Exception("Invalid attribute joining policy");
            }
        }

        public string GetOidFieldName(IFeatureClass originalFeatureClass)
        {
            string fieldName = GdbUtils.GetFeatureClassName(originalFeatureClass);

            // For a class named "Roads" this yields "FID_Roads".
            return string.Format(FID_FIELD_NAME_PATTERN, fieldName);
        }
    }
}
