' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IDisplay.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("1e71210b-eb24-7eac-26ce-9c87a83d6c91"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IDisplay
        Property DisplayTransformation As IDisplayTransformation
        ReadOnly Property hDC As Integer
        Sub SetSymbol(sym As ISymbol)
        Sub DrawPoint(Point As IGeometry)
        Sub DrawPolyline(polylineGeometry As IGeometry)
        Sub DrawPolygon(polygonGeometry As IGeometry)
        Sub DrawMultipoint(multipointGeometry As IGeometry)
        Sub DrawText(textGeometry As IGeometry, textString As String)
        Sub StartDrawing(hDC As Integer, cacheID As Short)
        Sub FinishDrawing()
    End Interface
End Namespace
