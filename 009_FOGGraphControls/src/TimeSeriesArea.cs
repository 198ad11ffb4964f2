/*
 * A single-viewport tabular area that skips the stored buffer, draws directly, and falls back to
 * an extent of 0 to 3600 by 0 to 1.
 */
using FOG.GraphControls.CoordinatePrimitive;
using FOG.Interfaces;

namespace FOG.GraphControls
{
    internal class TimeSeriesArea : SingleViewPortTabularDataArea
    {
        public TimeSeriesArea()
        {
            m_useStoredBuffer = false;
            m_drawWithoutBuffering = true;
        }

        protected override  IDomain2D DefaultExtent   {
            get
            {
                return new Domain2D(0, 0, 3600, 1);
            }
        }
    }
}
