' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.SimpleLineDecorationElementClass.

Namespace ESRI.ArcGIS.Display
    Public Class SimpleLineDecorationElementClass
        Implements SimpleLineDecorationElement, ISimpleLineDecorationElement, ILineDecorationElement

        Private ReadOnly _bag As New Dictionary(Of String, Object)

        Public Property MarkerSymbol As IMarkerSymbol Implements ISimpleLineDecorationElement.MarkerSymbol
        ''' <summary>
        ''' Empty here, so no position is kept; ArcObjects adds it, raising PositionCount.
        ''' </summary>
        Public Sub AddPosition(Position As Double) Implements ISimpleLineDecorationElement.AddPosition
        End Sub
        Public Property PositionCount As Integer Implements ILineDecorationElement.PositionCount
        Public ReadOnly Property Position(Index As Integer) As Double Implements ILineDecorationElement.Position
            Get
                Return StandInBag.GetValue(Of Double)(_bag, "Position", Index)
            End Get
        End Property
    End Class
End Namespace
