' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IDomain.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("ab36cd8c-8adc-0492-62e4-de49c40886af"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IDomain
        Property Name As String
        Property Description As String
        Property FieldType As esriFieldType
        Property MergePolicy As esriMergePolicyType
        Property SplitPolicy As esriSplitPolicyType
    End Interface
End Namespace
