' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.MemoryRelationshipClassFactoryClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class MemoryRelationshipClassFactoryClass
        Implements IMemoryRelationshipClassFactory

        Public Function Open(Name As String, OriginForeignClass As IObjectClass, OriginForeignKey As String, DestinationForeignClass As IObjectClass, DestinationForeignKey As String, forwardPathLabel As String, backwardPathLabel As String, Cardinality As esriRelCardinality) As IRelationshipClass Implements IMemoryRelationshipClassFactory.Open
            Return Nothing
        End Function
    End Class
End Namespace
