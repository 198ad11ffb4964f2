' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.QuantileClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class QuantileClass
        Inherits ClassifyBase
        Implements IClassifyGEN, IClassify
    End Class
End Namespace
