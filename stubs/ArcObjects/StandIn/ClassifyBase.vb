' Plain stand-in for ESRI ArcObjects: the classification members shared by the stand-in classification classes.

Namespace ArcObjectsStandIn
    Public MustInherit Class ClassifyBase
        Implements IClassifyGEN, IClassify

        Public Property ClassID As UID Implements IClassifyGEN.ClassID
        Public Property ClassBreaks As Object Implements IClassifyGEN.ClassBreaks

        ''' <summary>Equal intervals: numClasses classes of one width from the lowest to the highest value (one class when
        ''' all values are one).</summary>
        Public Overridable Sub Classify(doubleArrayValues As Object, longArrayFrequencies As Object, ByRef numClasses As Integer) Implements IClassifyGEN.Classify
            Dim values = DirectCast(doubleArrayValues, Double())
            Dim low = values.Min(), high = values.Max()
            If low = high OrElse numClasses < 1 Then numClasses = 1
            Dim count = numClasses
            ClassBreaks = Enumerable.Range(0, count + 1).Select(Function(i) If(i = count, high, low + (high - low) * i / count)).ToArray()
        End Sub
    End Class
End Namespace
