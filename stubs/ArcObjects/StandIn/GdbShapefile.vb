' Plain stand-in for ESRI ArcObjects: a folder of shapefiles as a stand-in workspace, through NetTopologySuite.IO.Esri.Shapefile.
Imports System.IO
Imports NetTopologySuite.Geometries
Imports NetTopologySuite.IO.Esri
Imports NetTopologySuite.IO.Esri.Dbf
Imports NetTopologySuite.IO.Esri.Dbf.Fields
Imports NetTopologySuite.IO.Esri.Shapefiles.Writers

Namespace ArcObjectsStandIn
    ''' <summary>Reads the shapefiles of a folder as feature classes (their rows when first used) and writes them back.</summary>
    Friend Module GdbShapefile
        Private ReadOnly ShapeExtensions As String() = {".shp", ".shx", ".dbf", ".prj", ".cpg", ".sbn", ".sbx"}

        Friend Sub Load(ws As GdbWorkspace)
            For Each shpFile In Directory.GetFiles(ws.PathValue, "*.shp").OrderBy(Function(x) x, StringComparer.OrdinalIgnoreCase)
                Try
                    LoadShapefile(ws, shpFile)
                Catch ex As Exception
                    ' a file the reader does not take is not listed
                End Try
            Next
            For Each dbfFile In Directory.GetFiles(ws.PathValue, "*.dbf").OrderBy(Function(x) x, StringComparer.OrdinalIgnoreCase)
                If File.Exists(Path.ChangeExtension(dbfFile, ".shp")) Then Continue For
                Try
                    LoadDbf(ws, dbfFile)
                Catch ex As Exception
                End Try
            Next
        End Sub

        Private Function GeometryTypeOf(type As ShapeType, ByRef hasZ As Boolean) As esriGeometryType
            ' Only the ZM shape types count as Z-aware here, and M is never recorded in the
            ' geometry definition. A PointM or PolyLineM file therefore gives a class without M,
            ' whereas ArcObjects reports such a shapefile's geometry as M-aware.
            hasZ = type = ShapeType.PointZM OrElse type = ShapeType.PolyLineZM OrElse type = ShapeType.PolygonZM OrElse type = ShapeType.MultiPointZM
            Select Case type
                Case ShapeType.Point, ShapeType.PointM, ShapeType.PointZM : Return esriGeometryType.esriGeometryPoint
                Case ShapeType.MultiPoint, ShapeType.MultiPointM, ShapeType.MultiPointZM : Return esriGeometryType.esriGeometryMultipoint
                Case ShapeType.PolyLine, ShapeType.PolyLineM, ShapeType.PolyLineZM : Return esriGeometryType.esriGeometryPolyline
                Case ShapeType.Polygon, ShapeType.PolygonM, ShapeType.PolygonZM : Return esriGeometryType.esriGeometryPolygon
                Case Else : Return esriGeometryType.esriGeometryNull
            End Select
        End Function

        Private Function FieldOf(f As DbfField) As FieldClass
            Dim type As esriFieldType
            Select Case f.FieldType
                Case DbfType.Character : type = esriFieldType.esriFieldTypeString
                Case DbfType.Date : type = esriFieldType.esriFieldTypeDate
                Case DbfType.Logical : type = esriFieldType.esriFieldTypeSmallInteger
                Case DbfType.Numeric
                    type = If(f.NumericScale = 0 AndAlso f.Length <= 10, esriFieldType.esriFieldTypeInteger, esriFieldType.esriFieldTypeDouble)
                Case Else : type = esriFieldType.esriFieldTypeDouble
            End Select
            Return New FieldClass With {.Name = f.Name, .AliasName = f.Name, .Type = type, .Length = f.Length}
        End Function

        Private Sub LoadShapefile(ws As GdbWorkspace, shpFile As String)
            Dim hasZ As Boolean
            Dim geometryType = GeometryTypeOf(Shapefile.GetShapeType(shpFile), hasZ)
            Dim sr As ISpatialReference = Nothing
            Dim prj = Path.ChangeExtension(shpFile, ".prj")
            If File.Exists(prj) Then
                Try
                    sr = DirectCast(New SpatialReferenceEnvironmentClass(), ISpatialReferenceFactory2).CreateESRISpatialReferenceFromPRJFile(prj)
                Catch ex As Exception
                End Try
            End If
            If sr Is Nothing Then sr = New UnknownCoordinateSystemClass()
            Dim fields As New FieldsClass()
            fields.AddField(New FieldClass With {.Name = "FID", .AliasName = "FID", .Type = esriFieldType.esriFieldTypeOID, .Length = 4, .IsNullable = False, .Editable = False})
            fields.AddField(New FieldClass With {.Name = "Shape", .AliasName = "Shape", .Type = esriFieldType.esriFieldTypeGeometry,
                                                 .GeometryDef = New GeometryDefClass With {.GeometryType = geometryType, .HasZ = hasZ, .SpatialReference = sr}})
            Using reader = Shapefile.OpenRead(shpFile)
                For Each f In reader.Fields
                    fields.AddField(FieldOf(f))
                Next
            End Using
            Dim t = ws.AddTable(Path.GetFileNameWithoutExtension(shpFile), fields, "Shape", esriFeatureType.esriFTSimple, Nothing)
            t.Loader = Sub(table) ReadShapeRows(table, shpFile)
            t.Dirty = False
        End Sub

        Private Sub ReadShapeRows(t As GdbTable, shpFile As String)
            Using reader = Shapefile.OpenRead(shpFile)
                Dim deleted As Boolean
                Dim oid = 0
                While reader.Read(deleted)
                    If deleted Then Continue While
                    Dim values = t.DefaultRecord()
                    values(1) = If(reader.Geometry Is Nothing OrElse reader.Geometry.IsEmpty, CObj(DBNull.Value), reader.Geometry)
                    For k = 0 To reader.Fields.Count - 1
                        values(k + 2) = ToValue(t, k + 2, reader.Fields(k).Value)
                    Next
                    values(0) = oid
                    t.Records(oid) = values
                    oid += 1
                End While
                t.NextOid = oid
            End Using
        End Sub

        Private Function ToValue(t As GdbTable, index As Integer, v As Object) As Object
            Try
                If TypeOf v Is String AndAlso String.IsNullOrWhiteSpace(DirectCast(v, String)) AndAlso t.FieldsObj.Field(index).Type <> esriFieldType.esriFieldTypeString Then Return DBNull.Value
                Return t.ConvertValue(index, v)
            Catch ex As Exception
                Return DBNull.Value
            End Try
        End Function

        Private Sub LoadDbf(ws As GdbWorkspace, dbfFile As String)
            Dim fields As New FieldsClass()
            fields.AddField(New FieldClass With {.Name = "OID", .AliasName = "OID", .Type = esriFieldType.esriFieldTypeOID, .Length = 4, .IsNullable = False, .Editable = False})
            Using reader As New DbfReader(dbfFile, Nothing)
                For Each f In reader.Fields
                    fields.AddField(FieldOf(f))
                Next
            End Using
            Dim t = ws.AddTable(Path.GetFileNameWithoutExtension(dbfFile), fields, Nothing, 0, Nothing)
            t.Loader = Sub(table)
                           Using reader As New DbfReader(dbfFile, Nothing)
                               Dim deleted As Boolean, oid = 0
                               While reader.Read(deleted)
                                   If deleted Then Continue While
                                   Dim values = table.DefaultRecord()
                                   For k = 0 To reader.Fields.Count - 1
                                       values(k + 1) = ToValue(table, k + 1, reader.Fields(k).Value)
                                   Next
                                   values(0) = oid
                                   table.Records(oid) = values
                                   oid += 1
                               End While
                               table.NextOid = oid
                           End Using
                       End Sub
            t.Dirty = False
        End Sub

        Friend Sub DeleteFiles(ws As GdbWorkspace, name As String)
            For Each ext In ShapeExtensions
                Dim f = Path.Combine(ws.PathValue, name & ext)
                If File.Exists(f) Then File.Delete(f)
            Next
        End Sub

        ''' <summary>The dBASE fields for the table's fields (all but the object id and the shape).</summary>
        Private Function DbfFields(t As GdbTable, skip As HashSet(Of Integer)) As List(Of DbfField)
            Dim result As New List(Of DbfField)
            Dim used As New HashSet(Of String)(StringComparer.OrdinalIgnoreCase)
            For i = 0 To t.FieldsObj.FieldCount - 1
                Dim f = t.FieldsObj.Field(i)
                If f.Type = esriFieldType.esriFieldTypeOID OrElse f.Type = esriFieldType.esriFieldTypeGeometry OrElse f.Type = esriFieldType.esriFieldTypeBlob Then
                    skip.Add(i)
                    Continue For
                End If
                Dim name = If(f.Name.Length > 10, f.Name.Substring(0, 10), f.Name)
                Dim n = 1
                While Not used.Add(name)
                    name = name.Substring(0, Math.Min(name.Length, 8)) & "_" & n
                    n += 1
                End While
                Select Case f.Type
                    Case esriFieldType.esriFieldTypeSmallInteger, esriFieldType.esriFieldTypeInteger : result.Add(New DbfNumericInt32Field(name))
                    Case esriFieldType.esriFieldTypeSingle, esriFieldType.esriFieldTypeDouble : result.Add(New DbfNumericDoubleField(name))
                    Case esriFieldType.esriFieldTypeDate : result.Add(New DbfDateField(name))
                    Case Else : result.Add(New DbfCharacterField(name, Math.Max(1, Math.Min(254, If(f.Length > 0, f.Length, 254)))))
                End Select
            Next
            Return result
        End Function

        Private Function DbfValue(v As Object, field As DbfField) As Object
            If v Is Nothing OrElse TypeOf v Is DBNull Then Return Nothing
            If TypeOf field Is DbfNumericInt32Field Then Return CType(Convert.ToInt32(v), Integer?)
            If TypeOf field Is DbfNumericDoubleField Then Return CType(Convert.ToDouble(v), Double?)
            If TypeOf field Is DbfDateField Then Return CType(Convert.ToDateTime(v), DateTime?)
            Dim s = Convert.ToString(v, Globalization.CultureInfo.InvariantCulture)
            Return If(s.Length > field.Length, s.Substring(0, field.Length), s)
        End Function

        Friend Sub Save(ws As GdbWorkspace, t As GdbTable)
            Dim basePath = Path.Combine(ws.PathValue, t.TableName)
            Dim skip As New HashSet(Of Integer)
            Dim fields = DbfFields(t, skip)
            Dim rows = t.Records.Values.ToArray()
            Dim fc = TryCast(t, GdbFeatureClass)
            If fc Is Nothing Then
                Using writer As New DbfWriter(basePath & ".dbf", fields, Nothing)
                    For Each values In rows
                        WriteValues(writer.Fields, values, skip)
                        writer.Write()
                    Next
                End Using
                Return
            End If
            Dim def = fc.FieldsObj.Field(fc.ShapeIndex).GeometryDef
            Dim z = def IsNot Nothing AndAlso def.HasZ
            Dim type As ShapeType
            Select Case fc.ShapeType
                Case esriGeometryType.esriGeometryPoint : type = If(z, ShapeType.PointZM, ShapeType.Point)
                Case esriGeometryType.esriGeometryMultipoint : type = If(z, ShapeType.MultiPointZM, ShapeType.MultiPoint)
                Case esriGeometryType.esriGeometryPolygon : type = If(z, ShapeType.PolygonZM, ShapeType.Polygon)
                Case Else : type = If(z, ShapeType.PolyLineZM, ShapeType.PolyLine)
            End Select
            Dim options As New ShapefileWriterOptions(type, fields.ToArray())
            Try
                Dim text As String = Nothing, n As Integer
                Dim gen = TryCast(fc.SpatialReferenceValue, IESRISpatialReferenceGEN)
                If gen IsNot Nothing Then gen.ExportToESRISpatialReference(text, n)
                If Not String.IsNullOrEmpty(text) Then options.Projection = text
            Catch ex As Exception
            End Try
            Using writer = Shapefile.OpenWrite(basePath, options)
                For Each values In rows
                    writer.Geometry = Fit(TryCast(values(fc.ShapeIndex), Geometry), type)
                    WriteValues(writer.Fields, values, skip)
                    writer.Write()
                Next
            End Using
        End Sub

        Private Sub WriteValues(target As DbfFieldCollection, values As Object(), skip As HashSet(Of Integer))
            Dim k = 0
            For i = 0 To values.Length - 1
                If skip.Contains(i) Then Continue For
                target(k).Value = DbfValue(values(i), target(k))
                k += 1
            Next
        End Sub

        ''' <summary>The geometry in the form the shapefile's writer takes (a multipoint for a point in a multipoint file ...).</summary>
        Private Function Fit(g As Geometry, type As ShapeType) As Geometry
            If g Is Nothing OrElse g.IsEmpty Then Return Nothing
            Dim f = NtsBridge.Factory
            Select Case type
                Case ShapeType.MultiPoint, ShapeType.MultiPointZM
                    If TypeOf g Is Point Then Return f.CreateMultiPoint({DirectCast(g, Point)})
                Case ShapeType.PolyLine, ShapeType.PolyLineZM
                    If TypeOf g Is LineString Then Return f.CreateMultiLineString({DirectCast(g, LineString)})
                Case ShapeType.Polygon, ShapeType.PolygonZM
                    If TypeOf g Is Polygon Then Return f.CreateMultiPolygon({DirectCast(g, Polygon)})
            End Select
            Return g
        End Function
    End Module
End Namespace
