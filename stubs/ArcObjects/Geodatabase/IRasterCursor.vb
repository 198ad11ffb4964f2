' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IRasterCursor.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Pixel-block raster traversal declaration.
    ''' </summary>
    <ComImport, Guid("edf7ee79-d3e9-558e-1829-ce4aa32579df"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRasterCursor
        Function [Next]() As Boolean
        Sub Reset()
        ReadOnly Property PixelBlock As IPixelBlock
        ReadOnly Property TopLeft As IPnt
    End Interface
End Namespace
