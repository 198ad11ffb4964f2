' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.Line.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("1a131371-093f-3f4d-8ec9-dcb907ebbe72"), CoClass(GetType(LineClass))>
    Public Interface Line
        Inherits ILine
    End Interface
End Namespace
