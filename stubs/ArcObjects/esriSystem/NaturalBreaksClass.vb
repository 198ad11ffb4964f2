' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.NaturalBreaksClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class NaturalBreaksClass
        Inherits ClassifyBase
        Implements IClassifyGEN, IClassify
    End Class
End Namespace
