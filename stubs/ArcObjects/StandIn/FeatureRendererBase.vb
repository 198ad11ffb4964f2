' Plain stand-in for ESRI ArcObjects: the feature renderer and legend members shared by the stand-in renderer classes.

Namespace ArcObjectsStandIn
    Public MustInherit Class FeatureRendererBase
        Implements IFeatureRenderer, ILegendInfo

        Protected ReadOnly _bag As New Dictionary(Of String, Object)

        ''' <summary>A renderer draws the features of any feature class.</summary>
        Public Function CanRender(featClass As IFeatureClass, Display As IDisplay) As Boolean Implements IFeatureRenderer.CanRender
            Return featClass IsNot Nothing
        End Function
        ''' <summary>
        ''' Draws nothing, whereas ArcObjects renderers draw each cursor feature with its symbol.
        ''' </summary>
        Public Sub Draw(Cursor As IFeatureCursor, DrawPhase As esriDrawPhase, Display As IDisplay, trackCancel As ITrackCancel) Implements IFeatureRenderer.Draw
        End Sub
        Public WriteOnly Property ExclusionSet() As IFeatureIDSet Implements IFeatureRenderer.ExclusionSet
            Set(value__ As IFeatureIDSet)
                StandInBag.PutValue(_bag, value__, "ExclusionSet")
            End Set
        End Property
        ''' <summary>
        ''' Leaves the filter unchanged, whereas ArcObjects renderers add the fields they need to
        ''' its SubFields.
        ''' </summary>
        Public Sub PrepareFilter(fc As IFeatureClass, queryFilter As IQueryFilter) Implements IFeatureRenderer.PrepareFilter
        End Sub
        Public ReadOnly Property RenderPhase(DrawPhase As esriDrawPhase) As Boolean Implements IFeatureRenderer.RenderPhase
            Get
                Return StandInBag.GetValue(Of Boolean)(_bag, "RenderPhase", DrawPhase)
            End Get
        End Property
        Public Overridable ReadOnly Property SymbolByFeature(Feature As IFeature) As ISymbol Implements IFeatureRenderer.SymbolByFeature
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
    End Class
End Namespace
