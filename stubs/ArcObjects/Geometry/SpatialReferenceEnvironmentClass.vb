' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.SpatialReferenceEnvironmentClass.
Imports System.IO

Namespace ESRI.ArcGIS.Geometry
    ''' <summary>The spatial reference factory: coordinate systems by factory code (the ones SpatialReferenceText knows),
    ''' from ESRI projection text and .prj files. Unknown codes throw, as the ESRI factory does.</summary>
    Public Class SpatialReferenceEnvironmentClass
        Implements ISpatialReferenceFactory3, ISpatialReferenceFactory2, ISpatialReferenceFactory

        Public Function CreateVerticalCoordinateSystem(vcsType As Integer) As IVerticalCoordinateSystem Implements ISpatialReferenceFactory3.CreateVerticalCoordinateSystem
            Return Kind(Of IVerticalCoordinateSystem)(vcsType)
        End Function

        Public Function CreateSpatialReference(srID As Integer) As ISpatialReference Implements ISpatialReferenceFactory2.CreateSpatialReference
            Dim sr = SpatialReferenceText.Create(srID)
            If TypeOf sr Is IVerticalCoordinateSystem Then Throw New ArgumentException("Not a horizontal coordinate system: " & srID)
            Return sr
        End Function

        Public Function CreateESRISpatialReferenceFromPRJFile(prjFile As String) As ISpatialReference Implements ISpatialReferenceFactory2.CreateESRISpatialReferenceFromPRJFile
            Return SpatialReferenceText.FromText(File.ReadAllText(prjFile))
        End Function

        Public Sub ExportESRISpatialReferenceToPRJFile(prjFile As String, SpatialReference As ISpatialReference) Implements ISpatialReferenceFactory2.ExportESRISpatialReferenceToPRJFile
            Dim text As String = Nothing, length As Integer
            DirectCast(SpatialReference, IESRISpatialReferenceGEN).ExportToESRISpatialReference(text, length)
            File.WriteAllText(prjFile, text)
        End Sub

        Public Sub CreateESRISpatialReference(srString As String, <Out> ByRef SpatialReference As ISpatialReference, <Out> ByRef cBytesRead As Integer) Implements ISpatialReferenceFactory2.CreateESRISpatialReference
            SpatialReference = SpatialReferenceText.FromText(srString)
            cBytesRead = If(srString, "").Length
        End Sub

        Public Function CreateGeographicCoordinateSystem(gcsType As Integer) As IGeographicCoordinateSystem Implements ISpatialReferenceFactory.CreateGeographicCoordinateSystem
            Return Kind(Of IGeographicCoordinateSystem)(gcsType)
        End Function

        Public Function CreateProjectedCoordinateSystem(pcsType As Integer) As IProjectedCoordinateSystem Implements ISpatialReferenceFactory.CreateProjectedCoordinateSystem
            Return Kind(Of IProjectedCoordinateSystem)(pcsType)
        End Function

        Private Shared Function Kind(Of T As Class)(code As Integer) As T
            Dim sr = TryCast(SpatialReferenceText.Create(code), T)
            If sr Is Nothing Then Throw New ArgumentException("The factory code " & code & " names another kind of coordinate system.")
            Return sr
        End Function
    End Class
End Namespace
