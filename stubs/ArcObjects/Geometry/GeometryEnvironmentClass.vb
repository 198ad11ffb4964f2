' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.GeometryEnvironmentClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class GeometryEnvironmentClass
        Implements IGeometryEnvironment, IGeometryBridge, IGeometryBridge2, IGeometryFactory, IGeometryFactory3

        ''' <summary>The segments from <paramref name="Index"/> on (<paramref name="goingAway"/> of them) give way to the new ones.</summary>
        Public Sub ReplaceSegments(pSegmentCollection As ISegmentCollection, Index As Integer, goingAway As Integer, ByRef newSegments As ISegment()) Implements IGeometryBridge.ReplaceSegments
            Dim chain = CurveMath.ChainVertices(newSegments)
            Dim path = TryCast(pSegmentCollection, PathBase)
            If path Is Nothing Then
                Dim poly = DirectCast(pSegmentCollection, PolycurveBase)
                For Each p In poly.Parts
                    If Index < p.SegmentCount Then path = p : Exit For
                    Index -= p.SegmentCount
                Next
            End If
            path.ReplaceSegments(Index, goingAway, chain)
        End Sub

        Public Sub AddWKSPoints(pPointCollection As IPointCollection4, ByRef pointStructures As WKSPoint()) Implements IGeometryBridge2.AddWKSPoints
            For Each p In pointStructures
                pPointCollection.AddPoint(New Vertex(p.X, p.Y).ToPoint(Nothing))
            Next
        End Sub

        Public Sub AddWKSPointZs(pPointCollection As IPointCollection4, ByRef pointStructures As WKSPointZ()) Implements IGeometryBridge2.AddWKSPointZs
            For Each p In pointStructures
                pPointCollection.AddPoint(New Vertex(p.X, p.Y, p.Z).ToPoint(Nothing))
            Next
        End Sub

        ''' <summary>Fills the array with the points from <paramref name="Index"/> on.</summary>
        Public Sub QueryWKSPointZs(pPointCollection As IPointCollection4, Index As Integer, ByRef pointStructures As WKSPointZ()) Implements IGeometryBridge2.QueryWKSPointZs
            For i = 0 To Math.Min(pointStructures.Length, pPointCollection.PointCount - Index) - 1
                Dim p = pPointCollection.Point(Index + i)
                pointStructures(i).X = p.X : pointStructures(i).Y = p.Y : pointStructures(i).Z = p.Z
            Next
        End Sub

        ''' <summary>The point collection holds exactly the given points afterwards (a polyline or polygon in one part).</summary>
        Public Sub SetPoints(pPointCollection As IPointCollection4, ByRef newPoints As IPoint()) Implements IGeometryBridge2.SetPoints
            DirectCast(pPointCollection, IGeometry).SetEmpty()
            For Each p In newPoints
                pPointCollection.AddPoint(p)
            Next
        End Sub

        ''' <summary>A geometry bag holding the enumerated geometries.</summary>
        Public Function CreateGeometryFromEnumerator(enumGeometries As IEnumGeometry) As IGeometry Implements IGeometryFactory.CreateGeometryFromEnumerator
            Dim bag As New GeometryBagClass()
            enumGeometries.Reset()
            Dim g = enumGeometries.Next()
            While g IsNot Nothing
                If bag.GeometryCount = 0 Then bag.SpatialReference = g.SpatialReference
                bag.AddGeometry(g)
                g = enumGeometries.Next()
            End While
            enumGeometries.Reset()
            Return bag
        End Function

        Public Sub CreateEmptyGeometryByType(Type As esriGeometryType, <Out> ByRef outGeometry As IGeometry) Implements IGeometryFactory3.CreateEmptyGeometryByType
            Select Case Type
                Case esriGeometryType.esriGeometryPoint : outGeometry = New PointClass()
                Case esriGeometryType.esriGeometryMultipoint : outGeometry = New MultipointClass()
                Case esriGeometryType.esriGeometryPolyline : outGeometry = New PolylineClass()
                Case esriGeometryType.esriGeometryPolygon : outGeometry = New PolygonClass()
                Case esriGeometryType.esriGeometryEnvelope : outGeometry = New EnvelopeClass()
                Case esriGeometryType.esriGeometryPath : outGeometry = New PathClass()
                Case esriGeometryType.esriGeometryRing : outGeometry = New RingClass()
                Case esriGeometryType.esriGeometryLine : outGeometry = New LineClass()
                Case esriGeometryType.esriGeometryCircularArc : outGeometry = New CircularArcClass()
                Case esriGeometryType.esriGeometryBag : outGeometry = New GeometryBagClass()
                ' Any other type, such as a multipatch, an elliptic arc or a Bézier curve, throws
                ' ArgumentException in this stub, whereas ArcObjects also creates empty geometries
                ' of those types.
                Case Else : Throw New ArgumentException("No empty geometry of type " & Type.ToString())
            End Select
        End Sub
    End Class
End Namespace
