' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.GroupElementClass.

Namespace ESRI.ArcGIS.Carto
    ''' <summary>A group of elements: it keeps the elements added to it, in their order.</summary>
    Public Class GroupElementClass
        Inherits ElementBase
        Implements IGroupElement, IElement

        Private ReadOnly _elements As New List(Of IElement)

        Public Sub AddElement(element As IElement) Implements IGroupElement.AddElement
            _elements.Add(element)
        End Sub
        Public ReadOnly Property ElementCount As Integer Implements IGroupElement.ElementCount
            Get
                Return _elements.Count
            End Get
        End Property
        Public ReadOnly Property Element(Index As Integer) As IElement Implements IGroupElement.Element
            Get
                Return _elements(Index)
            End Get
        End Property
    End Class
End Namespace
