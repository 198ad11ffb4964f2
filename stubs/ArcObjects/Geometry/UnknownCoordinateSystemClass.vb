' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.UnknownCoordinateSystemClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class UnknownCoordinateSystemClass
        Implements IUnknownCoordinateSystem, ISpatialReference

        Public Property Name As String Implements ISpatialReference.Name
        Public Property FactoryCode As Integer Implements ISpatialReference.FactoryCode
        Public Function HasXYPrecision() As Boolean Implements ISpatialReference.HasXYPrecision
            Return Nothing
        End Function
        Public Sub GetDomain(<Out> ByRef XMin As Double, <Out> ByRef XMax As Double, <Out> ByRef YMin As Double, <Out> ByRef YMax As Double) Implements ISpatialReference.GetDomain
        End Sub
        Public Sub SetDomain(XMin As Double, XMax As Double, YMin As Double, YMax As Double) Implements ISpatialReference.SetDomain
        End Sub
        Public Sub GetFalseOriginAndUnits(<Out> ByRef falseX As Double, <Out> ByRef falseY As Double, <Out> ByRef xyUnits As Double) Implements ISpatialReference.GetFalseOriginAndUnits
        End Sub
        Public Sub IsPrecisionEqual(otherSR As ISpatialReference, <Out> ByRef IsPrecisionEqual As Boolean) Implements ISpatialReference.IsPrecisionEqual
        End Sub
        Public Sub GetZDomain(<Out> ByRef outZMin As Double, <Out> ByRef outZMax As Double) Implements ISpatialReference.GetZDomain
        End Sub
    End Class
End Namespace
