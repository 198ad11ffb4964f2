' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.FeatureClassDescriptionClass.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>The fields every feature class needs: a new field list with OBJECTID and the shape field SHAPE (polygons
    ''' until its geometry definition is replaced).</summary>
    Public Class FeatureClassDescriptionClass
        Implements IFeatureClassDescription, IObjectClassDescription

        Public ReadOnly Property RequiredFields As IFields Implements IObjectClassDescription.RequiredFields
            Get
                Dim fields = DirectCast(New ObjectClassDescriptionClass().RequiredFields, FieldsClass)
                fields.AddField(New FieldClass With {.Name = "SHAPE", .AliasName = "SHAPE", .Type = esriFieldType.esriFieldTypeGeometry,
                                                     .GeometryDef = New GeometryDefClass With {.GeometryType = esriGeometryType.esriGeometryPolygon}})
                Return fields
            End Get
        End Property
    End Class
End Namespace
