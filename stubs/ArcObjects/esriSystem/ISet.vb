' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.ISet.

Namespace ESRI.ArcGIS.esriSystem
    ''' <summary>
    ''' Lacks Remove, RemoveAll and Find.
    ''' </summary>
    <ComImport, Guid("6a5e7001-ee86-4710-f37d-684a31377e37"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISet
        Sub Add(unk As Object)
        ReadOnly Property Count As Integer
        Function [Next]() As Object
        Sub Reset()
    End Interface
End Namespace
