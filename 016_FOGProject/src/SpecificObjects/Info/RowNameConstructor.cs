/*
 * A callback type that produces a name string for one row.
 */
using FOG.Interfaces;

namespace FOG.Project.SpecificObjects.Info
{
    internal delegate string RowNameConstructor( IFogRow row );
}
