' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ITopologicalOperator3.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("84eb8f6c-20ea-76d6-cba9-b4f3e1337064"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ITopologicalOperator3
        Inherits ITopologicalOperator2
    End Interface
End Namespace
