' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IFillShapeElement.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("3cce69ea-2a0d-1f93-f571-3aaa6ccb550f"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFillShapeElement
        Inherits IElement
        Property Symbol As IFillSymbol
    End Interface
End Namespace
