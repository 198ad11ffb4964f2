' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.QuantileClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class QuantileClass
        Inherits ClassifyBase
        Implements IClassifyGEN, IClassify

        ''' <summary>Breaks with about the same count of values in each class: the lowest value, then the value reached
        ''' at each further share of the counted values; breaks falling on one value are joined, and the number of
        ''' classes is lowered to match.</summary>
        Public Overrides Sub Classify(doubleArrayValues As Object, longArrayFrequencies As Object, ByRef numClasses As Integer)
            Dim values = DirectCast(doubleArrayValues, Double())
            Dim frequencies = CType(longArrayFrequencies, Array).Cast(Of Object)().Select(Function(f) Convert.ToInt64(f)).ToArray()
            Dim total = frequencies.Sum()
            Dim breaks As New List(Of Double) From {values(0)}
            Dim cumulative As Long = 0
            Dim nextClass = 1
            For i = 0 To values.Length - 1
                cumulative += frequencies(i)
                While nextClass <= numClasses AndAlso cumulative * numClasses >= total * nextClass
                    If breaks(breaks.Count - 1) <> values(i) Then breaks.Add(values(i))
                    nextClass += 1
                End While
            Next
            ' one value alone makes one class from it to itself
            If breaks.Count = 1 Then breaks.Add(values(values.Length - 1))
            numClasses = breaks.Count - 1
            ClassBreaks = breaks.ToArray()
        End Sub
    End Class
End Namespace
