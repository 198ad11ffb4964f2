' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ISelectionEnvironment.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("88015dae-7268-96fb-6cb7-9137d75b98c8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISelectionEnvironment
        Property CombinationMethod As esriSelectionResultEnum
    End Interface
End Namespace
