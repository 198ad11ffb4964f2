/*
 * Address that identifies a result by a feature name alone. ToFormatString returns that name
 * unchanged, so a default-built address formats as an empty string.
 */
using FOG.Interfaces;


namespace FOG.GraphControls.ConstructPrimitive
{
    internal class FOGManholeResultAddress : FogResultAddress, IFOGManholeResultAddress
    {
        public FOGManholeResultAddress()
        {
            FeatureName = string.Empty;
        }
        
        /// <summary>
        /// The name is stored as given, null included; manhole lookups compare it with ==.
        /// </summary>
        public FOGManholeResultAddress(string featureName)
        {
            FeatureName = featureName;
        }
        
        #region IManholeResultAddress Members

        public string FeatureName
        {
            get;set;
        }

        public override string ToFormatString()
        {
            return FeatureName;
        }

        #endregion
    }
}
