' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.UniqueValueRendererClass.

Namespace ESRI.ArcGIS.Carto
    Public Class UniqueValueRendererClass
        Inherits FeatureRendererBase
        Implements UniqueValueRenderer, IUniqueValueRenderer, IFeatureRenderer, ILegendInfo

        Private ReadOnly _values As New List(Of String)

        ''' <summary>
        ''' Heading is ignored here, unlike ArcObjects, which files the value under that legend
        ''' heading.
        ''' </summary>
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

        ''' <summary>
        ''' Only the value list is emptied; Label and Symbol still return what was stored for the
        ''' old values, whereas ArcObjects drops those with the values.
        ''' </summary>
        Public Sub RemoveAllValues() Implements IUniqueValueRenderer.RemoveAllValues
            _values.Clear()
        End Sub

        ''' <summary>The symbol of the feature's value (its fields' values joined by the delimiter), else the default symbol where it is used.</summary>
        Public Overrides ReadOnly Property SymbolByFeature(Feature As IFeature) As ISymbol
            Get
                Dim parts As New List(Of String)
                For i = 0 To FieldCount - 1
                    Dim index = Feature.Fields.FindField(Field(i))
                    Dim v = If(index >= 0, Feature.Value(index), Nothing)
                    parts.Add(If(v Is Nothing OrElse TypeOf v Is DBNull, "<Null>", Convert.ToString(v, Globalization.CultureInfo.InvariantCulture)))
                Next
                Dim key = String.Join(If(FieldDelimiter, ","), parts)
                If _values.Contains(key) Then Return Symbol(key)
                Return If(UseDefaultSymbol, DefaultSymbol, Nothing)
            End Get
        End Property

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
    End Class
End Namespace
