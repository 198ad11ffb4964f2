' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.esriEnvelopeConstraints.

Namespace ESRI.ArcGIS.Display
    Public Enum esriEnvelopeConstraints
        esriEnvelopeConstraintsNone = 0
        esriEnvelopeConstraintsSquare = 1
        esriEnvelopeConstraintsAspect = 2
    End Enum
End Namespace
