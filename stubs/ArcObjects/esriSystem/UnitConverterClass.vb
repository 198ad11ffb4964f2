' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.UnitConverterClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class UnitConverterClass
        Implements UnitConverter, IUnitConverter

        Public Function ConvertUnits(dValue As Double, inUnits As esriUnits, outUnits As esriUnits) As Double Implements IUnitConverter.ConvertUnits
            ' Both units to metres; a degree is the length of one degree of arc on the equator of the
            ' WGS 84 ellipsoid (6378137 m). Unknown units are left as they are.
            If inUnits = outUnits OrElse MetersPer(inUnits) = 0 OrElse MetersPer(outUnits) = 0 Then Return dValue
            Return dValue * MetersPer(inUnits) / MetersPer(outUnits)
        End Function

        Private Shared Function MetersPer(units As esriUnits) As Double
            Select Case units
                Case esriUnits.esriInches : Return 0.0254
                Case esriUnits.esriPoints : Return 0.0254 / 72
                Case esriUnits.esriFeet : Return 0.3048
                Case esriUnits.esriYards : Return 0.9144
                Case esriUnits.esriMiles : Return 1609.344
                Case esriUnits.esriNauticalMiles : Return 1852
                Case esriUnits.esriMillimeters : Return 0.001
                Case esriUnits.esriCentimeters : Return 0.01
                Case esriUnits.esriMeters : Return 1
                Case esriUnits.esriKilometers : Return 1000
                Case esriUnits.esriDecimalDegrees : Return 6378137 * Math.PI / 180
                Case esriUnits.esriDecimeters : Return 0.1
                Case Else : Return 0
            End Select
        End Function
    End Class
End Namespace
