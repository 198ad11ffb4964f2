' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IEnumRasterBand.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("ef5194dd-fe04-47f6-2bd2-dad09be37d0d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IEnumRasterBand
        Function [Next]() As IRasterBand
        Sub Reset()
    End Interface
End Namespace
