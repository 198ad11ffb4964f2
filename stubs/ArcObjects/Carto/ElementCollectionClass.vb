' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ElementCollectionClass.

Namespace ESRI.ArcGIS.Carto
    Public Class ElementCollectionClass
        Implements ElementCollection, IElementCollection

        Private ReadOnly _elements As New List(Of IElement)

        ''' <summary>
        ''' Ignores zorder and appends, whereas ArcObjects keeps the given z-order with the element.
        ''' </summary>
        Public Sub Add(element As IElement, Optional zorder As Integer = -1) Implements IElementCollection.Add
            _elements.Add(element)
        End Sub

        Public ReadOnly Property Count As Integer Implements IElementCollection.Count
            Get
                Return _elements.Count
            End Get
        End Property
    End Class
End Namespace
