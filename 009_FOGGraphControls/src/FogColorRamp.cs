using System.Collections.Generic;
using System.Drawing;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls
{
    /// <summary>
    /// Colours given in order to the first curves; curves past the end of the list keep the colour
    /// their setting already has.
    /// </summary>
    internal sealed class FogColorRamp
    {
        private readonly List<Color> m_startColors = new List<Color>();

        public void AddStartColors(IEnumerable<Color> colors)
        {
            m_startColors.AddRange(colors);
        }

        /// <summary>
        /// Gives the setting the start colour at the index, as its current and default colour.
        /// Returns false, leaving the setting as it is, when the index has no start colour.
        /// </summary>
        public bool TryAssignNextColorToSetting(int index, IFOGLineSetting setting)
        {
            if (setting == null || index < 0 || index >= m_startColors.Count)
                return false;
            setting.DefaultColor = m_startColors[index];
            setting.Color = m_startColors[index];
            return true;
        }
    }
}
