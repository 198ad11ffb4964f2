' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.esriDrawPhase.

Namespace ESRI.ArcGIS.esriSystem
    Public Enum esriDrawPhase
        esriDPGeography = 1
        esriDPAnnotation = 2
        esriDPSelection = 4
    End Enum
End Namespace
