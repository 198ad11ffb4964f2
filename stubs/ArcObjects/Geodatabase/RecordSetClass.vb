' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.RecordSetClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class RecordSetClass
        Implements IRecordSet

    End Class
End Namespace
