' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.CodedValueDomainClass.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Lacks DeleteCode and DomainID, which the ArcObjects coded value domain declares.
    ''' </summary>
    Public Class CodedValueDomainClass
        Implements ICodedValueDomain, IDomain, IClone

        Private ReadOnly _codes As New List(Of KeyValuePair(Of Object, String))

        Public Sub AddCode(Value As Object, Name As String) Implements ICodedValueDomain.AddCode
            _codes.Add(New KeyValuePair(Of Object, String)(Value, Name))
        End Sub

        Public ReadOnly Property CodeCount As Integer Implements ICodedValueDomain.CodeCount
            Get
                Return _codes.Count
            End Get
        End Property

        Public ReadOnly Property ICodedValueDomain_Name(Index As Integer) As String Implements ICodedValueDomain.Name
            Get
                Return _codes(Index).Value
            End Get
        End Property

        Public ReadOnly Property Value(Index As Integer) As Object Implements ICodedValueDomain.Value
            Get
                Return _codes(Index).Key
            End Get
        End Property

        ''' <summary>A copy of the domain with its codes.</summary>
        Public Function Clone() As IClone Implements IClone.Clone
            Dim copy As New CodedValueDomainClass With {.Name = Name, .Description = Description, .FieldType = FieldType, .MergePolicy = MergePolicy, .SplitPolicy = SplitPolicy}
            copy._codes.AddRange(_codes)
            Return copy
        End Function

        Public Sub Assign(src As IClone) Implements IClone.Assign
            Dim d = DirectCast(src, CodedValueDomainClass)
            Name = d.Name : Description = d.Description : FieldType = d.FieldType : MergePolicy = d.MergePolicy : SplitPolicy = d.SplitPolicy
            _codes.Clear()
            _codes.AddRange(d._codes)
        End Sub

        Public Function IsEqual(other As IClone) As Boolean Implements IClone.IsEqual
            Dim d = TryCast(other, CodedValueDomainClass)
            Return d IsNot Nothing AndAlso d.Name = Name AndAlso d.FieldType = FieldType AndAlso d._codes.SequenceEqual(_codes)
        End Function

        Public Function IsIdentical(other As IClone) As Boolean Implements IClone.IsIdentical
            Return other Is Me
        End Function

        Public Property Name As String Implements IDomain.Name
        Public Property Description As String Implements IDomain.Description
        Public Property FieldType As esriFieldType Implements IDomain.FieldType
        Public Property MergePolicy As esriMergePolicyType Implements IDomain.MergePolicy
        Public Property SplitPolicy As esriSplitPolicyType Implements IDomain.SplitPolicy
    End Class
End Namespace
