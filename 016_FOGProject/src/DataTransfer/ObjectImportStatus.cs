/*
 * Flags that combine import outcomes bit by bit, so New | UpdatedGeometry gives 0x05; the last
 * four members add no bits, and GeometryEdited and Planned both equal 0x04.
 */
using System;

namespace FOG.Project.DataTransfer {

    [Flags]
    public enum ObjectImportStatus {
        None                    = 0x00,
        New                     = 0x01,
        Updated                 = 0x02,
        UpdatedGeometry         = 0x04,
        Nothing                 = None,
        Imported                = New,
        GeometryEdited          = UpdatedGeometry,
        Planned                 = UpdatedGeometry
    }

}
