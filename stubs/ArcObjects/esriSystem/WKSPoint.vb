' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.WKSPoint.

Namespace ESRI.ArcGIS.esriSystem
    Public Structure WKSPoint
        Public X As Double
        Public Y As Double
    End Structure
End Namespace
