' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ArcMapUI.IMxDocument.

Namespace ESRI.ArcGIS.ArcMapUI
    <ComImport, Guid("3ca40e57-5e76-49de-5121-4640267f80af"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IMxDocument
        Property ActiveView As IActiveView
        ReadOnly Property FocusMap As IMap
        ReadOnly Property Maps As IMaps
        ReadOnly Property PageLayout As IPageLayout
        ReadOnly Property CurrentContentsView As IContentsView
        Sub UpdateContents()
        ReadOnly Property ActivatedView As IActiveView
    End Interface
End Namespace
