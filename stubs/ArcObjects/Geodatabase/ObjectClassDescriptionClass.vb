' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.ObjectClassDescriptionClass.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>The fields every table needs: a new field list with the object id field OBJECTID.</summary>
    Public Class ObjectClassDescriptionClass
        Implements IObjectClassDescription

        Public ReadOnly Property RequiredFields As IFields Implements IObjectClassDescription.RequiredFields
            Get
                Dim fields As New FieldsClass()
                fields.AddField(New FieldClass With {.Name = "OBJECTID", .AliasName = "OBJECTID", .Type = esriFieldType.esriFieldTypeOID, .Length = 4, .IsNullable = False, .Editable = False})
                Return fields
            End Get
        End Property
    End Class
End Namespace
