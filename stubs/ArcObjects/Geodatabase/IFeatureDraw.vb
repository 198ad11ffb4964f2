' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFeatureDraw.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Custom feature drawing declaration.
    ''' </summary>
    <ComImport, Guid("01b8129b-8683-0c88-6fee-479820679f08"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureDraw
        Sub Draw(drawPhase As esriDrawPhase, Display As IDisplay, Symbol As ISymbol, symbolInstalled As Boolean, Geometry As IGeometry, DrawStyle As esriDrawStyle)
    End Interface
End Namespace
