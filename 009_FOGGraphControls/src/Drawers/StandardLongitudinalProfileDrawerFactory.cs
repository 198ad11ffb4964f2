/*
 * Default drawer factory for the longitudinal profile: each Create method returns a new instance
 * of the matching Base implementation, so every call gives a separate object.
 */
using FOG.Interfaces;

namespace FOG.GraphControls.Drawers
{
    public class StandardLongitudinalProfileDrawerFactory : IProfileDrawersFactory
    {
        #region IProfileDrawersFactory Members

        /// <summary>
        /// All members are virtual, so a subclass can replace one drawer or the layout while
        /// keeping the other defaults.
        /// </summary>
        public virtual IProfileDrawAreaDrawer CreateProfileDrawAreaDrawer()
        {
            return new BaseProfileDrawAreaDrawer();
        }

        public virtual IProfileLegendAreaDrawer CreateProfileLegendAreaDrawer()
        {
            return new BaseProfileLegendAreaDrawer();
        }

        public virtual IProfileWorkAreaLayout CreateProfileWorkAreaLayout()
        {
            return new BaseProfileWorkAreaLayout();
        }

        public virtual IProfileTableBodyAreaDrawer CreateProfileTableBodyAreaDrawer()
        {
            return new BaseProfileTableBodyAreaDrawer();
        }

        public virtual IProfileTableLegendAreaDrawer CreateProfileTableLegendAreaDrawer()
        {
            return new BaseProfileTableLegendAreaDrawer();
        }

        #endregion
    }
}
