' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IFrameElement.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("f066aff4-1f54-be31-63ed-bfc5610fae8e"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFrameElement
        ReadOnly Property [Object] As Object
        ReadOnly Property Thumbnail As Integer
        Property DraftMode As Boolean
    End Interface
End Namespace
