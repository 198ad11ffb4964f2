' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ILayerFields.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("eddfb911-627f-eafa-bc8b-d353cc7c2fc4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ILayerFields
        ReadOnly Property FieldCount As Integer
        ReadOnly Property Field(Index As Integer) As IField
    End Interface
End Namespace
