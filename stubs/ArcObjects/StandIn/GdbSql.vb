' Plain stand-in for ESRI ArcObjects: the where clauses of the stand-in geodatabase, parsed and evaluated on rows in memory.
Imports System.Globalization
Imports System.Text
Imports System.Text.RegularExpressions

Namespace ArcObjectsStandIn
    ''' <summary>A parsed where clause: comparisons, IN, IS [NOT] NULL, [NOT] LIKE, BETWEEN, AND/OR/NOT, parentheses,
    ''' functions (UPPER, LOWER, CHAR_LENGTH, SUBSTRING, ...), arithmetic, date literals and field against field.
    ''' Evaluation follows SQL: a comparison with NULL is unknown, and only a true clause selects the row.</summary>
    Public NotInheritable Class GdbSql
        Private ReadOnly _root As Node

        Private Sub New(root As Node)
            _root = root
        End Sub

        ''' <summary>Parses the clause; an empty clause selects every row. The resolver maps a field name to its index in
        ''' the row values (-1 when unknown, which makes the clause invalid, as in a geodatabase).</summary>
        Public Shared Function Parse(whereClause As String, resolver As Func(Of String, Integer), Optional accessWildcards As Boolean = False) As GdbSql
            If String.IsNullOrWhiteSpace(whereClause) Then Return New GdbSql(Nothing)
            Dim p As New Parser(Tokenize(whereClause), resolver, accessWildcards)
            Dim root = p.ParseExpression()
            If Not p.AtEnd Then Throw Invalid("unexpected '" & p.Current.Text & "'")
            Return New GdbSql(root)
        End Function

        ''' <summary>True when the row values satisfy the clause.</summary>
        Public Function Matches(values As Object()) As Boolean
            If _root Is Nothing Then Return True
            Dim r = _root.Eval(values)
            Return TypeOf r Is Boolean AndAlso CBool(r)
        End Function

        Friend Shared Function Invalid(detail As String) As Exception
            Return New COMException("An invalid SQL statement was used (" & detail & ").", &H80040358)
        End Function

        ' ---- values ----

        Friend Shared Function IsNull(v As Object) As Boolean
            Return v Is Nothing OrElse TypeOf v Is DBNull
        End Function

        Private Shared Function IsNumber(v As Object) As Boolean
            Return TypeOf v Is Integer OrElse TypeOf v Is Double OrElse TypeOf v Is Short OrElse TypeOf v Is Single OrElse
                   TypeOf v Is Long OrElse TypeOf v Is Decimal OrElse TypeOf v Is Byte OrElse TypeOf v Is Boolean
        End Function

        ''' <summary>Compares two non-null values: numbers as numbers, dates as dates, text ordinally; a number and a text
        ''' compare as numbers when the text is one. Nothing when they do not compare.</summary>
        Friend Shared Function Compare(a As Object, b As Object) As Integer?
            If IsNumber(a) AndAlso IsNumber(b) Then Return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b))
            If TypeOf a Is DateTime OrElse TypeOf b Is DateTime Then
                Dim da, db As DateTime
                If ToDate(a, da) AndAlso ToDate(b, db) Then Return da.CompareTo(db)
                Return Nothing
            End If
            If IsNumber(a) OrElse IsNumber(b) Then
                Dim x, y As Double
                If Double.TryParse(Convert.ToString(a, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, x) AndAlso
                   Double.TryParse(Convert.ToString(b, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, y) Then
                    Return x.CompareTo(y)
                End If
                Return String.CompareOrdinal(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture))
            End If
            Return String.CompareOrdinal(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture))
        End Function

        Private Shared Function ToDate(v As Object, ByRef d As DateTime) As Boolean
            If TypeOf v Is DateTime Then d = CDate(v) : Return True
            Return DateTime.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.None, d)
        End Function

        Private Shared Function LikeRegex(pattern As String, escape As String, accessWildcards As Boolean) As Regex
            Dim sb As New StringBuilder("^")
            Dim i = 0
            While i < pattern.Length
                Dim c = pattern(i)
                If escape IsNot Nothing AndAlso escape.Length = 1 AndAlso c = escape(0) AndAlso i + 1 < pattern.Length Then
                    sb.Append(Regex.Escape(pattern(i + 1).ToString()))
                    i += 2
                    Continue While
                End If
                If c = "%"c OrElse (accessWildcards AndAlso c = "*"c) Then
                    sb.Append(".*")
                ElseIf c = "_"c OrElse (accessWildcards AndAlso c = "?"c) Then
                    sb.Append(".")
                Else
                    sb.Append(Regex.Escape(c.ToString()))
                End If
                i += 1
            End While
            sb.Append("$")
            Return New Regex(sb.ToString(), RegexOptions.Singleline Or If(accessWildcards, RegexOptions.IgnoreCase, RegexOptions.None))
        End Function

        ' ---- tokens ----

        Private Enum TokKind
            Ident
            Number
            Text
            Symbol
            EndMark
        End Enum

        Private Class Token
            Public Kind As TokKind
            Public Text As String
            Public Quoted As Boolean
            Public Function IsWord(w As String) As Boolean
                Return Kind = TokKind.Ident AndAlso Not Quoted AndAlso String.Equals(Text, w, StringComparison.OrdinalIgnoreCase)
            End Function
            Public Function IsSym(s As String) As Boolean
                Return Kind = TokKind.Symbol AndAlso Text = s
            End Function
        End Class

        Private Shared Function Tokenize(s As String) As List(Of Token)
            Dim result As New List(Of Token)
            Dim i = 0
            While i < s.Length
                Dim c = s(i)
                If Char.IsWhiteSpace(c) Then
                    i += 1
                ElseIf c = "'"c Then
                    Dim sb As New StringBuilder()
                    i += 1
                    While True
                        If i >= s.Length Then Throw Invalid("unterminated text")
                        If s(i) = "'"c Then
                            If i + 1 < s.Length AndAlso s(i + 1) = "'"c Then
                                sb.Append("'"c) : i += 2 : Continue While
                            End If
                            i += 1 : Exit While
                        End If
                        sb.Append(s(i)) : i += 1
                    End While
                    result.Add(New Token With {.Kind = TokKind.Text, .Text = sb.ToString()})
                ElseIf c = """"c OrElse c = "["c Then
                    Dim close = If(c = """"c, """"c, "]"c)
                    Dim j = s.IndexOf(close, i + 1)
                    If j < 0 Then Throw Invalid("unterminated name")
                    Dim name = s.Substring(i + 1, j - i - 1)
                    i = j + 1
                    ' a quoted part joined to a qualified name: "T"."F" or T."F"
                    If result.Count > 0 AndAlso result(result.Count - 1).Kind = TokKind.Ident AndAlso result(result.Count - 1).Text.EndsWith(".") Then
                        result(result.Count - 1).Text &= name
                    Else
                        result.Add(New Token With {.Kind = TokKind.Ident, .Text = name, .Quoted = True})
                    End If
                    If i < s.Length AndAlso s(i) = "."c Then result(result.Count - 1).Text &= "." : i += 1
                ElseIf c = "#"c Then
                    Dim j = s.IndexOf("#"c, i + 1)
                    If j < 0 Then Throw Invalid("unterminated date")
                    result.Add(New Token With {.Kind = TokKind.Ident, .Text = "date", .Quoted = False})
                    result.Add(New Token With {.Kind = TokKind.Text, .Text = s.Substring(i + 1, j - i - 1)})
                    i = j + 1
                ElseIf Char.IsDigit(c) OrElse (c = "."c AndAlso i + 1 < s.Length AndAlso Char.IsDigit(s(i + 1))) Then
                    Dim j = i
                    While j < s.Length AndAlso (Char.IsDigit(s(j)) OrElse s(j) = "."c)
                        j += 1
                    End While
                    If j < s.Length AndAlso (s(j) = "e"c OrElse s(j) = "E"c) Then
                        Dim k = j + 1
                        If k < s.Length AndAlso (s(k) = "+"c OrElse s(k) = "-"c) Then k += 1
                        If k < s.Length AndAlso Char.IsDigit(s(k)) Then
                            j = k
                            While j < s.Length AndAlso Char.IsDigit(s(j))
                                j += 1
                            End While
                        End If
                    End If
                    result.Add(New Token With {.Kind = TokKind.Number, .Text = s.Substring(i, j - i)})
                    i = j
                ElseIf Char.IsLetter(c) OrElse c = "_"c OrElse c = "$"c Then
                    Dim j = i
                    While j < s.Length AndAlso (Char.IsLetterOrDigit(s(j)) OrElse s(j) = "_"c OrElse s(j) = "."c OrElse s(j) = "$"c)
                        j += 1
                    End While
                    Dim word = s.Substring(i, j - i)
                    i = j
                    If word.EndsWith(".") AndAlso i < s.Length AndAlso (s(i) = """"c OrElse s(i) = "["c) Then
                        result.Add(New Token With {.Kind = TokKind.Ident, .Text = word})
                    Else
                        result.Add(New Token With {.Kind = TokKind.Ident, .Text = word.TrimEnd("."c)})
                    End If
                Else
                    Dim two = If(i + 1 < s.Length, s.Substring(i, 2), "")
                    If two = "<>" OrElse two = "<=" OrElse two = ">=" OrElse two = "!=" OrElse two = "||" Then
                        result.Add(New Token With {.Kind = TokKind.Symbol, .Text = If(two = "!=", "<>", two)})
                        i += 2
                    ElseIf "=<>(),+-*/".IndexOf(c) >= 0 Then
                        result.Add(New Token With {.Kind = TokKind.Symbol, .Text = c.ToString()})
                        i += 1
                    Else
                        Throw Invalid("unexpected character '" & c & "'")
                    End If
                End If
            End While
            result.Add(New Token With {.Kind = TokKind.EndMark, .Text = "end of clause"})
            Return result
        End Function

        ' ---- tree ----

        Private MustInherit Class Node
            Public MustOverride Function Eval(values As Object()) As Object
        End Class

        Private Class Constant
            Inherits Node
            Public Value As Object
            Public Overrides Function Eval(values As Object()) As Object
                Return Value
            End Function
        End Class

        Private Class FieldRef
            Inherits Node
            Public Index As Integer
            Public Overrides Function Eval(values As Object()) As Object
                Return values(Index)
            End Function
        End Class

        Private Class Logic
            Inherits Node
            Public Op As String
            Public Left, Right As Node
            Public Overrides Function Eval(values As Object()) As Object
                Dim a = Left.Eval(values)
                If Op = "NOT" Then Return If(TypeOf a Is Boolean, CObj(Not CBool(a)), Nothing)
                If Op = "AND" Then
                    If TypeOf a Is Boolean AndAlso Not CBool(a) Then Return False
                    Dim b = Right.Eval(values)
                    If TypeOf b Is Boolean AndAlso Not CBool(b) Then Return False
                    If TypeOf a Is Boolean AndAlso TypeOf b Is Boolean Then Return True
                    Return Nothing
                End If
                If TypeOf a Is Boolean AndAlso CBool(a) Then Return True
                Dim r = Right.Eval(values)
                If TypeOf r Is Boolean AndAlso CBool(r) Then Return True
                If TypeOf a Is Boolean AndAlso TypeOf r Is Boolean Then Return False
                Return Nothing
            End Function
        End Class

        Private Class Comparison
            Inherits Node
            Public Op As String
            Public Left, Right As Node
            Public Overrides Function Eval(values As Object()) As Object
                Dim a = Left.Eval(values), b = Right.Eval(values)
                If IsNull(a) OrElse IsNull(b) Then Return Nothing
                Dim c = Compare(a, b)
                If Not c.HasValue Then Return If(Op = "<>", CObj(True), CObj(False))
                Select Case Op
                    Case "=" : Return c.Value = 0
                    Case "<>" : Return c.Value <> 0
                    Case "<" : Return c.Value < 0
                    Case ">" : Return c.Value > 0
                    Case "<=" : Return c.Value <= 0
                    Case Else : Return c.Value >= 0
                End Select
            End Function
        End Class

        Private Class NullTest
            Inherits Node
            Public Operand As Node
            Public Negated As Boolean
            Public Overrides Function Eval(values As Object()) As Object
                Return IsNull(Operand.Eval(values)) Xor Negated
            End Function
        End Class

        Private Class InList
            Inherits Node
            Public Operand As Node
            Public Items As List(Of Node)
            Public Negated As Boolean
            Public Overrides Function Eval(values As Object()) As Object
                Dim a = Operand.Eval(values)
                If IsNull(a) Then Return Nothing
                Dim sawNull = False
                For Each item In Items
                    Dim b = item.Eval(values)
                    If IsNull(b) Then sawNull = True : Continue For
                    Dim c = Compare(a, b)
                    If c.HasValue AndAlso c.Value = 0 Then Return Not Negated
                Next
                If sawNull Then Return Nothing
                Return Negated
            End Function
        End Class

        Private Class LikeTest
            Inherits Node
            Public Operand, Pattern As Node
            Public Escape As String
            Public Negated As Boolean
            Public AccessWildcards As Boolean
            Private _cachePattern As String
            Private _cache As Regex
            Public Overrides Function Eval(values As Object()) As Object
                Dim a = Operand.Eval(values), p = Pattern.Eval(values)
                If IsNull(a) OrElse IsNull(p) Then Return Nothing
                Dim ps = Convert.ToString(p, CultureInfo.InvariantCulture)
                If _cache Is Nothing OrElse ps <> _cachePattern Then _cache = LikeRegex(ps, Escape, AccessWildcards) : _cachePattern = ps
                Return _cache.IsMatch(Convert.ToString(a, CultureInfo.InvariantCulture)) Xor Negated
            End Function
        End Class

        Private Class Between
            Inherits Node
            Public Operand, Low, High As Node
            Public Negated As Boolean
            Public Overrides Function Eval(values As Object()) As Object
                Dim a = Operand.Eval(values), l = Low.Eval(values), h = High.Eval(values)
                If IsNull(a) OrElse IsNull(l) OrElse IsNull(h) Then Return Nothing
                Dim c1 = Compare(a, l), c2 = Compare(a, h)
                If Not c1.HasValue OrElse Not c2.HasValue Then Return Negated
                Return (c1.Value >= 0 AndAlso c2.Value <= 0) Xor Negated
            End Function
        End Class

        Private Class Arithmetic
            Inherits Node
            Public Op As String
            Public Left, Right As Node
            Public Overrides Function Eval(values As Object()) As Object
                Dim a = Left.Eval(values), b = Right.Eval(values)
                If IsNull(a) OrElse IsNull(b) Then Return DBNull.Value
                If Op = "||" OrElse (Op = "+" AndAlso (TypeOf a Is String OrElse TypeOf b Is String)) Then
                    Return Convert.ToString(a, CultureInfo.InvariantCulture) & Convert.ToString(b, CultureInfo.InvariantCulture)
                End If
                Dim x = Convert.ToDouble(a, CultureInfo.InvariantCulture), y = Convert.ToDouble(b, CultureInfo.InvariantCulture)
                Select Case Op
                    Case "+" : Return x + y
                    Case "-" : Return x - y
                    Case "*" : Return x * y
                    Case Else : Return If(y = 0, CObj(DBNull.Value), CObj(x / y))
                End Select
            End Function
        End Class

        Private Class FunctionCall
            Inherits Node
            Public Name As String
            Public Args As List(Of Node)
            Public Overrides Function Eval(values As Object()) As Object
                Dim a = Args.Select(Function(n) n.Eval(values)).ToList()
                If a.Count = 0 OrElse IsNull(a(0)) Then Return DBNull.Value
                Dim s = Convert.ToString(a(0), CultureInfo.InvariantCulture)
                Select Case Name
                    Case "UPPER", "UCASE" : Return s.ToUpperInvariant()
                    Case "LOWER", "LCASE" : Return s.ToLowerInvariant()
                    Case "CHAR_LENGTH", "CHARACTER_LENGTH", "LEN", "LENGTH" : Return s.Length
                    Case "TRIM" : Return s.Trim(TrimmedCharacters(a))
                    Case "LTRIM" : Return s.TrimStart(TrimmedCharacters(a))
                    Case "RTRIM" : Return s.TrimEnd(TrimmedCharacters(a))
                    Case "ABS" : Return Math.Abs(Convert.ToDouble(a(0), CultureInfo.InvariantCulture))
                    Case "ROUND"
                        Dim digits = If(a.Count > 1 AndAlso Not IsNull(a(1)), Convert.ToInt32(a(1)), 0)
                        Return Math.Round(Convert.ToDouble(a(0), CultureInfo.InvariantCulture), digits, MidpointRounding.AwayFromZero)
                    Case "SUBSTRING", "MID", "SUBSTR"
                        Dim start = If(a.Count > 1 AndAlso Not IsNull(a(1)), Convert.ToInt32(a(1)), 1)
                        Dim count = If(a.Count > 2 AndAlso Not IsNull(a(2)), Convert.ToInt32(a(2)), Integer.MaxValue)
                        Dim from = Math.Max(0, start - 1)
                        If from >= s.Length Then Return ""
                        Return s.Substring(from, CInt(Math.Min(CLng(count), CLng(s.Length - from))))
                    Case Else
                        Throw Invalid("unknown function " & Name)
                End Select
            End Function

            ''' <summary>The characters a TRIM names (its second argument), or Nothing for white space.</summary>
            Private Shared Function TrimmedCharacters(a As List(Of Object)) As Char()
                Return If(a.Count > 1, Convert.ToString(a(1), CultureInfo.InvariantCulture).ToCharArray(), Nothing)
            End Function
        End Class

        ' ---- parser ----

        Private Class Parser
            Private ReadOnly _tokens As List(Of Token)
            Private ReadOnly _resolver As Func(Of String, Integer)
            Private ReadOnly _access As Boolean
            Private _pos As Integer

            Public Sub New(tokens As List(Of Token), resolver As Func(Of String, Integer), access As Boolean)
                _tokens = tokens
                _resolver = resolver
                _access = access
            End Sub

            Public ReadOnly Property Current As Token
                Get
                    Return _tokens(_pos)
                End Get
            End Property

            Public ReadOnly Property AtEnd As Boolean
                Get
                    Return Current.Kind = TokKind.EndMark
                End Get
            End Property

            Private Function Take() As Token
                Dim t = _tokens(_pos)
                If t.Kind <> TokKind.EndMark Then _pos += 1
                Return t
            End Function

            Private Sub Expect(sym As String)
                If Not Current.IsSym(sym) Then Throw Invalid("expected '" & sym & "' at '" & Current.Text & "'")
                _pos += 1
            End Sub

            Public Function ParseExpression() As Node
                Dim left = ParseAnd()
                While Current.IsWord("OR")
                    Take()
                    left = New Logic With {.Op = "OR", .Left = left, .Right = ParseAnd()}
                End While
                Return left
            End Function

            Private Function ParseAnd() As Node
                Dim left = ParseNot()
                While Current.IsWord("AND")
                    Take()
                    left = New Logic With {.Op = "AND", .Left = left, .Right = ParseNot()}
                End While
                Return left
            End Function

            Private Function ParseNot() As Node
                If Current.IsWord("NOT") Then
                    Take()
                    Return New Logic With {.Op = "NOT", .Left = ParseNot()}
                End If
                Return ParsePredicate()
            End Function

            Private Function ParsePredicate() As Node
                If Current.IsSym("(") Then
                    ' a parenthesised condition, unless it is the start of a value such as (A+B)>0
                    Dim start = _pos
                    Try
                        Take()
                        Dim inner = ParseExpression()
                        Expect(")")
                        If Not IsComparisonStart() Then Return inner
                    Catch ex As COMException
                    End Try
                    _pos = start
                End If
                ' This stub rejects every sub-query, both EXISTS and IN (SELECT ...), with the
                ' invalid-statement error. File geodatabase SQL accepts some sub-queries, such as
                ' IN (SELECT ...).
                If Current.IsWord("EXISTS") Then Throw Invalid("sub-queries are not supported")
                Dim left = ParseAdditive()
                Dim negated = False
                If Current.IsWord("IS") Then
                    Take()
                    If Current.IsWord("NOT") Then Take() : negated = True
                    If Not Current.IsWord("NULL") Then Throw Invalid("expected NULL")
                    Take()
                    Return New NullTest With {.Operand = left, .Negated = negated}
                End If
                If Current.IsWord("NOT") Then Take() : negated = True
                If Current.IsWord("IN") Then
                    Take()
                    Expect("(")
                    Dim items As New List(Of Node)
                    If Current.IsWord("SELECT") Then Throw Invalid("sub-queries are not supported")
                    If Not Current.IsSym(")") Then
                        items.Add(ParseAdditive())
                        While Current.IsSym(",")
                            Take()
                            items.Add(ParseAdditive())
                        End While
                    End If
                    Expect(")")
                    Return New InList With {.Operand = left, .Items = items, .Negated = negated}
                End If
                If Current.IsWord("LIKE") Then
                    Take()
                    Dim pattern = ParseAdditive()
                    Dim escape As String = Nothing
                    If Current.IsWord("ESCAPE") Then
                        Take()
                        escape = Take().Text
                    End If
                    Return New LikeTest With {.Operand = left, .Pattern = pattern, .Escape = escape, .Negated = negated, .AccessWildcards = _access}
                End If
                If Current.IsWord("BETWEEN") Then
                    Take()
                    Dim low = ParseAdditive()
                    If Not Current.IsWord("AND") Then Throw Invalid("expected AND")
                    Take()
                    Return New Between With {.Operand = left, .Low = low, .High = ParseAdditive(), .Negated = negated}
                End If
                If negated Then Throw Invalid("unexpected NOT")
                If IsComparisonStart() Then
                    Dim op = Take().Text
                    Return New Comparison With {.Op = op, .Left = left, .Right = ParseAdditive()}
                End If
                Throw Invalid("expected a condition at '" & Current.Text & "'")
            End Function

            Private Function IsComparisonStart() As Boolean
                Dim t = Current
                If t.Kind = TokKind.Symbol Then Return t.Text = "=" OrElse t.Text = "<>" OrElse t.Text = "<" OrElse t.Text = ">" OrElse t.Text = "<=" OrElse t.Text = ">="
                Return t.IsWord("IS") OrElse t.IsWord("IN") OrElse t.IsWord("LIKE") OrElse t.IsWord("BETWEEN") OrElse
                       (t.IsWord("NOT") AndAlso (_tokens(_pos + 1).IsWord("IN") OrElse _tokens(_pos + 1).IsWord("LIKE") OrElse _tokens(_pos + 1).IsWord("BETWEEN")))
            End Function

            Private Function ParseAdditive() As Node
                Dim left = ParseTerm()
                While Current.IsSym("+") OrElse Current.IsSym("-") OrElse Current.IsSym("||")
                    Dim op = Take().Text
                    left = New Arithmetic With {.Op = op, .Left = left, .Right = ParseTerm()}
                End While
                Return left
            End Function

            Private Function ParseTerm() As Node
                Dim left = ParseFactor()
                While Current.IsSym("*") OrElse Current.IsSym("/")
                    Dim op = Take().Text
                    left = New Arithmetic With {.Op = op, .Left = left, .Right = ParseFactor()}
                End While
                Return left
            End Function

            Private Function ParseFactor() As Node
                Dim t = Current
                If t.IsSym("-") Then
                    Take()
                    Return New Arithmetic With {.Op = "-", .Left = New Constant With {.Value = 0}, .Right = ParseFactor()}
                End If
                If t.IsSym("+") Then Take() : Return ParseFactor()
                If t.IsSym("(") Then
                    Take()
                    Dim inner = ParseAdditive()
                    Expect(")")
                    Return inner
                End If
                If t.Kind = TokKind.Number Then
                    Take()
                    If t.Text.Contains(".") OrElse t.Text.IndexOf("e"c) >= 0 OrElse t.Text.IndexOf("E"c) >= 0 Then
                        Return New Constant With {.Value = Double.Parse(t.Text, NumberStyles.Float, CultureInfo.InvariantCulture)}
                    End If
                    Dim l = Long.Parse(t.Text, CultureInfo.InvariantCulture)
                    Return New Constant With {.Value = If(l <= Integer.MaxValue, CObj(CInt(l)), CObj(CDbl(l)))}
                End If
                If t.Kind = TokKind.Text Then
                    Take()
                    Return New Constant With {.Value = t.Text}
                End If
                If t.Kind = TokKind.Ident Then
                    Take()
                    If t.IsWord("NULL") Then Return New Constant With {.Value = DBNull.Value}
                    If (t.IsWord("date") OrElse t.IsWord("timestamp")) AndAlso Current.Kind = TokKind.Text Then
                        Dim d As DateTime
                        If Not DateTime.TryParse(Take().Text, CultureInfo.InvariantCulture, DateTimeStyles.None, d) Then Throw Invalid("bad date")
                        Return New Constant With {.Value = d}
                    End If
                    If Not t.Quoted AndAlso Current.IsSym("(") Then Return ParseFunction(t.Text.ToUpperInvariant())
                    Dim index = _resolver(t.Text)
                    If index < 0 Then Throw Invalid("unknown field " & t.Text)
                    Return New FieldRef With {.Index = index}
                End If
                Throw Invalid("unexpected '" & t.Text & "'")
            End Function

            Private Function ParseFunction(name As String) As Node
                Expect("(")
                ' TRIM([BOTH | LEADING | TRAILING] [characters] FROM text), as file geodatabase SQL takes it
                Dim trimSide = If(name = "TRIM" AndAlso (Current.IsWord("BOTH") OrElse Current.IsWord("LEADING") OrElse Current.IsWord("TRAILING")), Take().Text.ToUpperInvariant(), Nothing)
                If trimSide IsNot Nothing AndAlso Current.IsWord("FROM") Then Take()
                Dim args As New List(Of Node)
                If Not Current.IsSym(")") Then
                    args.Add(ParseAdditive())
                    While Current.IsSym(",") OrElse Current.IsWord("FROM") OrElse Current.IsWord("FOR")
                        Take()
                        args.Add(ParseAdditive())
                    End While
                End If
                Expect(")")
                If name = "TRIM" Then
                    ' the text first, then the characters to trim
                    args.Reverse()
                    If trimSide = "LEADING" Then name = "LTRIM"
                    If trimSide = "TRAILING" Then name = "RTRIM"
                End If
                Select Case name
                    Case "UPPER", "UCASE", "LOWER", "LCASE", "CHAR_LENGTH", "CHARACTER_LENGTH", "LEN", "LENGTH", "TRIM", "LTRIM", "RTRIM",
                         "ABS", "ROUND", "SUBSTRING", "MID", "SUBSTR"
                        Return New FunctionCall With {.Name = name, .Args = args}
                End Select
                ' Only the functions listed above are accepted here. Others that file geodatabase
                ' SQL knows, such as CAST, EXTRACT, POSITION, MOD, FLOOR or CEILING, raise the
                ' invalid-statement error in this stub.
                Throw Invalid("unknown function " & name)
            End Function
        End Class
    End Class
End Namespace
