' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IMemoryRelationshipClassFactory.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' In-memory relationship class creation declaration.
    ''' </summary>
    <ComImport, Guid("b718ad6a-6c83-d224-1b43-9bcf97f50512"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IMemoryRelationshipClassFactory
        Function Open(Name As String, OriginForeignClass As IObjectClass, OriginForeignKey As String, DestinationForeignClass As IObjectClass, DestinationForeignKey As String, forwardPathLabel As String, backwardPathLabel As String, Cardinality As esriRelCardinality) As IRelationshipClass
    End Interface
End Namespace
