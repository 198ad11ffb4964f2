/*
 * The resizable profile work area is made of subareas: a legend, a list of Y axes and one X axis,
 * a table body and a table legend, background mark lines, the main and background draw areas, and
 * a curve legend. All of them are exposed through getters only.
 */
using FOG.Interfaces.Settings;

namespace FOG.Interfaces
{
    public interface IProfileWorkArea : IProfileArea, IResizableArea
    {
        IProfileLegendArea LegendArea { get; }

        IAxisAreaList AxisYList { get; }
        IAxisArea AxisX { get; }

        IProfileTableBodyArea TableArea { get; }
        IProfileTableLegendArea TableLegendArea { get; }

        IProfileBackgroundMarkLinesArea BackgroundMarkLinesArea { get; }
        IProfileDrawArea DrawArea { get; }
        IProfileDrawArea DrawBackgroundArea { get; }

        IProfileCurveLegendArea CurveLegendArea { get; }
    }
}
