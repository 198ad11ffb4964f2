/*
 * Legend area of a longitudinal profile that delegates drawing, height measurement and its draw
 * check to a legend drawer. The drawer starts as the shared null drawer. It is replaced each time
 * the base class transfers its drawer factory, falling back to the null drawer when no factory is
 * set.
 */
using FOG.GraphControls.Drawers;
using FOG.GraphControls.Settings;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.WorkArea
{
    /// <summary>
    /// Area for drawing legend.
    /// </summary>
    internal class LegendArea : LongitudalProfileArea, IProfileLegendArea
    {
        #region Public

        public LegendArea()
        {
            Drawer = NullProfileLegendAreaDrawer.Instance;
        }

        #region IProfileLegendArea Members

        public IProfileLegendAreaSetting Settings { get; set; }

        #endregion IProfileLegendArea Members

        #region Overrides of LongitudalProfileContextBase

        protected override void TransferDrawerFactoryToChildren()
        {
            base.TransferDrawerFactoryToChildren();

            // A new drawer is created on every transfer and initialized with this area and a new
            // settings factory. The null drawer is initialized as well.
            Drawer = DrawerFactory != null ? DrawerFactory.CreateProfileLegendAreaDrawer() : NullProfileLegendAreaDrawer.Instance;
            Drawer.Initialize(this, new GraphicSettingsFactory());
        }

        private IProfileLegendAreaDrawer Drawer { get; set; }

        #endregion Overrides of LongitudalProfileContextBase

        public int GetRequiredHeight(ISimpleDrawer simpleDrawer)
        {
            // The required height is whatever the current drawer reports, so it can change after
            // each factory transfer.
            return Drawer.GetRequiredHeight(simpleDrawer);
        }

        protected override void DrawDirect(ISimpleDrawer simpleDrawer)
        {
            // The legend drawer paints first, and the base implementation runs after it.
            Drawer.DrawDirect(simpleDrawer);
            base.DrawDirect(simpleDrawer);
        }

        #endregion Public

        #region Overrides of LongitudalProfileContextBase

        internal override bool CanDrawArea()
        {
            // The && skips the drawer when the base check fails. Otherwise the drawer, including
            // the null one, must also implement IProfileAreaDrawer or the cast throws.
            return base.CanDrawArea() && ((IProfileAreaDrawer)Drawer).CanDrawArea();
        }       

        #endregion
    }
}
