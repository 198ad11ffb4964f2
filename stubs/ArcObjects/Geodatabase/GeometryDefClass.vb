' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.GeometryDefClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class GeometryDefClass
        Implements GeometryDef, IGeometryDef, IGeometryDefEdit

    End Class
End Namespace
