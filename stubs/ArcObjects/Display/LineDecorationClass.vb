' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.LineDecorationClass.

Namespace ESRI.ArcGIS.Display
    Public Class LineDecorationClass
        Implements LineDecoration, ILineDecoration

    End Class
End Namespace
