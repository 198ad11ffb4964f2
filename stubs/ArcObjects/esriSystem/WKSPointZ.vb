' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.WKSPointZ.

Namespace ESRI.ArcGIS.esriSystem
    Public Structure WKSPointZ
        Public X As Double
        Public Y As Double
        Public Z As Double
    End Structure
End Namespace
