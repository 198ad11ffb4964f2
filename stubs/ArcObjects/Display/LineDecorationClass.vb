' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.LineDecorationClass.

Namespace ESRI.ArcGIS.Display
    Public Class LineDecorationClass
        Implements LineDecoration, ILineDecoration

        Private ReadOnly _bag As New Dictionary(Of String, Object)

        ''' <summary>
        ''' Empty here; ArcObjects appends the element, raising ElementCount.
        ''' </summary>
        Public Sub AddElement(element As ILineDecorationElement) Implements ILineDecoration.AddElement
        End Sub
        Public Property ElementCount As Integer Implements ILineDecoration.ElementCount
        Public ReadOnly Property Element(Index As Integer) As ILineDecorationElement Implements ILineDecoration.Element
            Get
                Return StandInBag.GetValue(Of ILineDecorationElement)(_bag, "Element", Index)
            End Get
        End Property
    End Class
End Namespace
