' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.RandomColorRampClass.

Namespace ESRI.ArcGIS.Display
    Public Class RandomColorRampClass
        Inherits ColorRampBase
        Implements RandomColorRamp, IRandomColorRamp, IColorRamp

        Private Shared ReadOnly Dice As New Random()

        ''' <summary>A random colour: random colours vary between calls.</summary>
        Protected Overrides Function RampRgb(index As Integer) As Integer
            SyncLock Dice
                Return Dice.Next(&H1000000)
            End SyncLock
        End Function

    End Class
End Namespace
