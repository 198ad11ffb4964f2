' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.FeatureIndexClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class FeatureIndexClass
        Implements FeatureIndex, IFeatureIndex2, IFeatureIndex, IIndexQuery2

        Private ReadOnly _bag As New Dictionary(Of String, Object)
        Public Sub IntersectedFeatures(pGeometry As IGeometry, <Out> ByRef FIDs As Object) Implements IIndexQuery2.IntersectedFeatures
        End Sub
        Public Sub NearestFeatures(pGeometry As IGeometry, <Out> ByRef FIDs As Object, <Out> ByRef distance As Double) Implements IIndexQuery2.NearestFeatures
        End Sub
        Public ReadOnly Property Within(pGeometry As IGeometry) As IFeatureCursor Implements IIndexQuery2.Within
            Get
                Return StandInBag.GetValue(Of IFeatureCursor)(_bag, "Within", pGeometry)
            End Get
        End Property
    End Class
End Namespace
