' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.CartoUI.IHistogram.

Namespace ESRI.ArcGIS.CartoUI
    <ComImport, Guid("7d7a4c8d-9b7f-5975-2f86-ebe2f63cd583"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IHistogram
        Sub GetHistogram(<Out> ByRef doubleArrayValues As Object, <Out> ByRef longArrayFrequencies As Object)
    End Interface
End Namespace
