/*
 * Turns table rows and cells into text. Captions and cell contents come either as string arrays or
 * as one string, and ConvertValueToString converts single values. Initialize supplies the drawing
 * settings.
 */
using System;

namespace FOG.Interfaces
{
    public interface IRowParser
    {
        void Initialize(IProfileTableRowsDrawingSettings drawingSettings);
        String[] GetCaption(IProfileTableRow tableRow);
        String GetCaptionAsSingleString(IProfileTableRow tableRow);
        String[] GetCellText(ITableRowItem cell);
        String GetCellTextAsSingleString(ITableRowItem cell);
        String ConvertValueToString(Object value);
    }
}
