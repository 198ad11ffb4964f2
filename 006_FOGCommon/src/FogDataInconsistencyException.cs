/*
 * Reports inconsistent data as a FOGException whose message is the caller's text followed, on a
 * new line, by a fixed resource text.
 */
using System;
using FOG.Common.Properties;

namespace FOG.Common
{
    [Serializable]
    public sealed class FogDataInconsistencyException : FOGException
    {
        private static string ADDITIONAL_TEXT
        {
            get { return Resources.OLD_TEMPLATE_COULD_BE_REASON; }
        }
        public FogDataInconsistencyException(string failureMessage)
            : this(failureMessage, (Exception)null)
        {
        }
        public FogDataInconsistencyException(string failureMessage, Exception ex)
            : base(failureMessage + Environment.NewLine + ADDITIONAL_TEXT, ex)
        {
        }
    }
}
