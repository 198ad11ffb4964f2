' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.CatalogUI.GxDialogClass.

Imports System.Windows.Forms

Namespace ESRI.ArcGIS.CatalogUI
    ''' <summary>
    ''' The catalog's open dialog as a plain window: the user types the catalog path of a dataset
    ''' (a shapefile, a class or table of a geodatabase, a drawing) and opens it with OK; the
    ''' selection then holds that dataset. The filters are accepted and not applied.
    ''' </summary>
    Public Class GxDialogClass
        Implements GxDialog, IGxDialog, IGxObjectFilterCollection

        Public Property AllowMultiSelect As Boolean Implements IGxDialog.AllowMultiSelect
        Public Property Title As String Implements IGxDialog.Title
        Public Property ButtonCaption As String Implements IGxDialog.ButtonCaption
        Public Function DoModalOpen(parentWindow As Integer, <Out> ByRef Selection As IEnumGxObject) As Boolean Implements IGxDialog.DoModalOpen
            Selection = Nothing
            Using form As New Form With {.Name = "GxDialog", .Text = Title, .Width = 480, .Height = 110, .StartPosition = FormStartPosition.CenterParent}
                Dim path As New TextBox With {.Name = "txtCatalogPath", .Left = 8, .Top = 8, .Width = 448}
                Dim ok As New Button With {.Name = "btnOK", .Text = If(ButtonCaption, "Open"), .Left = 296, .Top = 40, .DialogResult = DialogResult.OK}
                Dim cancel As New Button With {.Name = "btnCancel", .Text = "Cancel", .Left = 380, .Top = 40, .DialogResult = DialogResult.Cancel}
                form.Controls.AddRange(New Control() {path, ok, cancel})
                form.AcceptButton = ok
                form.CancelButton = cancel
                If form.ShowDialog() <> DialogResult.OK Then Return False
                Dim dataset = New ESRI.ArcGIS.Geoprocessing.GPUtilitiesClass().OpenDatasetFromLocation(path.Text)
                If dataset Is Nothing OrElse TypeOf dataset Is IWorkspace Then Return False
                Selection = New GxEnumObject(New GxDatasetObject(path.Text, dataset))
                Return True
            End Using
        End Function
        Public Sub AddFilter(filter As IGxObjectFilter, defaultFilter As Boolean) Implements IGxObjectFilterCollection.AddFilter
        End Sub
    End Class
End Namespace
