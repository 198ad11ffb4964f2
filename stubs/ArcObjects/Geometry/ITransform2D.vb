' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ITransform2D.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("88495aab-6863-ef88-694e-b9636a312222"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ITransform2D
        Sub Move(dx As Double, dy As Double)
        Sub MoveVector(v As ILine)
        Sub Rotate(Origin As IPoint, rotationAngle As Double)
        Sub Scale(Origin As IPoint, sx As Double, sy As Double)
        Sub Transform(direction As esriTransformDirection, Transformation As ITransformation)
    End Interface
End Namespace
