/*
 * Area of a longitudinal profile that holds the curves, delegating drawing and its draw check to a
 * draw-area drawer. The drawer starts as the shared null drawer and is recreated from the drawer
 * factory whenever the base class transfers it. The constructor chooses whether the base class's
 * stored buffer is used.
 */
using FOG.GraphControls.Drawers;
using FOG.GraphControls.Settings;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.WorkArea
{
    /// <summary>
    /// Area containing the drawn curves.
    /// </summary>
    public class ProfileDrawArea : LongitudalProfileArea, IProfileDrawArea
    {
        #region Public

        public ProfileDrawArea(bool useBuffering)
        {
            Drawer = NullProfileDrawAreaDrawer.Instance;

            // Without buffering, the constructor leaves the base class's buffering fields at their
            // defaults.
            if (useBuffering)
            {
                m_drawWithoutBuffering = false;
                m_useStoredBuffer = true;
            }
        }

        #region IProfileDrawArea Members

        public IProfileDrawAreaSetting Settings { get; set; }

        #endregion IProfileDrawArea Members

        #region Overrides of LongitudalProfileContextBase

        protected override void TransferDrawerFactoryToChildren()
        {
            base.TransferDrawerFactoryToChildren();

            Drawer = DrawerFactory != null ? DrawerFactory.CreateProfileDrawAreaDrawer() : NullProfileDrawAreaDrawer.Instance;
            // A new drawer is created and initialized with this area on every factory transfer,
            // and the null drawer is initialized too.
            Drawer.Initialize(this, new GraphicSettingsFactory());
        }

        private IProfileDrawAreaDrawer Drawer { get; set; }

        #endregion Overrides of LongitudalProfileContextBase

        #region Overrides of LongitudalProfileContextBase

        protected override void DrawDirect(ISimpleDrawer simpleDrawer)
        {
            // The curve drawer paints first, and the base implementation runs after it.
            Drawer.DrawDirect(simpleDrawer);
            base.DrawDirect(simpleDrawer);
        }

        #endregion

        #endregion Public

        #region Overrides of LongitudalProfileContextBase

        internal override bool CanDrawArea()
        {
            // Short-circuits on the base check. Otherwise the drawer must also implement
            // IProfileAreaDrawer or the cast throws InvalidCastException.
            return base.CanDrawArea() && ((IProfileAreaDrawer)Drawer).CanDrawArea();
        }

        #endregion
    }
}
