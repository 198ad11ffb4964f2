/*
 * Settings a row drawer reads when it renders cells: cell and content settings, text settings, and
 * the culture and float precision used to turn values into text. Only the two cell settings and
 * the representation mode have setters.
 */
using System;
using FOG.Interfaces.Settings;
using System.Globalization;

namespace FOG.Interfaces
{
    public interface IProfileTableRowsDrawingSettings
    {
        IFOGCellInfoSetting CellContentSetting { get; set; }
        IFOGCellSetting CellSetting { get; set; }
        Boolean CanShowCell { get; }
        Int32 MaxCellTextLength { get; }
        IFOGTextSetting TextSettingsForContent { get; }
        CultureInfo ConversionCulture { get; }
        Int32 PrecisionForFloat { get; }
        RowDataRepresentationMode DataRepresentation { get; set; }
    }
}
