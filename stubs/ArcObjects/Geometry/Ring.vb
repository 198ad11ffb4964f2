' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.Ring.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("ac073be7-2f3f-e936-d112-c1dbb215859c"), CoClass(GetType(RingClass))>
    Public Interface Ring
        Inherits IRing
    End Interface
End Namespace
