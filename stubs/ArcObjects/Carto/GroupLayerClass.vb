' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.GroupLayerClass.

Namespace ESRI.ArcGIS.Carto
    ''' <summary>A group layer: the layers added to it, in their order.</summary>
    Public Class GroupLayerClass
        Inherits LayerBase
        Implements GroupLayer, IGroupLayer, ICompositeLayer, ILayer

        Private ReadOnly _layers As New List(Of ILayer)

        Public Sub Add(Layer As ILayer) Implements IGroupLayer.Add
            _layers.Add(Layer)
        End Sub
        Public Sub Clear() Implements IGroupLayer.Clear
            _layers.Clear()
        End Sub
        Public Sub Delete(Layer As ILayer) Implements IGroupLayer.Delete
            _layers.Remove(Layer)
        End Sub
        Public Property Expanded As Boolean Implements IGroupLayer.Expanded
        Public ReadOnly Property Count As Integer Implements ICompositeLayer.Count
            Get
                Return _layers.Count
            End Get
        End Property
        Public ReadOnly Property Layer(Index As Integer) As ILayer Implements ICompositeLayer.Layer
            Get
                Return _layers(Index)
            End Get
        End Property
    End Class
End Namespace
