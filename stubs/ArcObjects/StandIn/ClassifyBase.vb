' Plain stand-in for ESRI ArcObjects: the classification members shared by the stand-in classification classes (they classify nothing).

Namespace ArcObjectsStandIn
    Public MustInherit Class ClassifyBase
        Implements IClassifyGEN, IClassify

        Public Property ClassID As UID Implements IClassifyGEN.ClassID
        Public Property ClassBreaks As Object Implements IClassifyGEN.ClassBreaks
        Public Sub Classify(doubleArrayValues As Object, longArrayFrequencies As Object, ByRef numClasses As Integer) Implements IClassifyGEN.Classify
        End Sub
    End Class
End Namespace
