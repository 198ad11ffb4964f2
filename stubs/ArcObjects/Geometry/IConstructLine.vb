' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IConstructLine.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("d2a3670b-c1a1-d4bd-5a59-494aa1bbb610"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IConstructLine
        Sub ConstructAngleBisector(from As IPoint, through As IPoint, [to] As IPoint, Length As Double, useAcuteAngle As Boolean)
    End Interface
End Namespace
