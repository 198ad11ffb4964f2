' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.UnitConverterClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class UnitConverterClass
        Implements UnitConverter, IUnitConverter

        Public Function ConvertUnits(dValue As Double, inUnits As esriUnits, outUnits As esriUnits) As Double Implements IUnitConverter.ConvertUnits
            Return Nothing
        End Function
    End Class
End Namespace
