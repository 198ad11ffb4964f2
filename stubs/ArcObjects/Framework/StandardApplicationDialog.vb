' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.StandardApplicationDialog.

Namespace ESRI.ArcGIS.Framework
    Public Class StandardApplicationDialog
        Inherits System.Windows.Forms.Form
    End Class
End Namespace
