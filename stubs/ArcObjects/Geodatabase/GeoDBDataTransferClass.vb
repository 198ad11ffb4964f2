' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.GeoDBDataTransferClass.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>Copies tables and feature classes (schema and rows) from one workspace into another.</summary>
    Public Class GeoDBDataTransferClass
        Implements IGeoDBDataTransfer

        ''' <summary>Maps each named dataset to a free name in the target workspace; true when a name had to change.</summary>
        Public Function GenerateNameMapping(fromNames As IEnumName, toName As IName, <Out> ByRef EnumNameMapping As IEnumNameMapping) As Boolean Implements IGeoDBDataTransfer.GenerateNameMapping
            Dim mapping As New GdbNameMapping()
            Dim sources As New List(Of IDatasetName)
            fromNames.Reset()
            Dim n = fromNames.Next()
            While n IsNot Nothing
                If TypeOf n Is IDatasetName Then sources.Add(DirectCast(n, IDatasetName))
                n = fromNames.Next()
            End While
            mapping.Sources.AddRange(sources)
            Dim conflicts = mapping.MapNames(sources.Select(Function(s) s.Name).ToList(), DirectCast(toName.Open(), GdbWorkspace))
            EnumNameMapping = mapping
            Return conflicts
        End Function

        Public Sub Transfer(EnumNameMapping As IEnumNameMapping, toName As IName) Implements IGeoDBDataTransfer.Transfer
            Dim mapping = DirectCast(EnumNameMapping, GdbNameMapping)
            Dim target = DirectCast(toName.Open(), GdbWorkspace)
            For Each source In mapping.Sources
                Dim opened = DirectCast(source, IName).Open()
                If TypeOf opened Is GdbTable Then
                    target.CopyTable(DirectCast(opened, GdbTable), mapping.TargetName(source.Name), Nothing)
                ElseIf TypeOf opened Is GdbFeatureDataset Then
                    Dim ds = DirectCast(opened, GdbFeatureDataset)
                    Dim copy = target.AddFeatureDataset(mapping.TargetName(ds.DatasetName), ds.SpatialReferenceValue)
                    For Each c In ds.Classes()
                        ' Classes inside a copied feature dataset keep their source names here,
                        ' while ArcObjects gives each child its own name mapping, which can rename
                        ' it on conflict.
                        target.CopyTable(c, c.TableName, copy)
                    Next
                End If
            Next
        End Sub
    End Class
End Namespace
