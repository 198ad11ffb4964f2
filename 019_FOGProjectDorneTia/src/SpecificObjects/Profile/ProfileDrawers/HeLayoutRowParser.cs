/*
 * Adjusts how profile table rows produce their caption and cell text under the current data
 * representation mode, which is read from the inherited drawing settings. Modes it does not handle
 * fall back to SimpleRowParser.
 */
using System;
using FOG.GraphControls.Drawers;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.SpecificObjects.Profile.ProfileDrawers
{
    class HeLayoutRowParser : SimpleRowParser
    {
        public override string[] GetCaption(IProfileTableRow tableRow)
        {
            // In both combined modes the caption and the unit are returned as two separate
            // entries.
            if (m_drawingSettings.DataRepresentation == RowDataRepresentationMode.CaptionAndUnitInOneColumn || 
                       m_drawingSettings.DataRepresentation == RowDataRepresentationMode.CaptionInOneAndUnitInOtherColumn)
            {
                return new string[]{tableRow.Caption, tableRow.Unit};
            }
            else if (m_drawingSettings.DataRepresentation == RowDataRepresentationMode.UnitsInSeparateColumns)
            {
                // Example: a caption "Level", a newline, then "m" splits into {"Level", "m"},
                // which is returned as is; a single-line caption falls back to caption plus unit.
                string[] captions = tableRow.Caption.Split(new[]{Environment.NewLine}, 
                                                           StringSplitOptions.RemoveEmptyEntries);
                if (captions.Length > 1)
                {
                    return captions;
                }
                return new string[]{tableRow.Caption, tableRow.Unit};
            }
            return base.GetCaption(tableRow);
        }


        public override string[] GetCellText(ITableRowItem cell)
        {
            if (m_drawingSettings.DataRepresentation == RowDataRepresentationMode.UnitsInSeparateColumns)
            {
                // Only cells with exactly two parts, value then unit, are split into separate
                // columns; any other count uses the base text.
                if (cell.Count != 2)
                {
                    return base.GetCellText(cell);
                }
                string value = ConvertValueToString(cell[0]);
                string unit  = ConvertValueToString(cell[1]);
                return new[] { value, unit };
            }
            return base.GetCellText(cell);
        }
    }
}
