' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IObjectClass.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Lacks ArcObjects' RelationshipClasses property.
    ''' </summary>
    <ComImport, Guid("c1f96b4a-976a-4eeb-68a0-51408f84eba9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IObjectClass
        Inherits IClass
        ReadOnly Property AliasName As String
        ReadOnly Property ObjectClassID As Integer
    End Interface
End Namespace
