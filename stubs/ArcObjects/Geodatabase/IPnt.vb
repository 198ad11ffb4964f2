' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IPnt.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Two-coordinate point declaration.
    ''' </summary>
    <ComImport, Guid("87d87948-1fa9-8a36-5b31-af0573698690"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IPnt
        Property X As Double
        Property Y As Double
        Sub SetCoords(dX As Double, dY As Double)
    End Interface
End Namespace
