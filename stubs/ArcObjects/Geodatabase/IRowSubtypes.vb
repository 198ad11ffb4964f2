' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IRowSubtypes.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("a91544ae-a97f-9fcc-5324-e6e8d17b2cf8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRowSubtypes
        Property SubtypeCode As Integer
    End Interface
End Namespace
