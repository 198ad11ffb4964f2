' Plain stand-in for ESRI ArcObjects: the symbol members shared by the stand-in symbol classes.

Namespace ArcObjectsStandIn
    Public MustInherit Class SymbolBase
        Implements ISymbol, IClone

        ''' <summary>
        ''' Draw, QueryBoundary, SetupDC and ResetDC have empty bodies here, so nothing is drawn and
        ''' the boundary polygon is left as given, unlike ArcObjects, where QueryBoundary fills it.
        ''' </summary>
        Public Sub Draw(Geometry As IGeometry) Implements ISymbol.Draw
        End Sub
        Public Sub QueryBoundary(hDC As Integer, displayTransform As ITransformation, Geometry As IGeometry, boundary As IPolygon) Implements ISymbol.QueryBoundary
        End Sub
        Public Property ROP2 As esriRasterOpCode Implements ISymbol.ROP2
        Public Sub SetupDC(hDC As Integer, Transformation As ITransformation) Implements ISymbol.SetupDC
        End Sub
        Public Sub ResetDC() Implements ISymbol.ResetDC
        End Sub

        ' a symbol's settings are its plain read-write properties
        Private Function Settings() As IEnumerable(Of Reflection.PropertyInfo)
            Return Me.GetType().GetProperties().Where(Function(p) p.CanRead AndAlso p.CanWrite AndAlso p.GetIndexParameters().Length = 0)
        End Function

        Public Function Clone() As IClone Implements IClone.Clone
            Return DirectCast(MemberwiseClone(), IClone)
        End Function

        ''' <summary>Takes the settings of a symbol of the same class.</summary>
        Public Sub Assign(src As IClone) Implements IClone.Assign
            If src Is Nothing OrElse src.GetType() IsNot Me.GetType() Then Return
            For Each p In Settings()
                p.SetValue(Me, p.GetValue(src))
            Next
        End Sub

        Public Function IsEqual(other As IClone) As Boolean Implements IClone.IsEqual
            Return other IsNot Nothing AndAlso other.GetType() Is Me.GetType() AndAlso Settings().All(Function(p) Equals(p.GetValue(Me), p.GetValue(other)))
        End Function

        Public Function IsIdentical(other As IClone) As Boolean Implements IClone.IsIdentical
            Return other Is Me
        End Function
    End Class
End Namespace
