' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessing.GPUtilitiesClass.

Namespace ESRI.ArcGIS.Geoprocessing
    ''' <summary>Opens what a geoprocessing path or layer name names in the stand-in geodatabase; the catalog (Gx objects) is not
    ''' part of the stand-in.</summary>
    Public Class GPUtilitiesClass
        Implements IGPUtilities2, IGPUtilities

        ''' <summary>No catalog objects in the stand-in: Nothing.</summary>
        Public Function GetGxObjectFromLocation(catalogPath As String) As Object Implements IGPUtilities2.GetGxObjectFromLocation
            Return Nothing
        End Function

        ''' <summary>The internal layer of the name (MakeFeatureLayer), else the dataset or workspace at the path.</summary>
        Public Function OpenFromString(catalogPath As String) As Object Implements IGPUtilities.OpenFromString
            If Not String.IsNullOrEmpty(catalogPath) Then
                SyncLock Gp.Layers
                    Dim layer As ESRI.ArcGIS.Carto.IFeatureLayer = Nothing
                    If Gp.Layers.TryGetValue(catalogPath, layer) Then Return layer
                End SyncLock
                Dim found = OpenDatasetFromLocation(catalogPath)
                If found IsNot Nothing Then Return found
            End If
            Throw New COMException("The value " & catalogPath & " does not exist or is not supported.", &H80004005)
        End Function

        Public Sub RemoveInternalLayer(sLayerName As String) Implements IGPUtilities.RemoveInternalLayer
            SyncLock Gp.Layers
                Gp.Layers.Remove(sLayerName)
            End SyncLock
        End Sub

        ''' <summary>The table, feature class, feature dataset (also a CAD drawing's) or geodatabase at the path, or Nothing.</summary>
        Public Function OpenDatasetFromLocation(catalogPath As String) As IDataset Implements IGPUtilities.OpenDatasetFromLocation
            If String.IsNullOrEmpty(catalogPath) Then Return Nothing
            ' a drawing (C:\x\net.dxf): its feature dataset in the CAD workspace of its folder
            Dim drawing = GdbCad.OpenDrawing(catalogPath)
            If drawing IsNot Nothing Then Return drawing
            Dim table = GdbWorkspace.FindDataset(catalogPath)
            If table IsNot Nothing Then Return table
            Dim p = catalogPath.Replace("/"c, "\"c).TrimEnd("\"c)
            Dim cut = p.LastIndexOf("\"c)
            If cut > 0 Then
                Dim ws = GdbWorkspace.OpenAny(p.Substring(0, cut))
                If ws IsNot Nothing AndAlso ws.Kind <> GdbKind.Shapefile Then
                    Dim name = p.Substring(cut + 1)
                    Dim dataset = ws.FeatureDatasets.FirstOrDefault(Function(d) String.Equals(d.DatasetName, name, StringComparison.OrdinalIgnoreCase))
                    If dataset IsNot Nothing Then Return dataset
                End If
            End If
            If GdbWorkspace.IsWorkspacePath(catalogPath, GdbKind.FileGdb) OrElse GdbWorkspace.IsWorkspacePath(catalogPath, GdbKind.PersonalGdb) Then
                Return GdbWorkspace.OpenAny(catalogPath)
            End If
            Return Nothing
        End Function
    End Class
End Namespace
