' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IArray.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("392b331d-0895-7907-0b8a-f1d2f099484a"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IArray
        ReadOnly Property Count As Integer
        ReadOnly Property Element(index As Integer) As Object
        Sub Add(unk As Object)
        Sub RemoveAll()
    End Interface
End Namespace
