/*
 * Base class for drawers of one area of a profile view. Initialize stores the parent area, and the
 * protected properties read the dataset, presentation settings, viewport and bounds from that area
 * on every access, so they follow its current values. Derived classes supply DrawDirect. Until
 * Initialize has run, the properties and CanDrawArea throw NullReferenceException.
 */
using FOG.Interfaces;
using System.Drawing;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Drawers
{
    public abstract class BaseProfileAreaDrawer: IProfileAreaDrawer
    {
        #region Implementation
        /// <summary>
        /// Private to this class. BaseProfileLegendAreaDrawer keeps its own, more specific field
        /// pointing to the same area.
        /// </summary>
        private IProfileArea m_parentArea;

        public abstract void DrawDirect(ISimpleDrawer simpleDrawer);

        /// <summary>
        /// Call it in constructor before the base implementation
        /// </summary>
        /// <param name="parentArea"></param>
        protected void Initialize(IProfileArea parentArea)
        {
            m_parentArea = parentArea;
        }

        #region Protected Members
        protected ILongitudinalProfileDataset ProfileDataset
        {
            get { return m_parentArea.ProfileDataset; }
        }

        protected IFogContentPresentationSettings ContentPresentationSettings
        {
            get { return m_parentArea.ContentPresentationSettings; }
        }

        protected IViewPort2D MainViewPort
        {
            get { return m_parentArea.MainViewPort; }
        }

        protected Rectangle AreaBoundary
        {
            get { return m_parentArea.AreaBoundary; }
        }
        #endregion

        #region IProfileAreaDrawer Members

        /// <summary>
        /// True only when the parent area has a dataset. Derived drawers can add their own
        /// conditions.
        /// </summary>
        public virtual bool CanDrawArea()
        {
            return ProfileDataset != null;
        }

        #endregion

        #endregion //Implementation
    }
}
