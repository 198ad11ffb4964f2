' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ILayer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("6d7939d9-06e2-e9fe-6d03-5d75c990f276"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ILayer
        Property Name As String
        Property MaximumScale As Double
        Property MinimumScale As Double
        Property Visible As Boolean
        Property Cached As Boolean
        ReadOnly Property Valid As Boolean
        Sub Draw(DrawPhase As esriDrawPhase, Display As IDisplay, trackCancel As ITrackCancel)
    End Interface
End Namespace
