' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.CodedValueDomainClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class CodedValueDomainClass
        Implements ICodedValueDomain, IDomain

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

        Public Property Name As String Implements IDomain.Name
        Public Property Description As String Implements IDomain.Description
        Public Property FieldType As esriFieldType Implements IDomain.FieldType
        Public Property MergePolicy As esriMergePolicyType Implements IDomain.MergePolicy
        Public Property SplitPolicy As esriSplitPolicyType Implements IDomain.SplitPolicy
    End Class
End Namespace
