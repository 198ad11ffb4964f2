' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFeatureClassContainer.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Lacks ArcObjects' Class, ClassByID and Classes.
    ''' </summary>
    <ComImport, Guid("44e1657d-8718-335c-d06d-2e4ea3bdd04a"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureClassContainer
        ReadOnly Property ClassByName(Name As String) As IFeatureClass
        ReadOnly Property ClassCount As Integer
    End Interface
End Namespace
