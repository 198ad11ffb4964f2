' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.UniqueValueRendererClass.

Namespace ESRI.ArcGIS.Carto
    Public Class UniqueValueRendererClass
        Implements UniqueValueRenderer, IUniqueValueRenderer, IFeatureRenderer, ILegendInfo

        Private ReadOnly _bag As New Dictionary(Of String, Object)

        Private ReadOnly _values As New List(Of String)

        Public Sub AddValue(Val As String, Heading As String, Symbol As ISymbol) Implements IUniqueValueRenderer.AddValue
            _values.Add(Val)
            StandInBag.PutValue(_bag, Symbol, "Symbol", Val)
        End Sub

        Public ReadOnly Property ValueCount As Integer Implements IUniqueValueRenderer.ValueCount
            Get
                Return _values.Count
            End Get
        End Property

        Public ReadOnly Property Value(Index As Integer) As String Implements IUniqueValueRenderer.Value
            Get
                Return _values(Index)
            End Get
        End Property

        Public Sub RemoveAllValues() Implements IUniqueValueRenderer.RemoveAllValues
            _values.Clear()
        End Sub

        Public Property FieldCount As Integer Implements IUniqueValueRenderer.FieldCount
        Public Property Field(Index As Integer) As String Implements IUniqueValueRenderer.Field
            Get
                Return StandInBag.GetValue(Of String)(_bag, "Field", Index)
            End Get
            Set(value__ As String)
                StandInBag.PutValue(_bag, value__, "Field", Index)
            End Set
        End Property
        Public Property FieldType(Index As Integer) As Boolean Implements IUniqueValueRenderer.FieldType
            Get
                Return StandInBag.GetValue(Of Boolean)(_bag, "FieldType", Index)
            End Get
            Set(value__ As Boolean)
                StandInBag.PutValue(_bag, value__, "FieldType", Index)
            End Set
        End Property
        Public Property DefaultSymbol As ISymbol Implements IUniqueValueRenderer.DefaultSymbol
        Public Property DefaultLabel As String Implements IUniqueValueRenderer.DefaultLabel
        Public Property UseDefaultSymbol As Boolean Implements IUniqueValueRenderer.UseDefaultSymbol
        Public Property ColorScheme As String Implements IUniqueValueRenderer.ColorScheme
        Public Property FieldDelimiter As String Implements IUniqueValueRenderer.FieldDelimiter
        Public Property Label(Val As String) As String Implements IUniqueValueRenderer.Label
            Get
                Return StandInBag.GetValue(Of String)(_bag, "Label", Val)
            End Get
            Set(value__ As String)
                StandInBag.PutValue(_bag, value__, "Label", Val)
            End Set
        End Property
        Public Property Symbol(Val As String) As ISymbol Implements IUniqueValueRenderer.Symbol
            Get
                Return StandInBag.GetValue(Of ISymbol)(_bag, "Symbol", Val)
            End Get
            Set(value__ As ISymbol)
                StandInBag.PutValue(_bag, value__, "Symbol", Val)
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
    End Class
End Namespace
