' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IColorRamp.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("586c235b-6a13-da00-6f8b-fe86af97a752"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IColorRamp
        Property Size As Integer
        ReadOnly Property Colors As IEnumColors
        ReadOnly Property Color(Index As Integer) As IColor
        Sub CreateRamp(<Out> ByRef ok As Boolean)
    End Interface
End Namespace
