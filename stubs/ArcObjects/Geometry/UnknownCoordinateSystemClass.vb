' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.UnknownCoordinateSystemClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class UnknownCoordinateSystemClass
        Implements UnknownCoordinateSystem, IUnknownCoordinateSystem, ISpatialReference

        Public Property Name As String Implements ISpatialReference.Name
        Public Property FactoryCode As Integer Implements ISpatialReference.FactoryCode
        Public Property HasXYPrecision As Boolean Implements ISpatialReference.HasXYPrecision
        Public Sub GetDomain(<Out> ByRef XMin As Double, <Out> ByRef XMax As Double, <Out> ByRef YMin As Double, <Out> ByRef YMax As Double) Implements ISpatialReference.GetDomain
        End Sub
        Public Sub SetDomain(XMin As Double, XMax As Double, YMin As Double, YMax As Double) Implements ISpatialReference.SetDomain
        End Sub
        Public Sub GetFalseOriginAndUnits(<Out> ByRef falseX As Double, <Out> ByRef falseY As Double, <Out> ByRef xyUnits As Double) Implements ISpatialReference.GetFalseOriginAndUnits
        End Sub
    End Class
End Namespace
