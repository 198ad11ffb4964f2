using FOG.Common;

namespace FOG.Project.Results.ResultLayers
{
    /// <summary>
    /// Colours of the standard result colour ramp (GraphicalUtils.GetFogStandardColorRamp), which
    /// runs from green to red.
    /// </summary>
    internal static class ESRIColorRampBuilder
    {
        /// <summary>
        /// The first colour of the standard ramp, as an RGB value.
        /// </summary>
        public static int FirstRampColor
        {
            get { return GraphicalUtils.GetRGBColor(0, 128, 0); }
        }
    }
}
