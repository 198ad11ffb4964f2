' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.RuntimeManager.

Namespace ESRI.ArcGIS
    Public NotInheritable Class RuntimeManager
        Public Shared Property BoundProduct As ProductCode?

        Public Shared Function Bind(product As ProductCode) As Boolean
            BoundProduct = If(product = ProductCode.EngineOrDesktop, ProductCode.Desktop, product)
            Return True
        End Function

        Public Shared Sub BindLicense(product As ProductCode)
            Bind(product)
        End Sub
    End Class
End Namespace
