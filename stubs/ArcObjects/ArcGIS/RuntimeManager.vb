' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.RuntimeManager.

Namespace ESRI.ArcGIS
    Public NotInheritable Class RuntimeManager
        Public Shared Function Bind(product As ProductCode) As Boolean
            ' No ArcGIS runtime or licence stands behind the stand-in: nothing is ever bound.
            Return False
        End Function

        Public Shared Sub BindLicense(product As ProductCode)
            Bind(product)
        End Sub
    End Class
End Namespace
