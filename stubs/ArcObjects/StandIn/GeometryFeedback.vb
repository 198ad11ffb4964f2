' Plain stand-in for ESRI ArcObjects: what the display feedbacks share when they build their geometry.
Namespace ArcObjectsStandIn
    Friend Module FeedbackGeometry
        ''' <summary>The spatial reference the feedback's geometry takes: the point's, else the display's.</summary>
        Public Function SpatialReferenceOf(display As IScreenDisplay, point As IPoint) As ISpatialReference
            If point?.SpatialReference IsNot Nothing Then Return point.SpatialReference
            Try
                Return display?.DisplayTransformation?.SpatialReference
            Catch ex As Exception
                Return Nothing
            End Try
        End Function

        Public Function Copy(point As IPoint, display As IScreenDisplay) As IPoint
            Dim p = New Vertex(point.X, point.Y).ToPoint(SpatialReferenceOf(display, point))
            Return p
        End Function
    End Module
End Namespace
