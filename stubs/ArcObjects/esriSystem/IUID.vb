' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IUID.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("63a474fa-8e36-1d54-e9a6-edf3fca91d44"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IUID
        Property Value As Object
        Property SubType As Integer
        Sub Generate()
        Function Compare(otherID As IUID) As Boolean
    End Interface
End Namespace
