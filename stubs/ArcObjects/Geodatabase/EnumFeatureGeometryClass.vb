' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.EnumFeatureGeometryClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class EnumFeatureGeometryClass
        Implements IEnumGeometry, IEnumGeometryBind

        Public Function [Next]() As IGeometry Implements IEnumGeometry.Next
            Return Nothing
        End Function
        Public Sub Reset() Implements IEnumGeometry.Reset
        End Sub
        Public Property Count As Integer Implements IEnumGeometry.Count
        Public Sub BindGeometrySource(outputSpatialReferenceFilter As IQueryFilter, source As Object) Implements IEnumGeometryBind.BindGeometrySource
        End Sub
    End Class
End Namespace
