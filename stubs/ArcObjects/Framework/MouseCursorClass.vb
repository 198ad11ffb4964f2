' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.MouseCursorClass.

Namespace ESRI.ArcGIS.Framework
    Public Class MouseCursorClass
        Implements IMouseCursor

        Public Sub SetCursor(cursor As Object) Implements IMouseCursor.SetCursor
        End Sub
    End Class
End Namespace
