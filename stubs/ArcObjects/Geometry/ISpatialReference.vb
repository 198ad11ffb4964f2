' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ISpatialReference.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("1919f8cb-562d-ebdd-9961-a2467ff92b5b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISpatialReference
        ReadOnly Property Name As String
        ReadOnly Property FactoryCode As Integer
        Function HasXYPrecision() As Boolean
        Sub GetDomain(<Out> ByRef XMin As Double, <Out> ByRef XMax As Double, <Out> ByRef YMin As Double, <Out> ByRef YMax As Double)
        Sub SetDomain(XMin As Double, XMax As Double, YMin As Double, YMax As Double)
        Sub GetFalseOriginAndUnits(<Out> ByRef falseX As Double, <Out> ByRef falseY As Double, <Out> ByRef xyUnits As Double)
        Sub IsPrecisionEqual(otherSR As ISpatialReference, <Out> ByRef IsPrecisionEqual As Boolean)
        Sub GetZDomain(<Out> ByRef outZMin As Double, <Out> ByRef outZMax As Double)
    End Interface
End Namespace
