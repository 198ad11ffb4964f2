' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Output.ExportPNGClass.

Namespace ESRI.ArcGIS.Output
    Public Class ExportPNGClass
        Inherits ExportBase
        Implements IExport
    End Class
End Namespace
