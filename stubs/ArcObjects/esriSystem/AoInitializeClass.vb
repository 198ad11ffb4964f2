' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.AoInitializeClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class AoInitializeClass
        Implements AoInitialize, IAoInitialize

    End Class
End Namespace
