' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessing.IGPUtilities2.

Namespace ESRI.ArcGIS.Geoprocessing
    <ComImport, Guid("ea783832-ac77-e949-8aab-3391d9a64507"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGPUtilities2
        Inherits IGPUtilities
        Function GetGxObjectFromLocation(catalogPath As String) As Object
    End Interface
End Namespace
