' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.GroupLayerClass.

Namespace ESRI.ArcGIS.Carto
    Public Class GroupLayerClass
        Implements GroupLayer, IGroupLayer, ILayer

        Public Sub Add(Layer As ILayer) Implements IGroupLayer.Add
        End Sub
        Public Sub Clear() Implements IGroupLayer.Clear
        End Sub
        Public Sub Delete(Layer As ILayer) Implements IGroupLayer.Delete
        End Sub
        Public Property Name As String Implements ILayer.Name
        Public Property Visible As Boolean Implements ILayer.Visible
        Public Property Cached As Boolean Implements ILayer.Cached
        Public Property Valid As Boolean Implements ILayer.Valid
        Public Sub Draw(DrawPhase As esriDrawPhase, Display As IDisplay, trackCancel As ITrackCancel) Implements ILayer.Draw
        End Sub
    End Class
End Namespace
