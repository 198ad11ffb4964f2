' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ISegmentCollection.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("3d3315ab-cbff-a327-6fa4-0f6bb0b8c487"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISegmentCollection
        ReadOnly Property SegmentCount As Integer
        ReadOnly Property Segment(i As Integer) As ISegment
        Sub AddSegment(inSegment As ISegment, Optional ByRef before As Object = Nothing, Optional ByRef after As Object = Nothing)
        Sub AddSegmentCollection(Segments As ISegmentCollection)
        Sub InsertSegmentCollection(Index As Integer, newSegments As ISegmentCollection)
        Sub SetCircle(cPoint As IPoint, circleRadius As Double)
        Sub SetRectangle(inEnvelope As IEnvelope)
        Sub SegmentsChanged()
        Sub RemoveSegments(Index As Integer, count As Integer, closeGap As Boolean)
    End Interface
End Namespace
