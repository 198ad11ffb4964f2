' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IndexClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class IndexClass
        Implements IIndex, IIndexEdit

        Public WriteOnly Property Name_2 As String Implements IIndexEdit.Name_2
            Set(value As String)
                Name = value
            End Set
        End Property
        Public WriteOnly Property IsAscending_2 As Boolean Implements IIndexEdit.IsAscending_2
            Set(value As Boolean)
                IsAscending = value
            End Set
        End Property
        Public WriteOnly Property IsUnique_2 As Boolean Implements IIndexEdit.IsUnique_2
            Set(value As Boolean)
                IsUnique = value
            End Set
        End Property
        Public WriteOnly Property Fields_2 As IFields Implements IIndexEdit.Fields_2
            Set(value As IFields)
                Fields = value
            End Set
        End Property

        Public Property Name As String Implements IIndex.Name
        Public Property IsAscending As Boolean Implements IIndex.IsAscending
        Public Property IsUnique As Boolean Implements IIndex.IsUnique
        Public Property Fields As IFields Implements IIndex.Fields
    End Class
End Namespace
