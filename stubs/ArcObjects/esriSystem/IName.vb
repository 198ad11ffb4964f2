' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IName.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("8f4953a8-0416-44e1-aaae-1742c225b317"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IName
        Function Open() As Object
    End Interface
End Namespace
