' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ISpatialReferenceFactory2.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("36e7e5fa-c133-d81f-661e-330a38f42591"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISpatialReferenceFactory2
        Inherits ISpatialReferenceFactory
        Function CreateSpatialReference(srID As Integer) As ISpatialReference
        Function CreateESRISpatialReferenceFromPRJFile(prjFile As String) As ISpatialReference
        Sub ExportESRISpatialReferenceToPRJFile(prjFile As String, SpatialReference As ISpatialReference)
        Sub CreateESRISpatialReference(srString As String, <Out> ByRef SpatialReference As ISpatialReference, <Out> ByRef cBytesRead As Integer)
    End Interface
End Namespace
