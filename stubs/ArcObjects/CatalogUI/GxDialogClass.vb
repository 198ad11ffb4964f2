' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.CatalogUI.GxDialogClass.

Namespace ESRI.ArcGIS.CatalogUI
    Public Class GxDialogClass
        Implements GxDialog, IGxDialog, IGxObjectFilterCollection

        Public Property AllowMultiSelect As Boolean Implements IGxDialog.AllowMultiSelect
        Public Property Title As String Implements IGxDialog.Title
        Public Function DoModalOpen(parentWindow As Integer, <Out> ByRef Selection As IEnumGxObject) As Boolean Implements IGxDialog.DoModalOpen
            Return Nothing
        End Function
    End Class
End Namespace
