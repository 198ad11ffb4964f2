' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.LegendGroupClass.

Namespace ESRI.ArcGIS.Carto
    Public Class LegendGroupClass
        Implements ILegendGroup

        Public Property Heading As String Implements ILegendGroup.Heading
        Public Sub AddClass(LegendClass As ILegendClass) Implements ILegendGroup.AddClass
        End Sub
    End Class
End Namespace
