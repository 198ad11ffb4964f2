' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.GeometryEnvironmentClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class GeometryEnvironmentClass
        Implements IGeometryEnvironment, IGeometryBridge, IGeometryBridge2, IGeometryFactory, IGeometryFactory3

        Public Sub ReplaceSegments(pSegmentCollection As ISegmentCollection, Index As Integer, goingAway As Integer, ByRef newSegments As ISegment()) Implements IGeometryBridge.ReplaceSegments
        End Sub
        Public Sub AddWKSPoints(pPointCollection As IPointCollection4, ByRef pointStructures As WKSPoint()) Implements IGeometryBridge2.AddWKSPoints
        End Sub
        Public Sub AddWKSPointZs(pPointCollection As IPointCollection4, ByRef pointStructures As WKSPointZ()) Implements IGeometryBridge2.AddWKSPointZs
        End Sub
        Public Sub QueryWKSPointZs(pPointCollection As IPointCollection4, Index As Integer, ByRef pointStructures As WKSPointZ()) Implements IGeometryBridge2.QueryWKSPointZs
        End Sub
        Public Sub SetPoints(pPointCollection As IPointCollection4, ByRef newPoints As IPoint()) Implements IGeometryBridge2.SetPoints
        End Sub
        Public Function CreateGeometryFromEnumerator(enumGeometries As IEnumGeometry) As IGeometry Implements IGeometryFactory.CreateGeometryFromEnumerator
            Return Nothing
        End Function
        Public Sub CreateEmptyGeometryByType(Type As esriGeometryType, <Out> ByRef outGeometry As IGeometry) Implements IGeometryFactory3.CreateEmptyGeometryByType
        End Sub
    End Class
End Namespace
