' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.Multipoint.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("6f98ce73-f748-9b43-2549-b640e0ec6f80"), CoClass(GetType(MultipointClass))>
    Public Interface Multipoint
        Inherits IMultipoint
    End Interface
End Namespace
