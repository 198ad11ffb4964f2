/*
 * Row filter that judges one geodatabase row at a time and returns whether it matches.
 */
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    public interface IFogSingleRowFilter : IFogRowFilter
    {
        bool IsCorrectRow(IRow sourceRow);
    }
}
