' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IESRISpatialReferenceGEN.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("31f448aa-8518-efd4-9bf4-b017292c334f"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IESRISpatialReferenceGEN
        Sub ExportToESRISpatialReference(<Out> ByRef str As String, <Out> ByRef cBytesWrote As Integer)
    End Interface
End Namespace
