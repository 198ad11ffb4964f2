' Plain stand-in for ESRI ArcObjects: the element members shared by the stand-in graphic element classes (IElement, and
' IElementProperties: every element carries a name and a type).

Namespace ArcObjectsStandIn
    Public MustInherit Class ElementBase
        Implements IElement, IElementProperties

        Public Sub Activate(Display As IDisplay) Implements IElement.Activate
        End Sub
        Public Sub Deactivate() Implements IElement.Deactivate
        End Sub
        ''' <summary>
        ''' Draws nothing.
        ''' </summary>
        Public Sub Draw(Display As IDisplay, trackCancel As ITrackCancel) Implements IElement.Draw
        End Sub
        Public Property Geometry As IGeometry Implements IElement.Geometry
        ''' <summary>
        ''' Always False here, whereas ArcObjects reports whether X,Y lies within Tolerance of the
        ''' element.
        ''' </summary>
        Public Function HitTest(X As Double, Y As Double, Tolerance As Double) As Boolean Implements IElement.HitTest
            Return Nothing
        End Function
        Public Property Locked As Boolean Implements IElement.Locked
        ''' <summary>
        ''' Leaves Bounds unchanged, whereas ArcObjects fills it.
        ''' </summary>
        Public Sub QueryBounds(Display As IDisplay, Bounds As IEnvelope) Implements IElement.QueryBounds
        End Sub
        Public Sub QueryOutline(Display As IDisplay, Outline As IPolygon) Implements IElement.QueryOutline
        End Sub
        Public Property SelectionTracker As ISelectionTracker Implements IElement.SelectionTracker
        Public Property AutoTransform As Boolean Implements IElementProperties.AutoTransform
        Public Property CustomProperty As Object Implements IElementProperties.CustomProperty
        Public Property Name As String Implements IElementProperties.Name
        Public Property Type As String Implements IElementProperties.Type
    End Class
End Namespace
