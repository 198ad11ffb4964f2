' Plain stand-in for ESRI ArcObjects: the layer members shared by the stand-in layer classes (drawing is plain).

Namespace ArcObjectsStandIn
    Public MustInherit Class LayerBase
        Implements ILayer

        Public Property Name As String Implements ILayer.Name
        Public Property MaximumScale As Double Implements ILayer.MaximumScale
        Public Property MinimumScale As Double Implements ILayer.MinimumScale
        ' a new layer is shown, as in ArcObjects
        Public Property Visible As Boolean = True Implements ILayer.Visible
        Public Property Cached As Boolean Implements ILayer.Cached
        Public Property Valid As Boolean Implements ILayer.Valid
        Public Sub Draw(DrawPhase As esriDrawPhase, Display As IDisplay, trackCancel As ITrackCancel) Implements ILayer.Draw
        End Sub
    End Class
End Namespace
