' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.NaturalBreaksClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class NaturalBreaksClass
        Inherits ClassifyBase
        Implements IClassifyGEN, IClassify

        ''' <summary>Jenks' natural breaks: the classes of the (counted) values whose summed squared deviations from
        ''' their class means are least; numClasses is lowered to the count of distinct values.</summary>
        Public Overrides Sub Classify(doubleArrayValues As Object, longArrayFrequencies As Object, ByRef numClasses As Integer)
            Dim pairs = DirectCast(doubleArrayValues, Double()).Zip(CType(longArrayFrequencies, Array).Cast(Of Object)(), Function(v, f) (V:=v, W:=Convert.ToDouble(f))).OrderBy(Function(p) p.V).ToArray()
            Dim n = pairs.Length
            Dim k = Math.Max(1, Math.Min(numClasses, n))
            Dim sw(n), s1(n), s2(n) As Double
            For i = 0 To n - 1
                sw(i + 1) = sw(i) + pairs(i).W : s1(i + 1) = s1(i) + pairs(i).W * pairs(i).V : s2(i + 1) = s2(i) + pairs(i).W * pairs(i).V * pairs(i).V
            Next
            ' squared deviations of the values from..to-1 (prefix indices) from their mean
            Dim ssd = Function(from As Integer, upTo As Integer) If(sw(upTo) = sw(from), 0.0, s2(upTo) - s2(from) - (s1(upTo) - s1(from)) ^ 2 / (sw(upTo) - sw(from)))
            Dim cost(k, n) As Double, cut(k, n) As Integer
            For j = 1 To n : cost(1, j) = ssd(0, j) : Next
            For c = 2 To k
                For j = c To n
                    cost(c, j) = Double.MaxValue
                    For i = c - 1 To j - 1
                        Dim v = cost(c - 1, i) + ssd(i, j)
                        If v < cost(c, j) Then cost(c, j) = v : cut(c, j) = i
                    Next
                Next
            Next
            Dim breaks(k) As Double
            breaks(0) = pairs(0).V
            Dim last = n
            For c = k To 1 Step -1
                breaks(c) = pairs(last - 1).V
                last = cut(c, last)
            Next
            numClasses = k
            ClassBreaks = breaks
        End Sub
    End Class
End Namespace
