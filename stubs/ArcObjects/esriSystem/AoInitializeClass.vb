' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.AoInitializeClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class AoInitializeClass
        Implements IAoInitialize

        Public Function Initialize(ProductCode As esriLicenseProductCode) As esriLicenseStatus Implements IAoInitialize.Initialize
            ' No licence server stands behind the stand-in: no product is ever licensed.
            Return esriLicenseStatus.esriLicenseNotLicensed
        End Function
        Public Sub Shutdown() Implements IAoInitialize.Shutdown
        End Sub
    End Class
End Namespace
