' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ISpatialReferenceTolerance.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("a6b8f873-5e5a-3294-f9bb-2b37318c0983"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISpatialReferenceTolerance
        Property XYTolerance As Double
        Property ZTolerance As Double
    End Interface
End Namespace
