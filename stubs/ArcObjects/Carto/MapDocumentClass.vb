' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.MapDocumentClass.

Namespace ESRI.ArcGIS.Carto
    Public Class MapDocumentClass
        Implements MapDocument, IMapDocument

        Private ReadOnly _bag As New Dictionary(Of String, Object)

        ''' <summary>
        ''' Empty, as are Save and Close; ArcObjects opens the document.
        ''' </summary>
        Public Sub Open(sDocument As String, Optional bsPassword As String = "") Implements IMapDocument.Open
        End Sub
        Public ReadOnly Property Map(Index As Integer) As IMap Implements IMapDocument.Map
            Get
                Return StandInBag.GetValue(Of IMap)(_bag, "Map", Index)
            End Get
        End Property
        Public Sub Save(Optional bUseRelativePaths As Boolean = True, Optional bCreateThumnbail As Boolean = True) Implements IMapDocument.Save
        End Sub
        Public Sub Close() Implements IMapDocument.Close
        End Sub
    End Class
End Namespace
