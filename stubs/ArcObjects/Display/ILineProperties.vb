' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ILineProperties.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("eb6f8570-35fb-905c-9647-e2a24ee71c83"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ILineProperties
        Property LineDecoration As ILineDecoration
        Property Template As ITemplate
    End Interface
End Namespace
