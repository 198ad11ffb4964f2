' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ClassBreaksRendererClass.

Namespace ESRI.ArcGIS.Carto
    Public Class ClassBreaksRendererClass
        Implements IClassBreaksRenderer, IFeatureRenderer, ILegendInfo, IDataSampling, IClassBreaksUIProperties

        Private ReadOnly _bag As New Dictionary(Of String, Object)

        Public Property Field As String Implements IClassBreaksRenderer.Field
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
        Public Function CanRender(featClass As IFeatureClass, Display As IDisplay) As Boolean Implements IFeatureRenderer.CanRender
            Return Nothing
        End Function
        Public Sub Draw(Cursor As IFeatureCursor, DrawPhase As esriDrawPhase, Display As IDisplay, trackCancel As ITrackCancel) Implements IFeatureRenderer.Draw
        End Sub
        Public WriteOnly Property ExclusionSet() As IFeatureIDSet Implements IFeatureRenderer.ExclusionSet
            Set(value__ As IFeatureIDSet)
                StandInBag.PutValue(_bag, value__, "ExclusionSet")
            End Set
        End Property
        Public Sub PrepareFilter(fc As IFeatureClass, queryFilter As IQueryFilter) Implements IFeatureRenderer.PrepareFilter
        End Sub
        Public ReadOnly Property RenderPhase(DrawPhase As esriDrawPhase) As Boolean Implements IFeatureRenderer.RenderPhase
            Get
                Return StandInBag.GetValue(Of Boolean)(_bag, "RenderPhase", DrawPhase)
            End Get
        End Property
        Public ReadOnly Property SymbolByFeature(Feature As IFeature) As ISymbol Implements IFeatureRenderer.SymbolByFeature
            Get
                Return StandInBag.GetValue(Of ISymbol)(_bag, "SymbolByFeature", Feature)
            End Get
        End Property
        Public Property LegendGroupCount As Integer Implements ILegendInfo.LegendGroupCount
        Public ReadOnly Property LegendGroup(Index As Integer) As ILegendGroup Implements ILegendInfo.LegendGroup
            Get
                Return StandInBag.GetValue(Of ILegendGroup)(_bag, "LegendGroup", Index)
            End Get
        End Property
        Public Property LegendItem As ILegendItem Implements ILegendInfo.LegendItem
        Public Property SymbolsAreGraduated As Boolean Implements ILegendInfo.SymbolsAreGraduated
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
