/*
 * Do-nothing draw-area drawer shared through one instance. Initialize and DrawDirect ignore their
 * arguments, and CanDrawArea reports false, so it can stand in where a drawer is required but
 * nothing should be drawn.
 */
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Drawers
{
    class NullProfileDrawAreaDrawer : IProfileDrawAreaDrawer
    {
        private static NullProfileDrawAreaDrawer m_instance;

        /// <summary>
        /// Created on the first read and returned unchanged on every later read.
        /// </summary>
        public static NullProfileDrawAreaDrawer Instance
        {
            get 
            {
                if (m_instance == null)
                {
                    m_instance = new NullProfileDrawAreaDrawer();
                }
                return m_instance;
            }
        }

        #region IProfileDrawDrawer Members

        public void Initialize(IProfileDrawArea parentArea, IGraphicSettingsFactory graphicsSettingFactory)
        {
        }

        #endregion

        #region IDirectDrawable Members

        public void DrawDirect(ISimpleDrawer simpleDrawer)
        {
        }

        #endregion

        #region IProfileAreaDrawer Members

        public bool CanDrawArea()
        {
            return false;
        }

        #endregion
    }
}
