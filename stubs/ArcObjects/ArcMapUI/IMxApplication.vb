' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ArcMapUI.IMxApplication.

Namespace ESRI.ArcGIS.ArcMapUI
    <ComImport, Guid("3b25dcc8-cdb3-ac36-d813-db4d67ed90b4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IMxApplication
        ReadOnly Property Display As IAppDisplay
        ReadOnly Property SelectionEnvironment As ISelectionEnvironment
    End Interface
End Namespace
