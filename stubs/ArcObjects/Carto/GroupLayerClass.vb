' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.GroupLayerClass.

Namespace ESRI.ArcGIS.Carto
    Public Class GroupLayerClass
        Inherits LayerBase
        Implements GroupLayer, IGroupLayer, ICompositeLayer, ILayer

        Private ReadOnly _bag As New Dictionary(Of String, Object)

        Public Sub Add(Layer As ILayer) Implements IGroupLayer.Add
        End Sub
        Public Sub Clear() Implements IGroupLayer.Clear
        End Sub
        Public Sub Delete(Layer As ILayer) Implements IGroupLayer.Delete
        End Sub
        Public Property Expanded As Boolean Implements IGroupLayer.Expanded
        Public Property Count As Integer Implements ICompositeLayer.Count
        Public ReadOnly Property Layer(Index As Integer) As ILayer Implements ICompositeLayer.Layer
            Get
                Return StandInBag.GetValue(Of ILayer)(_bag, "Layer", Index)
            End Get
        End Property
    End Class
End Namespace
