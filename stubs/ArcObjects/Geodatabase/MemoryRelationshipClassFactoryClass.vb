' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.MemoryRelationshipClassFactoryClass.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>Makes relationship classes kept in memory: two classes and the key fields that relate them.</summary>
    Public Class MemoryRelationshipClassFactoryClass
        Implements IMemoryRelationshipClassFactory

        Public Function Open(Name As String, OriginForeignClass As IObjectClass, OriginForeignKey As String, DestinationForeignClass As IObjectClass, DestinationForeignKey As String, forwardPathLabel As String, backwardPathLabel As String, Cardinality As esriRelCardinality) As IRelationshipClass Implements IMemoryRelationshipClassFactory.Open
            Return New GdbRelationshipClass With {.Name = Name, .OriginClassValue = OriginForeignClass, .OriginKey = OriginForeignKey,
                                                  .DestinationClassValue = DestinationForeignClass, .DestinationKey = DestinationForeignKey, .Cardinality = Cardinality}
        End Function
    End Class
End Namespace
