' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.GroupElementClass.

Namespace ESRI.ArcGIS.Carto
    Public Class GroupElementClass
        Inherits ElementBase
        Implements IGroupElement, IElement

        Private ReadOnly _bag As New Dictionary(Of String, Object)

        Public Sub AddElement(element As IElement) Implements IGroupElement.AddElement
        End Sub
        Public Property ElementCount As Integer Implements IGroupElement.ElementCount
        Public ReadOnly Property Element(Index As Integer) As IElement Implements IGroupElement.Element
            Get
                Return StandInBag.GetValue(Of IElement)(_bag, "Element", Index)
            End Get
        End Property
    End Class
End Namespace
