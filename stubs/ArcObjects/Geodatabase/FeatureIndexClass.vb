' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.FeatureIndexClass.
Imports NetTopologySuite.Geometries
Imports NetTopologySuite.Index.Strtree

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>A spatial index over the features of a cursor (or the whole feature class) for intersection and
    ''' nearest-feature questions.</summary>
    Public Class FeatureIndexClass
        Implements IFeatureIndex2, IFeatureIndex, IIndexQuery2

        Private ReadOnly _bag As New Dictionary(Of String, Object)
        Private _tree As STRtree(Of KeyValuePair(Of Integer, NetTopologySuite.Geometries.Geometry))
        Private _items As List(Of KeyValuePair(Of Integer, NetTopologySuite.Geometries.Geometry))

        Public Property OutputSpatialReference(FieldName As String) As ISpatialReference Implements IFeatureIndex2.OutputSpatialReference
            Get
                Return StandInBag.GetValue(Of ISpatialReference)(_bag, "OutputSpatialReference", FieldName)
            End Get
            Set(value__ As ISpatialReference)
                ' The stored spatial reference is never applied to indexed or query shapes in this
                ' stub, while ArcObjects gives the indexed shapes this output spatial reference.
                StandInBag.PutValue(_bag, value__, "OutputSpatialReference", FieldName)
            End Set
        End Property
        Public Property FeatureClass As IFeatureClass Implements IFeatureIndex.FeatureClass
        Public Property FeatureCursor As IFeatureCursor Implements IFeatureIndex.FeatureCursor

        ''' <summary>Indexes the features of the cursor, or of the feature class when no cursor is set.</summary>
        Public Sub Index(trackCancel As ITrackCancel, pEnvelope As IEnvelope) Implements IFeatureIndex.Index
            ' This stub ignores trackCancel and pEnvelope, while ArcObjects uses the envelope as
            ' the index extent and lets trackCancel stop the indexing.
            _items = New List(Of KeyValuePair(Of Integer, NetTopologySuite.Geometries.Geometry))
            Dim cursor = If(FeatureCursor, FeatureClass.Search(Nothing, False))
            Dim f = cursor.NextFeature()
            While f IsNot Nothing
                Dim g = NtsBridge.ToNts(f.Shape)
                If g IsNot Nothing AndAlso Not g.IsEmpty Then _items.Add(New KeyValuePair(Of Integer, NetTopologySuite.Geometries.Geometry)(f.OID, g))
                f = cursor.NextFeature()
            End While
            _tree = New STRtree(Of KeyValuePair(Of Integer, NetTopologySuite.Geometries.Geometry))()
            For Each item In _items
                _tree.Insert(item.Value.EnvelopeInternal, item)
            Next
            _tree.Build()
        End Sub

        Private Sub EnsureIndex()
            If _tree Is Nothing Then Index(Nothing, Nothing)
        End Sub

        Public Sub IntersectedFeatures(pGeometry As IGeometry, <Out> ByRef FIDs As Object) Implements IIndexQuery2.IntersectedFeatures
            EnsureIndex()
            Dim q = NtsBridge.ToNts(pGeometry)
            FIDs = _tree.Query(q.EnvelopeInternal).Where(Function(i) i.Value.Intersects(q)).Select(Function(i) i.Key).OrderBy(Function(i) i).ToArray()
        End Sub

        Public Sub NearestFeature(pGeometry As IGeometry, <Out> ByRef FID As Integer, <Out> ByRef distance As Double) Implements IIndexQuery2.NearestFeature
            Dim ids As Object = Nothing
            NearestFeatures(pGeometry, ids, distance)
            Dim found = DirectCast(ids, Integer())
            FID = If(found.Length > 0, found(0), -1)
        End Sub

        ''' <summary>The features nearest to the geometry (all of them at that distance) and the distance.</summary>
        Public Sub NearestFeatures(pGeometry As IGeometry, <Out> ByRef FIDs As Object, <Out> ByRef distance As Double) Implements IIndexQuery2.NearestFeatures
            EnsureIndex()
            Dim q = NtsBridge.ToNts(pGeometry)
            Dim best = Double.MaxValue
            Dim result As New List(Of Integer)
            For Each item In _items
                Dim d = item.Value.Distance(q)
                If d < best - 1.0E-12 Then
                    best = d
                    result.Clear()
                    result.Add(item.Key)
                ElseIf Math.Abs(d - best) <= 1.0E-12 Then
                    result.Add(item.Key)
                End If
            Next
            distance = If(result.Count = 0, 0, best)
            FIDs = result.ToArray()
        End Sub

        ''' <summary>The features whose shape lies within the geometry.</summary>
        Public ReadOnly Property Within(pGeometry As IGeometry) As IFeatureCursor Implements IIndexQuery2.Within
            Get
                EnsureIndex()
                Dim q = NtsBridge.ToNts(pGeometry)
                Dim ids = _tree.Query(q.EnvelopeInternal).Where(Function(i) i.Value.Within(q)).Select(Function(i) i.Key).OrderBy(Function(i) i).ToArray()
                Return FeatureClass.GetFeatures(ids, False)
            End Get
        End Property
    End Class
End Namespace
