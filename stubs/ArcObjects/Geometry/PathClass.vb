' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.PathClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class PathClass
        Inherits PathBase
        Implements IPath

        Public Sub Generalize(maxAllowableOffset As Double) Implements IPath.Generalize
            Pts = CurveMath.Generalized(Pts, maxAllowableOffset)
        End Sub

        Public Overrides ReadOnly Property GeometryType As esriGeometryType
            Get
                Return esriGeometryType.esriGeometryPath
            End Get
        End Property

        Protected Overrides Function NewEmpty() As GeometryBase
            Return New PathClass()
        End Function
    End Class
End Namespace
