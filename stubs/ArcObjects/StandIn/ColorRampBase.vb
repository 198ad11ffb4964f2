' Plain stand-in for ESRI ArcObjects: the color ramp members shared by the stand-in color ramp classes.

Namespace ArcObjectsStandIn
    Public MustInherit Class ColorRampBase
        Implements IColorRamp

        Private ReadOnly _bag As New Dictionary(Of String, Object)

        Public Property Size As Integer Implements IColorRamp.Size
        Public Property Colors As IEnumColors Implements IColorRamp.Colors
        Public ReadOnly Property Color(Index As Integer) As IColor Implements IColorRamp.Color
            Get
                Return StandInBag.GetValue(Of IColor)(_bag, "Color", Index)
            End Get
        End Property
        Public Sub CreateRamp(<Out> ByRef ok As Boolean) Implements IColorRamp.CreateRamp
        End Sub
    End Class
End Namespace
