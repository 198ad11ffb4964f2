/*
 * Pipe address made of a feature name, which ToFormatString returns as is.
 * FOGPipeResultMultiAddress extends it with a position along the pipe.
 */
using FOG.Interfaces;


namespace FOG.GraphControls.ConstructPrimitive
{
    internal class FOGPipeResultAddress : FogResultAddress, IFOGPipeResultAddress
    {
        public FOGPipeResultAddress()
        {
            // Empty rather than null, so a freshly built instance formats as a string.
            FeatureName = string.Empty;
        }

        public FOGPipeResultAddress(string featureName)
        {
            FeatureName = featureName;
        }

        #region IPipeResultAddress Members

        public string FeatureName
        {
            get;
            set;
        }

        public override string ToFormatString()
        {
            return FeatureName;
        }
        #endregion
    }
}
