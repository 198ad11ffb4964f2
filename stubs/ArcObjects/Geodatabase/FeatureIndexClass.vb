' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.FeatureIndexClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class FeatureIndexClass
        Implements IFeatureIndex2, IFeatureIndex, IIndexQuery2

        Private ReadOnly _bag As New Dictionary(Of String, Object)

        Public Property OutputSpatialReference(FieldName As String) As ISpatialReference Implements IFeatureIndex2.OutputSpatialReference
            Get
                Return StandInBag.GetValue(Of ISpatialReference)(_bag, "OutputSpatialReference", FieldName)
            End Get
            Set(value__ As ISpatialReference)
                StandInBag.PutValue(_bag, value__, "OutputSpatialReference", FieldName)
            End Set
        End Property
        Public Property FeatureClass As IFeatureClass Implements IFeatureIndex.FeatureClass
        Public Property FeatureCursor As IFeatureCursor Implements IFeatureIndex.FeatureCursor
        Public Sub Index(trackCancel As ITrackCancel, pEnvelope As IEnvelope) Implements IFeatureIndex.Index
        End Sub
        Public Sub IntersectedFeatures(pGeometry As IGeometry, <Out> ByRef FIDs As Object) Implements IIndexQuery2.IntersectedFeatures
        End Sub
        Public Sub NearestFeature(pPoint As IPoint, <Out> ByRef FID As Integer, <Out> ByRef distance As Double) Implements IIndexQuery2.NearestFeature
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
