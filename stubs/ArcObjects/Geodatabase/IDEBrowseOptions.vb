' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IDEBrowseOptions.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("e3dfc1d8-6d49-7ac1-7530-b83b9a612255"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IDEBrowseOptions
        Property ExpandType As esriDEExpandType
        Property RetrieveFullProperties As Boolean
    End Interface
End Namespace
