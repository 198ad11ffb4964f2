' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ClassBreaksRendererClass.

Namespace ESRI.ArcGIS.Carto
    Public Class ClassBreaksRendererClass
        Inherits FeatureRendererBase
        Implements IClassBreaksRenderer, IFeatureRenderer, ILegendInfo, IDataSampling, IClassBreaksUIProperties

        Public Property Field As String Implements IClassBreaksRenderer.Field
        ''' <summary>
        ''' Here a plain auto-property: setting it neither sizes nor clears the Break, Label and
        ''' Symbol values, which are kept apart from it by name and index, whereas in ArcObjects the
        ''' count bounds the indexes those properties accept.
        ''' </summary>
        Public Property BreakCount As Integer Implements IClassBreaksRenderer.BreakCount
        Public Property MinimumBreak As Double Implements IClassBreaksRenderer.MinimumBreak
        Public Property Break(Index As Integer) As Double Implements IClassBreaksRenderer.Break
            Get
                Return StandInBag.GetValue(Of Double)(_bag, "Break", Index)
            End Get
            Set(value__ As Double)
                StandInBag.PutValue(_bag, value__, "Break", Index)
            End Set
        End Property
        Public Property Label(Index As Integer) As String Implements IClassBreaksRenderer.Label
            Get
                Return StandInBag.GetValue(Of String)(_bag, "Label", Index)
            End Get
            Set(value__ As String)
                StandInBag.PutValue(_bag, value__, "Label", Index)
            End Set
        End Property
        Public Property Symbol(Index As Integer) As ISymbol Implements IClassBreaksRenderer.Symbol
            Get
                Return StandInBag.GetValue(Of ISymbol)(_bag, "Symbol", Index)
            End Get
            Set(value__ As ISymbol)
                StandInBag.PutValue(_bag, value__, "Symbol", Index)
            End Set
        End Property
        Public Property MaxSampleSize As Integer Implements IDataSampling.MaxSampleSize
        Public Property ColorRamp As String Implements IClassBreaksUIProperties.ColorRamp
        Public Property LowBreak(Index As Integer) As Double Implements IClassBreaksUIProperties.LowBreak
            Get
                Return StandInBag.GetValue(Of Double)(_bag, "LowBreak", Index)
            End Get
            Set(value__ As Double)
                StandInBag.PutValue(_bag, value__, "LowBreak", Index)
            End Set
        End Property
    End Class
End Namespace
