' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ITopologicalOperator2.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("5db188f0-f741-35bc-0e6a-acb57a09ce6f"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ITopologicalOperator2
        Inherits ITopologicalOperator
        Property IsKnownSimple As Boolean
        Sub ClipToDomain()
    End Interface
End Namespace
