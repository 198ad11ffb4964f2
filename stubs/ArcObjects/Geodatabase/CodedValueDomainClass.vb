' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.CodedValueDomainClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class CodedValueDomainClass
        Implements ICodedValueDomain, IDomain

        Private ReadOnly _bag As New Dictionary(Of String, Object)
        Public Property CodeCount As Integer Implements ICodedValueDomain.CodeCount
        Public ReadOnly Property Name(Index As Integer) As String Implements ICodedValueDomain.Name
            Get
                Return StandInBag.GetValue(Of String)(_bag, "Name", Index)
            End Get
        End Property
        Public ReadOnly Property Value(Index As Integer) As Object Implements ICodedValueDomain.Value
            Get
                Return StandInBag.GetValue(Of Object)(_bag, "Value", Index)
            End Get
        End Property
        Public Sub AddCode(Value As Object, Name As String) Implements ICodedValueDomain.AddCode
        End Sub
        Public Property IDomain_Name As String Implements IDomain.Name
        Public Property Description As String Implements IDomain.Description
        Public Property FieldType As esriFieldType Implements IDomain.FieldType
        Public Property MergePolicy As esriMergePolicyType Implements IDomain.MergePolicy
        Public Property SplitPolicy As esriSplitPolicyType Implements IDomain.SplitPolicy
    End Class
End Namespace
