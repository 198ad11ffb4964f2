' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ProductCode.

Namespace ESRI.ArcGIS
    Public Enum ProductCode
        Engine = 0
        Desktop = 1
        Server = 2
        EngineOrDesktop = 3
    End Enum
End Namespace
