/*
 * Shared base of the profile table body and legend areas. It exposes fixed texts and sizes, and it
 * delegates the required height and the draw check to the drawer a subclass registers through
 * InitializeDrawer.
 */
using FOG.Common.Properties;
using FOG.GraphControls.Interfaces;
using FOG.GraphControls.WorkArea.Common;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.WorkArea
{
    class BaseProfileTableArea : LongitudalProfileArea, IProfileTableArea, IHorizontalArea
    {
        public ITableAreaSetting Settings
        {
            get; set;
        }

        private const int MIN_REQUIRED_HEIGHT = 5;
        public string GetMaxTitle()
        {
            return "000000000";
        }

        private const string NO_UNIT = "-";
        public string NoValueText
        {
            get { return Resources.NO_VALUE_BRACED; }
        }

        public int MinRequiredHeight
        {
            get { return MIN_REQUIRED_HEIGHT; }
        }

        protected void InitializeDrawer(IProfileTableAreaDrawer drawer)
        {
            Drawer = drawer;
        }

        /// <summary>
        /// Stays null until a subclass calls InitializeDrawer. TableArea and TableLegendArea do
        /// that only when DrawerFactory is assigned, so GetRequiredHeight and CanDrawArea need that
        /// assignment first.
        /// </summary>
        private IProfileTableAreaDrawer Drawer { get; set;}
        public int GetRequiredHeight(ISimpleDrawer simpleDrawer)
        {
            return Drawer.GetRequiredHeight(simpleDrawer);
        }

        internal override bool CanDrawArea()
        {
            return base.CanDrawArea() && Drawer.CanDrawArea();
        }

        public string NoUnit
        {
            get { return NO_UNIT; }
        }
    }
}
