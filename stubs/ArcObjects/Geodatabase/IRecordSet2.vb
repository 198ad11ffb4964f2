' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IRecordSet2.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("878440f5-b5f4-799c-ad9c-09d7eeb3023b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRecordSet2
        Inherits IRecordSet
    End Interface
End Namespace
