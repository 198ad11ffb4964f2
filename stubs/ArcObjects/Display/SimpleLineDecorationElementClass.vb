' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.SimpleLineDecorationElementClass.

Namespace ESRI.ArcGIS.Display
    Public Class SimpleLineDecorationElementClass
        Implements SimpleLineDecorationElement, ISimpleLineDecorationElement, ILineDecorationElement

    End Class
End Namespace
