' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.NewEnvelopeFeedbackClass.

Namespace ESRI.ArcGIS.Display
    ''' <summary>The envelope between the start point and the last point the mouse moved to.</summary>
    Public Class NewEnvelopeFeedbackClass
        Inherits DisplayFeedbackBase
        Implements INewEnvelopeFeedback2

        Private _start, _current As IPoint

        ''' <summary>
        ''' Stored but never applied, so Stop gives an unconstrained box; ArcObjects keeps square or
        ''' aspect shapes.
        ''' </summary>
        Public Property Constraint As esriEnvelopeConstraints Implements INewEnvelopeFeedback2.Constraint
        Public Sub Start(Point As IPoint) Implements INewEnvelopeFeedback2.Start
            _start = FeedbackGeometry.Copy(Point, Display)
            _current = _start
        End Sub
        Public Function [Stop]() As IEnvelope Implements INewEnvelopeFeedback2.Stop
            If _start Is Nothing Then Return Nothing
            Dim e As New EnvelopeClass With {.SpatialReference = _start.SpatialReference}
            e.PutCoords(Math.Min(_start.X, _current.X), Math.Min(_start.Y, _current.Y), Math.Max(_start.X, _current.X), Math.Max(_start.Y, _current.Y))
            _start = Nothing
            Return e
        End Function
        Public Overrides Sub MoveTo(Point As IPoint)
            If _start IsNot Nothing Then _current = FeedbackGeometry.Copy(Point, Display)
        End Sub
    End Class
End Namespace
