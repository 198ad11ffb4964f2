' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IClassifyGEN.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("4a9d1309-8b89-1b00-5f82-9d59ff2d86b5"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IClassifyGEN
        ReadOnly Property ClassID As UID
        ReadOnly Property ClassBreaks As Object
        Sub Classify(doubleArrayValues As Object, longArrayFrequencies As Object, ByRef numClasses As Integer)
    End Interface
End Namespace
