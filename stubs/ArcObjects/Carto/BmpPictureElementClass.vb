' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.BmpPictureElementClass.

Namespace ESRI.ArcGIS.Carto
    Public Class BmpPictureElementClass
        Inherits ElementBase
        Implements BmpPictureElement, IPictureElement, IElement

        ''' <summary>
        ''' Loads nothing, whereas ArcObjects reads the picture from the file.
        ''' </summary>
        Public Sub ImportPictureFromFile(Path As String) Implements IPictureElement.ImportPictureFromFile
        End Sub
        Public Property SavePictureInDocument As Boolean Implements IPictureElement.SavePictureInDocument
    End Class
End Namespace
