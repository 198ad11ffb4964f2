' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.CatalogUI.GxDialogClass.

Namespace ESRI.ArcGIS.CatalogUI
    Public Class GxDialogClass
        Implements GxDialog, IGxDialog, IGxObjectFilterCollection

        Public Property AllowMultiSelect As Boolean Implements IGxDialog.AllowMultiSelect
        Public Property Title As String Implements IGxDialog.Title
        Public Property ButtonCaption As String Implements IGxDialog.ButtonCaption
        Public Function DoModalOpen(parentWindow As Integer, <Out> ByRef Selection As IEnumGxObject) As Boolean Implements IGxDialog.DoModalOpen
            Return Nothing
        End Function
        Public Sub AddFilter(filter As IGxObjectFilter, defaultFilter As Boolean) Implements IGxObjectFilterCollection.AddFilter
        End Sub
    End Class
End Namespace
