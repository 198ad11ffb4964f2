/*
 * Base for classes that build union feature classes. It holds a progress bar and an attribute
 * joining policy that defaults to ALL, and gives derived classes helpers for the join-attributes
 * value and the FID field name.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Common.Utilities.Quick.Union
{
    public abstract class QuickUnionClassConstructorBase
    {
        protected const string RESULT_FEATURE_CLASS_NAME = "union";
        protected const string FID_FIELD_NAME_PATTERN = "FID_{0}";

        protected QuickUnionClassConstructorBase()
        {
            AttributeJoiningPolicy = QuickIntersectionAttributes.ALL;
        }

        public IFogProgressBar ProgressBar { get; set; }
        public QuickIntersectionAttributes AttributeJoiningPolicy { get; set; }

        protected string GetJoinAttributesValue()
        {
            // Policies other than ALL and ONLY_FID throw.
            switch (AttributeJoiningPolicy)
            {
                case QuickIntersectionAttributes.ALL:
                    return "ALL";
                case QuickIntersectionAttributes.ONLY_FID:
                    return "ONLY_FID";
                default:
                    throw new Exception("Invalid attribute joining policy");
            }
        }

        public string GetOidFieldName(IFeatureClass originalFeatureClass)
        {
            // Example: a feature class that GdbUtils names roads gives FID_roads.
            return string.Format(FID_FIELD_NAME_PATTERN, GdbUtils.GetFeatureClassName(originalFeatureClass));
        }
    }
}
