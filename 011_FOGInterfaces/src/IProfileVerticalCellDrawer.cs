/*
 * Cell drawer with a switch for drawing text before the start of the cell.
 */
using System;

namespace FOG.Interfaces
{
    public interface IProfileVerticalCellDrawer: IProfileCellDrawer
    {
        Boolean DrawTextBeforeCellStart { get; set; }
    }
}
