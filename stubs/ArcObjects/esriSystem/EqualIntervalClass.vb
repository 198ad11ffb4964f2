' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.EqualIntervalClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class EqualIntervalClass
        Inherits ClassifyBase
        Implements EqualInterval, IClassifyGEN, IClassify
    End Class
End Namespace
