' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.BalloonCalloutClass.

Namespace ESRI.ArcGIS.Display
    Public Class BalloonCalloutClass
        Implements IBalloonCallout, ICallout, ITextBackground

        Public Property Style As esriBalloonCalloutStyle Implements IBalloonCallout.Style
        Public Property Symbol As IFillSymbol Implements IBalloonCallout.Symbol
    End Class
End Namespace
