' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ISymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("39bc9a96-6e9f-cd82-0975-c9c6365eabd0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISymbol
        Sub Draw(Geometry As IGeometry)
        Sub SetupDC(hDC As Integer, Transformation As ITransformation)
        Sub ResetDC()
    End Interface
End Namespace
