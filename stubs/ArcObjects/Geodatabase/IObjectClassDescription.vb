' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IObjectClassDescription.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Required fields declaration.
    ''' </summary>
    <ComImport, Guid("799a0ffb-558c-fda1-d998-064788e2027c"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IObjectClassDescription
        ReadOnly Property RequiredFields As IFields
    End Interface
End Namespace
