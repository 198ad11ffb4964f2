using System;

namespace FOG.Common
{
    /// <summary>
    /// A geoprocessing tool ended with errors; the message holds the tool's error messages.
    /// </summary>
    [Serializable]
    public sealed class FogGeoprocessingException : FOGException
    {
        public FogGeoprocessingException(string message)
            : base(message)
        {
        }
    }
}
