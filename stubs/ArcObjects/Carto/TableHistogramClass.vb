' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.TableHistogramClass.

Namespace ESRI.ArcGIS.Carto
    Public Class TableHistogramClass
        Implements TableHistogram, ITableHistogram, ESRI.ArcGIS.CartoUI.IHistogram

        Public Property Table As ITable Implements ITableHistogram.Table
        Public Property Field As String Implements ITableHistogram.Field
        Public Property Sampling As IDataSampling Implements ITableHistogram.Sampling

        ''' <summary>The distinct values of the field in the table's rows, ascending (nulls left out), with how often each
        ''' occurs; both Nothing when the table holds no value. Every row is read (the sampling is not applied).</summary>
        Public Sub GetHistogram(<Out> ByRef doubleArrayValues As Object, <Out> ByRef longArrayFrequencies As Object) Implements ESRI.ArcGIS.CartoUI.IHistogram.GetHistogram
            Dim counts As New SortedDictionary(Of Double, Integer)()
            Dim index = Table.FindField(Field)
            Dim cursor = Table.Search(Nothing, False)
            Dim row = cursor.NextRow()
            While row IsNot Nothing
                Dim value = row.Value(index)
                If value IsNot Nothing AndAlso Not TypeOf value Is DBNull Then
                    Dim number = Convert.ToDouble(value, Globalization.CultureInfo.InvariantCulture)
                    Dim count As Integer
                    counts.TryGetValue(number, count)
                    counts(number) = count + 1
                End If
                row = cursor.NextRow()
            End While
            doubleArrayValues = If(counts.Count = 0, Nothing, counts.Keys.ToArray())
            longArrayFrequencies = If(counts.Count = 0, Nothing, counts.Values.ToArray())
        End Sub
    End Class
End Namespace
