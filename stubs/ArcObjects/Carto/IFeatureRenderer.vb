' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IFeatureRenderer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("258a7f1a-1248-ab36-201d-dc4b80bde0cf"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureRenderer
        Function CanRender(featClass As IFeatureClass, Display As IDisplay) As Boolean
        Sub Draw(Cursor As IFeatureCursor, DrawPhase As esriDrawPhase, Display As IDisplay, trackCancel As ITrackCancel)
        WriteOnly Property ExclusionSet As IFeatureIDSet
        Sub PrepareFilter(fc As IFeatureClass, queryFilter As IQueryFilter)
        ReadOnly Property RenderPhase(DrawPhase As esriDrawPhase) As Boolean
        ReadOnly Property SymbolByFeature(Feature As IFeature) As ISymbol
    End Interface
End Namespace
