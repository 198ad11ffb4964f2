' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IProgressor.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("2552ac73-9149-04c0-0abb-76c4385c9988"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IProgressor
        Property Message As String
        Sub Show()
        Sub [Step]()
        Sub Hide()
    End Interface
End Namespace
