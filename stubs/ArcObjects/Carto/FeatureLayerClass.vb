' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.FeatureLayerClass.

Namespace ESRI.ArcGIS.Carto
    ''' <summary>A feature layer: its feature class, definition query and selection (drawing is plain).</summary>
    Public Class FeatureLayerClass
        Inherits LayerBase
        Implements FeatureLayer, IFeatureLayer, IGeoFeatureLayer, ILayer, IFeatureSelection, IFeatureLayer2, IDisplayRelationshipClass, IGeoDataset

        Public Property DisplayField As String Implements IFeatureLayer2.DisplayField

        ''' <summary>The shape type of the feature class (the null type without one).</summary>
        Public ReadOnly Property ShapeType As esriGeometryType Implements IFeatureLayer2.ShapeType
            Get
                Return If(_featureClass Is Nothing, esriGeometryType.esriGeometryNull, _featureClass.ShapeType)
            End Get
        End Property

        Private _featureClass As IFeatureClass
        Private _selection As ISelectionSet

        ''' <summary>The feature class; setting another clears the selection.</summary>
        Public Property FeatureClass As IFeatureClass Implements IFeatureLayer.FeatureClass
            Get
                Return _featureClass
            End Get
            Set(value As IFeatureClass)
                If value IsNot _featureClass Then _selection = Nothing
                _featureClass = value
                ' a layer is valid while it has its data source
                Valid = value IsNot Nothing
                ' a layer made for a feature class draws it with a simple renderer of a symbol for its shapes
                If Renderer Is Nothing AndAlso value IsNot Nothing Then Renderer = New SimpleRendererClass With {.Symbol = DefaultSymbol(value.ShapeType)}
            End Set
        End Property

        Private Shared Function DefaultSymbol(shapeType As esriGeometryType) As ISymbol
            Select Case shapeType
                Case esriGeometryType.esriGeometryPoint, esriGeometryType.esriGeometryMultipoint : Return New SimpleMarkerSymbolClass()
                Case esriGeometryType.esriGeometryPolyline : Return New SimpleLineSymbolClass()
                Case Else : Return New SimpleFillSymbolClass()
            End Select
        End Function
        Public Property Selectable As Boolean Implements IFeatureLayer.Selectable

        ''' <summary>The layer's extent: its feature class's (Nothing without one).</summary>
        Private ReadOnly Property LayerExtent As IEnvelope Implements IGeoDataset.Extent
            Get
                Return If(_featureClass Is Nothing, Nothing, DirectCast(_featureClass, IGeoDataset).Extent)
            End Get
        End Property

        Private ReadOnly Property LayerSpatialReference As ISpatialReference Implements IGeoDataset.SpatialReference
            Get
                Return If(_featureClass Is Nothing, Nothing, DirectCast(_featureClass, IGeoDataset).SpatialReference)
            End Get
        End Property
        Public Property Renderer As IFeatureRenderer Implements IGeoFeatureLayer.Renderer
        Private _displayFeatureClass As IFeatureClass

        ''' <summary>The joined feature class while a join is displayed, else the layer's own feature class.</summary>
        Public Property DisplayFeatureClass As IFeatureClass Implements IGeoFeatureLayer.DisplayFeatureClass
            Get
                Return If(_displayFeatureClass, _featureClass)
            End Get
            Set(value As IFeatureClass)
                _displayFeatureClass = value
            End Set
        End Property
        Public Property AnnotationProperties As IAnnotateLayerPropertiesCollection Implements IGeoFeatureLayer.AnnotationProperties
        Public Property DisplayAnnotation As Boolean Implements IGeoFeatureLayer.DisplayAnnotation
        Public Property DefinitionExpression As String Implements IFeatureLayerDefinition.DefinitionExpression
        Public Property RelationshipClass As IRelationshipClass Implements IFeatureLayerDefinition.RelationshipClass

        ' ---- IDisplayRelationshipClass ----

        Private _joinType As esriJoinType

        Private ReadOnly Property DisplayRelationship As IRelationshipClass Implements IDisplayRelationshipClass.RelationshipClass
            Get
                Return RelationshipClass
            End Get
        End Property

        Private ReadOnly Property JoinType As esriJoinType Implements IDisplayRelationshipClass.JoinType
            Get
                Return _joinType
            End Get
        End Property

        ''' <summary>Joins the relationship's origin table to the layer's features: the display feature class becomes
        ''' the join (fields named table.field; the stand-in's join keeps only features with a related row).</summary>
        Public Sub DisplayRelationshipClass(relClass As IRelationshipClass, JoinType As esriJoinType) Implements IDisplayRelationshipClass.DisplayRelationshipClass
            RelationshipClass = relClass
            _joinType = JoinType
            DisplayFeatureClass = If(relClass Is Nothing, Nothing, DirectCast(New RelQueryTableFactoryClass().Open(relClass, False, Nothing, Nothing, "", False, True), IFeatureClass))
        End Sub

        ' ---- IFeatureSelection ----

        ''' <summary>The selected features (an empty set when none are; Nothing without a feature class).</summary>
        Public Property SelectionSet As ISelectionSet Implements IFeatureSelection.SelectionSet
            Get
                If _selection Is Nothing AndAlso _featureClass IsNot Nothing Then _selection = EmptySelection()
                Return _selection
            End Get
            Set(value As ISelectionSet)
                _selection = value
            End Set
        End Property

        Private Function EmptySelection() As ISelectionSet
            Return _featureClass.Select(Nothing, esriSelectionType.esriSelectionTypeIDSet, esriSelectionOption.esriSelectionOptionEmpty, Nothing)
        End Function

        Public Sub Clear() Implements IFeatureSelection.Clear
            _selection = Nothing
        End Sub

        ''' <summary>Nothing to redraw in the stand-in.</summary>
        Public Sub SelectionChanged() Implements IFeatureSelection.SelectionChanged
        End Sub

        ''' <summary>Selects the features the filter finds within the definition query, combined with the selection by the method.</summary>
        Public Sub SelectFeatures(filter As IQueryFilter, Method As esriSelectionResultEnum, justOne As Boolean) Implements IFeatureSelection.SelectFeatures
            If _featureClass Is Nothing Then Return
            Dim found = _featureClass.Select(filter, esriSelectionType.esriSelectionTypeIDSet, esriSelectionOption.esriSelectionOptionNormal, Nothing)
            If Not String.IsNullOrEmpty(DefinitionExpression) Then
                Dim defined = _featureClass.Select(New QueryFilterClass With {.WhereClause = DefinitionExpression}, esriSelectionType.esriSelectionTypeIDSet, esriSelectionOption.esriSelectionOptionNormal, Nothing)
                found.Combine(defined, esriSetOperation.esriSetIntersection, found)
            End If
            If justOne AndAlso found.Count > 1 Then
                Dim first = found.IDs.Next()
                found = EmptySelection()
                found.Add(first)
            End If
            Dim current = SelectionSet
            Select Case Method
                Case esriSelectionResultEnum.esriSelectionResultAdd : current.Combine(found, esriSetOperation.esriSetUnion, _selection)
                Case esriSelectionResultEnum.esriSelectionResultSubtract : current.Combine(found, esriSetOperation.esriSetDifference, _selection)
                Case esriSelectionResultEnum.esriSelectionResultAnd : current.Combine(found, esriSetOperation.esriSetIntersection, _selection)
                Case esriSelectionResultEnum.esriSelectionResultXOR : current.Combine(found, esriSetOperation.esriSetSymDifference, _selection)
                Case Else : _selection = found
            End Select
        End Sub
    End Class
End Namespace
