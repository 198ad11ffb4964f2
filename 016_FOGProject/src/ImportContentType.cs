/*
 * Flags for the kinds of content that can be imported; All (0x1F) sets every bit from Table
 * through Polygons, and FogPlugins is an alias of All.
 */
namespace FOG.Project
{
    using System;
    
    [Flags]
    public enum ImportContentType
    {
        None            = 0x0000,
        Table           = 0x0001,
        Points          = 0x0002,
        Multipoints     = 0x0004,
        Polylines       = 0x0008,
        Polygons        = 0x0010,
        All             = 0x001F,
        FogPlugins      = All
    }
}
