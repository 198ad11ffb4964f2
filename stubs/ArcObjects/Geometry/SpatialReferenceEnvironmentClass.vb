' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.SpatialReferenceEnvironmentClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class SpatialReferenceEnvironmentClass
        Implements ISpatialReferenceFactory3, ISpatialReferenceFactory2, ISpatialReferenceFactory

        Public Function CreateVerticalCoordinateSystem(vcsType As Integer) As IVerticalCoordinateSystem Implements ISpatialReferenceFactory3.CreateVerticalCoordinateSystem
            Return Nothing
        End Function
        Public Function CreateSpatialReference(srID As Integer) As ISpatialReference Implements ISpatialReferenceFactory2.CreateSpatialReference
            Return Nothing
        End Function
        Public Function CreateESRISpatialReferenceFromPRJFile(prjFile As String) As ISpatialReference Implements ISpatialReferenceFactory2.CreateESRISpatialReferenceFromPRJFile
            Return Nothing
        End Function
        Public Sub ExportESRISpatialReferenceToPRJFile(prjFile As String, SpatialReference As ISpatialReference) Implements ISpatialReferenceFactory2.ExportESRISpatialReferenceToPRJFile
        End Sub
        Public Sub CreateESRISpatialReference(srString As String, <Out> ByRef SpatialReference As ISpatialReference, <Out> ByRef cBytesRead As Integer) Implements ISpatialReferenceFactory2.CreateESRISpatialReference
        End Sub
        Public Function CreateGeographicCoordinateSystem(gcsType As Integer) As IGeographicCoordinateSystem Implements ISpatialReferenceFactory.CreateGeographicCoordinateSystem
            Return Nothing
        End Function
        Public Function CreateProjectedCoordinateSystem(pcsType As Integer) As IProjectedCoordinateSystem Implements ISpatialReferenceFactory.CreateProjectedCoordinateSystem
            Return Nothing
        End Function
    End Class
End Namespace
