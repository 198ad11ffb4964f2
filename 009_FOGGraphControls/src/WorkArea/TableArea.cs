/*
 * Table body area of a profile that draws through a body drawer created by the drawer factory.
 */
using FOG.GraphControls.Drawers;
using FOG.Interfaces;

namespace FOG.GraphControls.WorkArea
{
    class TableArea : BaseProfileTableArea, IProfileTableBodyArea
    {
        /// <summary>
        /// Until a DrawerFactory is assigned, the null drawer instance serves DrawDirect.
        /// </summary>
        public TableArea()
        {
            m_drawWithoutBuffering = true;
            m_useStoredBuffer = false;
            Drawer = NullProfileTableBodyAreaDrawer.Instance;
        }

        private IProfileTableBodyAreaDrawer Drawer { get; set; }

        /// <summary>
        /// On every factory assignment, creates a new drawer bound to this area and registers it
        /// with the base for the height and draw checks, then forwards the factory. DrawerFactory
        /// must not be null here.
        /// </summary>
        protected override void TransferDrawerFactoryToChildren()
        {
            Drawer = DrawerFactory.CreateProfileTableBodyAreaDrawer();
            Drawer.Initialize(this);
            InitializeDrawer(Drawer);
            base.TransferDrawerFactoryToChildren();
        }

        protected override void DrawDirect(ISimpleDrawer simpleDrawer)
        {
            Drawer.DrawDirect(simpleDrawer);
            base.DrawDirect(simpleDrawer);
        }
    }
}
