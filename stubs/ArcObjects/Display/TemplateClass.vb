' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.TemplateClass.

Namespace ESRI.ArcGIS.Display
    Public Class TemplateClass
        Implements Template, ITemplate

    End Class
End Namespace
