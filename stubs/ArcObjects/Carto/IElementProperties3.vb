' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IElementProperties3.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("cfeedf43-b03b-aef4-f698-fd2df49a5764"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IElementProperties3
        Inherits IElementProperties2
        Property AnchorPoint As esriAnchorPointEnum
        Property FixedAspectRatio As Boolean
        ReadOnly Property FixedSize As Boolean
    End Interface
End Namespace
