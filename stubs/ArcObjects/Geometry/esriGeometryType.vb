' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.esriGeometryType.

Namespace ESRI.ArcGIS.Geometry
    Public Enum esriGeometryType
        esriGeometryNull = 0
        esriGeometryPoint = 1
        esriGeometryMultipoint = 2
        esriGeometryPolyline = 3
        esriGeometryPolygon = 4
        esriGeometryEnvelope = 5
        esriGeometryPath = 6
        esriGeometryAny = 7
        esriGeometryMultiPatch = 9
        esriGeometryRing = 11
        esriGeometryLine = 13
        esriGeometryCircularArc = 14
        esriGeometryBezier3Curve = 15
        esriGeometryEllipticArc = 16
        esriGeometryBag = 17
        esriGeometryTriangleStrip = 18
        esriGeometryTriangleFan = 19
        esriGeometryRay = 20
        esriGeometrySphere = 21
        esriGeometryTriangles = 22
    End Enum
End Namespace
