' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IActiveViewEvents_ViewRefreshedEventHandler.

Namespace ESRI.ArcGIS.Carto
    Public Delegate Sub IActiveViewEvents_ViewRefreshedEventHandler(view As IActiveView, phase As esriViewDrawPhase, data As Object, envelope As IEnvelope)
End Namespace
