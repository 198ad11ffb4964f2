' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.IComEmbeddedPropertyPage.

Namespace ESRI.ArcGIS.Framework
    <ComImport, Guid("399ee8e2-9637-6363-9517-983d3065149c"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IComEmbeddedPropertyPage
        Function CreateCompatibleObject(kind As Object) As Object
        Sub QueryObject(theObject As Object)
    End Interface
End Namespace
