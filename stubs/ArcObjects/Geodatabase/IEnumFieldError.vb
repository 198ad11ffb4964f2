' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IEnumFieldError.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("4b9595fa-7f79-4f27-7d56-83d2d167c2f4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IEnumFieldError
        Function [Next]() As IFieldError
        Sub Reset()
    End Interface
End Namespace
