/*
 * Measures the height of table rows. Initialize supplies the table area and the row parser, and
 * each row height is then computed from the drawer and drawing settings passed to that call.
 */
using System;

namespace FOG.Interfaces
{
    public interface IProfileTableMeasurer
    {
        Int32 GetRowHeight(IProfileTableRow tableRow, ISimpleDrawer simpleDrawer, IProfileTableRowsDrawingSettings drawingSettings);
        void Initialize(IProfileTableArea tableArea, IRowParser rowParser);
    }
}
