/*
 * Describes a table row by name, caption, units and link target, and builds the row from a
 * longitudinal profile dataset.
 */
using System;

namespace FOG.Interfaces
{
    public interface IProfileTableRowInfo
    {
        String Name { get; }
        String Caption { get; }
        String Units { get; }
        RowLinkTarget Target { get; }
        IProfileTableRow ConstructTableRow(ILongitudinalProfileDataset dataset);
    }
}
