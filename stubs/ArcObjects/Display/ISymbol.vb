' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ISymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("39bc9a96-6e9f-cd82-0975-c9c6365eabd0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISymbol
        Sub Draw(Geometry As IGeometry)
        Sub QueryBoundary(hDC As Integer, displayTransform As ITransformation, Geometry As IGeometry, boundary As IPolygon)
        Property ROP2 As esriRasterOpCode
        Sub SetupDC(hDC As Integer, Transformation As ITransformation)
        Sub ResetDC()
    End Interface
End Namespace
