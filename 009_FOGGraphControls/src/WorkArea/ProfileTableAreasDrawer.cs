/*
 * Holds one table legend drawer and one table body drawer, and Initialize binds them to the given
 * legend and table areas.
 */
using FOG.GraphControls.Drawers;

namespace FOG.GraphControls.WorkArea
{
    internal class ProfileTableAreasDrawer
    {
        readonly BaseProfileTableLegendAreaDrawer m_legendDrawer = new BaseProfileTableLegendAreaDrawer();
        readonly BaseProfileTableBodyAreaDrawer m_tableDrawer = new BaseProfileTableBodyAreaDrawer();

        public void Initialize(TableLegendArea tableLegendArea, TableArea tableArea)
        {
            m_legendDrawer.Initialize(tableLegendArea);
            m_tableDrawer.Initialize(tableArea);
        }
    }
}
