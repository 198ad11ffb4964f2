/*
 * A legend drawer that does nothing, shared through a single instance created on first use. It
 * ignores Initialize, needs no height, draws nothing and reports that it cannot draw, so callers
 * can hold it in place of a real drawer.
 */
using FOG.Interfaces.Settings;
using FOG.Interfaces;

namespace FOG.GraphControls.Drawers
{
    internal class NullProfileLegendAreaDrawer : IProfileLegendAreaDrawer
    {
        private static NullProfileLegendAreaDrawer m_instance;

        public static NullProfileLegendAreaDrawer Instance
        {
            get
            {
                // Created on the first read of Instance, and the same object is returned
                // afterwards.
                if (m_instance == null)
                {
                    m_instance = new NullProfileLegendAreaDrawer();
                }
                return m_instance;
            }
        }

        #region IProfileLegendAreaDrawer Members

        public void Initialize(IProfileLegendArea parentArea, IGraphicSettingsFactory graphicsSettingFactory)
        {
        }

        public int GetRequiredHeight(ISimpleDrawer simpleDrawer)
        {
            return 0;
        }

        #endregion

        #region IProfileAreaDrawer Members

        public void DrawDirect(ISimpleDrawer simpleDrawer)
        {
        }

        public bool CanDrawArea()
        {
            return false;
        }

        #endregion
    }
}
