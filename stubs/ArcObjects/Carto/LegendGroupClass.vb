' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.LegendGroupClass.

Namespace ESRI.ArcGIS.Carto
    Public Class LegendGroupClass
        Implements ILegendGroup

        Private ReadOnly _classes As New List(Of ILegendClass)

        Public Sub AddClass(LegendClass As ILegendClass) Implements ILegendGroup.AddClass
            _classes.Add(LegendClass)
        End Sub

        Public Property Heading As String Implements ILegendGroup.Heading
    End Class
End Namespace
