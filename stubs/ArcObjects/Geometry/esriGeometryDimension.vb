' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.esriGeometryDimension.

Namespace ESRI.ArcGIS.Geometry
    Public Enum esriGeometryDimension
        esriGeometryNoDimension = 0
        esriGeometry0Dimension = 1
        esriGeometry1Dimension = 2
        esriGeometry2Dimension = 4
        esriGeometry25Dimension = 5
        esriGeometry3Dimension = 6
    End Enum
End Namespace
