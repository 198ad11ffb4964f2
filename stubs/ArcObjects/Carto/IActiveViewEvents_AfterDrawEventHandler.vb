' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IActiveViewEvents_AfterDrawEventHandler.

Namespace ESRI.ArcGIS.Carto
    Public Delegate Sub IActiveViewEvents_AfterDrawEventHandler(Display As IDisplay, phase As esriViewDrawPhase)
End Namespace
