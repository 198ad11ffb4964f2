' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.Index.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("0f5559b4-f828-8548-8604-1464dd0a7efb"), CoClass(GetType(IndexClass))>
    Public Interface Index
        Inherits IIndex
    End Interface
End Namespace
