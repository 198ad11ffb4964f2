' Plain stand-in for ESRI ArcObjects: the CAD To Geodatabase tool, done on the stand-in's CAD workspace and geodatabase.
Imports NtsGeometry = NetTopologySuite.Geometries.Geometry

Namespace ArcObjectsStandIn
    Friend Module GpCad
        ''' <summary>Copies the classes of the drawings (their fields and rows) into a new feature dataset of the geodatabase;
        ''' classes of the same name from several drawings go into one class. Gives the feature dataset's path.</summary>
        Friend Function RunCadToGeodatabase(p As ESRI.ArcGIS.ConversionTools.CADToGeodatabase, ctx As GpContext) As Object
            ' This stub never reads the tool's reference_scale parameter. The ArcGIS tool uses it
            ' when it builds annotation from CAD text.
            Dim inputs = SplitValues(If(Text(p.input_cad_datasets), ""))
            If inputs.Count = 0 Then Throw New GpToolException("ERROR 000735: Input CAD Datasets: Value is required")
            Dim drawings As New List(Of GdbFeatureDataset)
            For Each cadPath In inputs
                Dim cad = GdbCad.OpenDrawing(cadPath)
                If cad Is Nothing Then Throw New GpToolException("ERROR 000732: Input CAD Datasets: Dataset " & cadPath & " does not exist or is not supported")
                drawings.Add(cad)
            Next
            Dim gdbPath = Text(p.out_gdb_path)
            If String.IsNullOrEmpty(gdbPath) Then Throw New GpToolException("ERROR 000735: Output Geodatabase: Value is required")
            Dim ws = If(GdbWorkspace.IsWorkspacePath(gdbPath, GdbKind.FileGdb) OrElse GdbWorkspace.IsWorkspacePath(gdbPath, GdbKind.PersonalGdb), GdbWorkspace.OpenAny(gdbPath), Nothing)
            If ws Is Nothing Then Throw New GpToolException("ERROR 000732: Output Geodatabase: Dataset " & gdbPath & " does not exist or is not supported")
            Dim name = Text(p.out_dataset_name)
            If String.IsNullOrEmpty(name) Then Throw New GpToolException("ERROR 000735: Dataset: Value is required")
            Dim existing = ws.FeatureDatasets.FirstOrDefault(Function(d) String.Equals(d.DatasetName, name, StringComparison.OrdinalIgnoreCase))
            If existing IsNot Nothing OrElse ws.FindTable(name) IsNot Nothing Then
                If existing Is Nothing OrElse Not ctx.OverwriteOutput Then Throw New GpToolException("ERROR 000725: Dataset: Dataset " & name & " already exists.")
                existing.Delete()
            End If
            Dim sr = If(TryCast(p.spatial_reference, ISpatialReference), drawings(0).SpatialReferenceValue)
            Dim target = ws.AddFeatureDataset(name, sr)
            Dim total = drawings.Sum(Function(d) d.Classes().Sum(Function(c) c.Records.Count)), done = 0
            For Each cad In drawings
                For Each source In cad.Classes()
                    Dim output = target.Classes().FirstOrDefault(Function(c) String.Equals(c.TableName, source.TableName, StringComparison.OrdinalIgnoreCase))
                    If output Is Nothing Then
                        Dim fields As New FieldsClass()
                        For i = 0 To source.FieldsObj.FieldCount - 1
                            If i = source.OidIndex Then Continue For
                            Dim f = GdbTable.CopyField(source.FieldsObj.Field(i))
                            If f.GeometryDef IsNot Nothing Then DirectCast(f.GeometryDef, GeometryDefClass).SpatialReference = sr
                            fields.AddField(f)
                        Next
                        output = DirectCast(ws.AddTable(source.TableName, fields, "Shape", esriFeatureType.esriFTSimple, target), GdbFeatureClass)
                    End If
                    For Each values In source.Records.Values
                        ctx.Step(done, total)
                        done += 1
                        Dim record = output.DefaultRecord()
                        For i = 0 To record.Length - 1
                            Dim j = source.FieldsObj.FindField(output.FieldsObj.Field(i).Name)
                            If i = output.OidIndex OrElse j < 0 OrElse j = source.OidIndex Then Continue For
                            record(i) = If(TypeOf values(j) Is NtsGeometry, DirectCast(values(j), NtsGeometry).Copy(), values(j))
                        Next
                        output.FillComputed(record)
                        output.AddRecord(record)
                    Next
                Next
            Next
            ws.SaveNow()
            ctx.AddMessage(0, done & " features written to " & IO.Path.Combine(ws.PathValue, name))
            Return IO.Path.Combine(ws.PathValue, name)
        End Function
    End Module
End Namespace
