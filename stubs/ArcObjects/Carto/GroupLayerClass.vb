' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.GroupLayerClass.

Namespace ESRI.ArcGIS.Carto
    Public Class GroupLayerClass
        Implements GroupLayer, IGroupLayer, ICompositeLayer, ILayer

        Private ReadOnly _bag As New Dictionary(Of String, Object)

        Public Sub Add(Layer As ILayer) Implements IGroupLayer.Add
        End Sub
        Public Sub Clear() Implements IGroupLayer.Clear
        End Sub
        Public Sub Delete(Layer As ILayer) Implements IGroupLayer.Delete
        End Sub
        Public Property Expanded As Boolean Implements IGroupLayer.Expanded
        Public Property Name As String Implements ILayer.Name
        Public Property MaximumScale As Double Implements ILayer.MaximumScale
        Public Property MinimumScale As Double Implements ILayer.MinimumScale
        Public Property Visible As Boolean Implements ILayer.Visible
        Public Property Cached As Boolean Implements ILayer.Cached
        Public Property Valid As Boolean Implements ILayer.Valid
        Public Sub Draw(DrawPhase As esriDrawPhase, Display As IDisplay, trackCancel As ITrackCancel) Implements ILayer.Draw
        End Sub
        Public Property Count As Integer Implements ICompositeLayer.Count
        Public ReadOnly Property Layer(Index As Integer) As ILayer Implements ICompositeLayer.Layer
            Get
                Return StandInBag.GetValue(Of ILayer)(_bag, "Layer", Index)
            End Get
        End Property
    End Class
End Namespace
