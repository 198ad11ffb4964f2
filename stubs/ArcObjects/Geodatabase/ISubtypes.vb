' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.ISubtypes.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("3413bf60-e849-d42e-bf0c-89ddd938764d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISubtypes
    End Interface
End Namespace
