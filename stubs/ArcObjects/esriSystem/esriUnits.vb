' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.esriUnits.

Namespace ESRI.ArcGIS.esriSystem
    Public Enum esriUnits
        esriUnknownUnits = 0
        esriInches = 1
        esriPoints = 2
        esriFeet = 3
        esriYards = 4
        esriMiles = 5
        esriNauticalMiles = 6
        esriMillimeters = 7
        esriCentimeters = 8
        esriMeters = 9
        esriKilometers = 10
        esriDecimalDegrees = 11
        esriDecimeters = 12
        esriUnitsLast = 13
    End Enum
End Namespace
