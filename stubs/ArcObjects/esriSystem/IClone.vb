' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IClone.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("ee508e8c-6141-035d-0102-03a40dbab146"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IClone
        Function Clone() As IClone
        Sub Assign(src As IClone)
        Function IsEqual(other As IClone) As Boolean
        Function IsIdentical(other As IClone) As Boolean
    End Interface
End Namespace
