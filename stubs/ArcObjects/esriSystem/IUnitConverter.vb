' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IUnitConverter.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("bd37d78e-e15d-c0ee-3163-a75b3a02fff9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IUnitConverter
        Function ConvertUnits(dValue As Double, inUnits As esriUnits, outUnits As esriUnits) As Double
    End Interface
End Namespace
