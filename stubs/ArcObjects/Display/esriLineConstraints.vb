' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.esriLineConstraints.

Namespace ESRI.ArcGIS.Display
    Public Enum esriLineConstraints
        esriLineConstraintsNone = 0
        esriLineConstraintsHorizontal = 1
        esriLineConstraintsVertical = 2
        esriLineConstraintsAngle = 3
    End Enum
End Namespace
