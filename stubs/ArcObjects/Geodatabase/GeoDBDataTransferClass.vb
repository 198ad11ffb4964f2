' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.GeoDBDataTransferClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class GeoDBDataTransferClass
        Implements IGeoDBDataTransfer

        Public Function GenerateNameMapping(fromNames As IEnumName, toName As IName, <Out> ByRef EnumNameMapping As IEnumNameMapping) As Boolean Implements IGeoDBDataTransfer.GenerateNameMapping
            Return Nothing
        End Function
        Public Sub Transfer(EnumNameMapping As IEnumNameMapping, toName As IName) Implements IGeoDBDataTransfer.Transfer
        End Sub
    End Class
End Namespace
