' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IPropertySupport.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("8c6d1802-92b9-f982-1f2d-0d4bbc189cdd"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IPropertySupport
        Function Applies(pUnk As Object) As Boolean
        Function Apply(newObject As Object) As Object
        Function CanApply(pUnk As Object) As Boolean
        ReadOnly Property Current(pUnk As Object) As Object
    End Interface
End Namespace
