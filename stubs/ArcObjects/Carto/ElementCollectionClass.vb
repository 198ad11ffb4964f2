' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ElementCollectionClass.

Namespace ESRI.ArcGIS.Carto
    Public Class ElementCollectionClass
        Implements ElementCollection, IElementCollection

        Public Property Count As Integer Implements IElementCollection.Count
        Public Sub Add(element As IElement, Optional zorder As Integer = -1) Implements IElementCollection.Add
        End Sub
    End Class
End Namespace
