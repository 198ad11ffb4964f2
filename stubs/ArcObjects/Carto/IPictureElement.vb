' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IPictureElement.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("ba73b28d-a5a4-a8a3-84a9-700f378f5a47"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IPictureElement
        Sub ImportPictureFromFile(Path As String)
        Property SavePictureInDocument As Boolean
    End Interface
End Namespace
