' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.EqualInterval.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("1adb2da2-7fa9-f6bd-2bb2-1030b4313c7c"), CoClass(GetType(EqualIntervalClass))>
    Public Interface EqualInterval
        Inherits IClassifyGEN
    End Interface
End Namespace
