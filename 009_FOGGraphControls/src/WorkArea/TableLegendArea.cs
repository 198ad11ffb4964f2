/*
 * Table legend area of a profile that draws through a legend drawer created by the drawer factory
 * and gets its required width from that drawer. It also exposes the "..." terminator and a maximum
 * text length of 25.
 */
using FOG.GraphControls.Drawers;
using FOG.Interfaces;

namespace FOG.GraphControls.WorkArea
{
    class TableLegendArea : BaseProfileTableArea, IProfileTableLegendArea
    {
        const string NOT_ENOUGH_SPACE_TERMINATOR = "...";
        private const int MAX_TEXT_LENGTH = 25;

        /// <summary>
        /// The null drawer instance serves until a DrawerFactory is assigned.
        /// </summary>
        public TableLegendArea()
        {
            Drawer = NullProfileTableLegendAreaDrawer.Instance;
        }

        private IProfileTableLegendAreaDrawer Drawer { get; set; }

        /// <summary>
        /// Same sequence as TableArea: a new drawer bound to this area, registered with the base,
        /// then the factory forwarded. DrawerFactory must not be null here.
        /// </summary>
        protected override void TransferDrawerFactoryToChildren()
        {
            Drawer = DrawerFactory.CreateProfileTableLegendAreaDrawer();
            Drawer.Initialize(this);
            InitializeDrawer(Drawer);
            base.TransferDrawerFactoryToChildren();
        }

        /// <summary>
        /// Delegates to whichever drawer is current, which is the null instance before a factory is
        /// set.
        /// </summary>
        public int GetRequiredWidth(ISimpleDrawer simpleDrawer)
        {
            return Drawer.GetRequiredWidth(simpleDrawer);
        }

        public string NotEnoughSpaceTerminator
        {
            get { return NOT_ENOUGH_SPACE_TERMINATOR; }
        }

        public int MaxTextLength
        {
            get { return MAX_TEXT_LENGTH; }
        }

        protected override void DrawDirect(ISimpleDrawer simpleDrawer)
        {
            Drawer.DrawDirect(simpleDrawer);
            base.DrawDirect(simpleDrawer);
        }
    }
}
