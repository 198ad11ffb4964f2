' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IIdentifyObj.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("dd468ee5-09bf-2167-64e7-8d3155cb94ef"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IIdentifyObj
        Sub Flash(pDisplay As IScreenDisplay)
    End Interface
End Namespace
