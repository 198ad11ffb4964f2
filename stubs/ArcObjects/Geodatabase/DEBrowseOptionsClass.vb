' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.DEBrowseOptionsClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class DEBrowseOptionsClass
        Implements IDEBrowseOptions

        Public Property ExpandType As esriDEExpandType Implements IDEBrowseOptions.ExpandType
        Public Property RetrieveFullProperties As Boolean Implements IDEBrowseOptions.RetrieveFullProperties
    End Class
End Namespace
