' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.UnitConverter.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("0d850ad6-0620-0a82-a8a1-ecdfbf749899"), CoClass(GetType(UnitConverterClass))>
    Public Interface UnitConverter
        Inherits IUnitConverter
    End Interface
End Namespace
