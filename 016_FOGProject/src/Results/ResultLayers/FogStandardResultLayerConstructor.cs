/*
 * Builds an ArcGIS feature layer for a standard result layer and gives it a renderer taken from
 * the result's legend. Construct validates the configuration and keeps any layer it is given. Only
 * when no layer exists and the feature class is found does ConstructNew create a layer. It then
 * joins the named result table one-to-one, if there is one, applies the definition query and
 * chooses a renderer. Categorical results get a unique-values renderer; all others get a
 * class-breaks renderer whose breaks come either from the legend items or from quantiles over the
 * histogram range.
 */
using System;
using System.Linq;
using FOG.Interfaces;
using FOG.Common;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;

namespace FOG.Project.Results.ResultLayers
{
    public class FogStandardResultLayerConstructor : FogResultLayerConstructor
    {
        /// <summary>
        /// Supplies the min and max of the symbolized field when class breaks are built
        /// automatically. Validate rejects a null value.
        /// </summary>
        public FogHystogramConstructor HistogramConstructor { get; set; }

        /// <summary>
        /// Returns existingLayer untouched when it is set or when the feature class is not found in
        /// Structure; in the second case that can mean returning null. A new layer is built only
        /// when neither applies.
        /// </summary>
        public ILayer Construct(IFogStandardResultLayerInfo standardResultLayer, IFeatureLayer existingLayer)
        {
            Validate();

            var featureClass = Structure[standardResultLayer.FeatureClassName];
            if (featureClass == null)
            {
                return existingLayer;
            }

            if (existingLayer != null)
            {
                return existingLayer;
            }
            
            return ConstructNew(standardResultLayer);
        }

        /// <summary>
        /// Looks the feature class up, then looks it up again by its InternalName inside
        /// MakeFeatureLayer. Returns null when that second lookup fails.
        /// </summary>
        protected virtual ILayer ConstructNew(IFogStandardResultLayerInfo standardResultLayer)
        {
            var featureClass = Structure[standardResultLayer.FeatureClassName];
            IFogElement tableClass = null;
            IFeatureLayer newLayer = MakeFeatureLayer(featureClass.InternalName, standardResultLayer.Name);

            if (newLayer == null)
            {
                return null;
            }

            // An empty TableName, or a name Structure does not resolve, leaves tableClass null.
            // The layer is then symbolized from its own fields without a join.
            if (!string.IsNullOrEmpty(standardResultLayer.TableName))
            {
                tableClass = Structure[standardResultLayer.TableName];
            }

            // The face ID field is the key on both sides of the join: the feature class uses its
            // ESRI name, and the table uses the ESRI name of its own face ID field.
            string featureClassJoinField = featureClass.Fields.FaceIDField.ESRIName;
            string resultFieldToSymbolize;
            if (tableClass != null) // Add a join of the table and feature class
            {
                string tableJoinField = tableClass.Fields.FindESRIName(tableClass.Fields.FaceIDFieldName);
                // When a join is made, the display field is resolved against the table, not the
                // feature class.
                resultFieldToSymbolize = tableClass.Fields.FindESRIName(standardResultLayer.DisplayFieldName);
                JoinAsOneToOneRelationship(standardResultLayer.Name, newLayer, tableClass.ESRITable, tableJoinField, featureClassJoinField);
            }
            else
            {
                resultFieldToSymbolize = featureClass.Fields.FindESRIName(standardResultLayer.DisplayFieldName);
            }

            if (!string.IsNullOrEmpty(standardResultLayer.DefinitionQuery))
            {
                ((IFeatureLayerDefinition)newLayer).DefinitionExpression = standardResultLayer.DefinitionQuery;
            }

            standardResultLayer.Legend.InvalidateLegend();

            // With no resolvable display field, the layer is returned without a renderer being set
            // here.
            if (!string.IsNullOrEmpty(resultFieldToSymbolize))
            {
                // Categorical values are matched one by one; every other value type is grouped
                // into numeric ranges.
                if (standardResultLayer.Type == SimulationResultsValueType.Categorical)
                {
                    LoadUniqueValuesLegendToLayer(newLayer, standardResultLayer, resultFieldToSymbolize);
                }
                else
                {
                    LoadClassBreaksLegendToLayer(newLayer, standardResultLayer, resultFieldToSymbolize);
                }
            }

            return newLayer;
        }

        /// <summary>
        /// Runs the base checks first, then requires HistogramConstructor. It throws
        /// InvalidOperationException before any lookup or layer work happens.
        /// </summary>
        protected override void Validate()
        {
            base.Validate();

            if (HistogramConstructor == null)
            {
                throw new InvalidOperationException("HistogramConstructor property is null");
            }
        }

        /// <summary>
        /// Returns null when Structure holds no class by that name.
        /// </summary>
        private IFeatureLayer MakeFeatureLayer(string featureClassName, string resultLayerName)
        {
            var featureClass = Structure[featureClassName];

            if (featureClass != null)
            {
                return CartoUtils.CreateFeatureLayer(resultLayerName, featureClass.ESRIFeatureClass);
            }

            return null;
        }

        /// <summary>
        /// Does nothing if the layer or the table is null. The join is built in memory, and the
        /// left outer join keeps every feature; features with no matching table row still show,
        /// with null joined fields.
        /// </summary>
        private void JoinAsOneToOneRelationship(string relationshipName, IFeatureLayer featureLayer,
            ITable table, string tableKeyField, string layerKeyField)
        {
            if (featureLayer == null || table == null)
            {
                return;
            }

            var displayRelation = featureLayer as IDisplayRelationshipClass;
            var factory = new MemoryRelationshipClassFactoryClass()
                as IMemoryRelationshipClassFactory;

            // flag for one to one relationship; 
            //If there are 2 results for a polygon, one for northern part, another - for the southern, symbolized with straight hatches, both results will override each other

            var relationshipClass = factory.Open(
                relationshipName,
                table as IObjectClass,
                tableKeyField,
                featureLayer.FeatureClass as IObjectClass,
                layerKeyField,
                "Forwards",
                "Backwards",
                esriRelCardinality.esriRelCardinalityOneToOne);

            displayRelation.DisplayRelationshipClass(relationshipClass, esriJoinType.esriLeftOuterJoin);
        }

        /// <summary>
        /// Reads values from the feature class when there is no join, and otherwise from the joined
        /// table, which is the origin class of the relationship.
        /// </summary>
        private void LoadUniqueValuesLegendToLayer(IFeatureLayer featureLayer, IFogStandardResultLayerInfo standardResultLayer, string esriFieldName)
        {
            string featureClassName = standardResultLayer.FeatureClassName;
            // A join counts only when a table is named and the layer actually holds a relationship
            // class.
            bool noJoin = string.IsNullOrEmpty(standardResultLayer.TableName)
                || (featureLayer as IDisplayRelationshipClass).RelationshipClass == null;
            IFOGResultLayerLegend legend = standardResultLayer.Legend;

            ITable esriTable;
            if (noJoin)
            {
                esriTable = featureLayer.FeatureClass as ITable;
            }
            else
            {
                var renderer = featureLayer as IDisplayRelationshipClass;
                IRelationshipClass rClass = renderer.RelationshipClass;
                esriTable = rClass.OriginClass as ITable;
            }

            var layer = featureLayer as IGeoFeatureLayer;
            IUniqueValueRenderer rend = GetUniqueValueRenderer(esriTable, featureClassName, featureLayer.FeatureClass.ShapeType,
                esriFieldName, legend, noJoin);

            layer.Renderer = rend as IFeatureRenderer;
        }

        /// <summary>
        /// Works like the unique-values path, but when joined it reads from the layer's display
        /// feature class, which is the joined view. It also qualifies the field with the result
        /// table's name, using the workspace's own SQL syntax for column qualification.
        /// </summary>
        private void LoadClassBreaksLegendToLayer(IFeatureLayer featureLayer, IFogStandardResultLayerInfo standardResultLayer, string esriFieldName)
        {
            bool isJoin = !string.IsNullOrEmpty(standardResultLayer.TableName)
                && (featureLayer as IDisplayRelationshipClass).RelationshipClass != null;

            ITable esriTable = null;
            IRelationshipClass esriRelationshipClass = null;
            ITable esriResultTable = null;
            IDataset esriResultDataset = null;

            if (isJoin)
            {
                var renderer = featureLayer as IDisplayRelationshipClass;
                esriRelationshipClass = renderer.RelationshipClass;

                esriResultTable = esriRelationshipClass.OriginClass as ITable;

                esriTable = (featureLayer as IGeoFeatureLayer).DisplayFeatureClass as ITable;
                esriResultDataset = esriResultTable as IDataset;
                esriFieldName = (esriResultDataset.Workspace as ISQLSyntax).QualifyColumnName(esriResultDataset.Name, esriFieldName);
            }
            else
            {
                esriTable = featureLayer.FeatureClass as ITable;
            }

            var layer = featureLayer as IGeoFeatureLayer;

            var classBreaksRenderParameters = new ClassBreakRendererParameters()
            {
                ResultLayerInfo = standardResultLayer,
                Table = esriTable,
                SymbolizationFieldName = esriFieldName,
                ExistingRenderer = GraphicalUtils.InitializeClassBreaksRendererForFeatureLayer(featureLayer),
                GeometryType = featureLayer.FeatureClass.ShapeType,
            };

            var rend = GetClassBreaksRenderer(classBreaksRenderParameters);

            layer.Renderer = rend as IFeatureRenderer;
        }

        /// <summary>
        /// Builds a single-field unique-values renderer whose classes are exactly the legend items.
        /// </summary>
        private IUniqueValueRenderer GetUniqueValueRenderer(ITable esriTable, string featureClassName,
            esriGeometryType classGeometryType, string fieldName,
            IFOGResultLayerLegend legend, bool noJoin)
        {
            IUniqueValueRenderer rend = new UniqueValueRendererClass();
            rend.FieldCount = 1;
            IDataset dataset = esriTable as IDataset;

            // Joined layers expose fields under table-qualified names, so the field is qualified
            // with the table's dataset name.
            if (!noJoin)
            {
                string qualifiedFieldName = (dataset.Workspace as ISQLSyntax).QualifyColumnName(dataset.Name, fieldName);
                rend.set_Field(0, qualifiedFieldName);
            }
            else
            {
                rend.set_Field(0, fieldName);
            }

            rend.DefaultSymbol = legend.DefaultSymbolProvider.MakeDefaultSymbol(classGeometryType,
                                                                                ESRIColorRampBuilder.FirstRampColor);
            
            // The default symbol is stored on the renderer but not used, so features whose value
            // matches no legend item get no symbol from it.
            rend.UseDefaultSymbol = false;

            // A legend without items of its own takes the values of its field, one class each.
            var uniqueValuesLegend = legend as FOG.Project.ExportImport.ResultLayers.FOGUniqueValuesResultLayerLegend;
            if (uniqueValuesLegend != null && legend.BuildRendererAutomatically)
            {
                // Loads the field's distinct values, sorted ascending, into the legend before its
                // items are read below. FindField gets the unqualified name because the table
                // itself is searched.
                uniqueValuesLegend.LoadValues(GdbUtils.GetUniqueValues<object>(esriTable, null, esriTable.FindField(fieldName)).OrderBy(value => value).ToArray());
            }

            for (int i = 0; i < legend.LegendItemsCount; i++)
            {
                var symbol = GetColoredSymbol(Structure[featureClassName].ESRIFeatureLayer, legend, classGeometryType, legend[i]);

                // The key is the value formatted with up to two decimals: 3.14159 gives "3.14", 5
                // gives "5", and a string stays as it is. The same text keys the label and the
                // symbol.
                string value = String.Format("{0:0.##}", legend[i].Value);

                ApplyLegendItemSizeToSymbol(legend[i], symbol);

                rend.AddValue(value, string.Empty, symbol);
                rend.set_Label(value, legend[i].Label);
                rend.set_Symbol(value, symbol);
            }

            rend.ColorScheme = "Custom";
            // Marks the field as a string field, matching the text keys built above.
            rend.set_FieldType(0, true);

            return rend;
        }

        /// <summary>
        /// Holds the inputs for a class-breaks renderer and derives from them the renderer to fill
        /// and the histogram parameters.
        /// </summary>
        class ClassBreakRendererParameters
        {
            public IFogStandardResultLayerInfo ResultLayerInfo { get; set; }
            public ITable Table { get; set; }
            public string SymbolizationFieldName { get; set; }
            public IClassBreaksRenderer ExistingRenderer { get; set; }
            public esriGeometryType GeometryType { get; set; }

            /// <summary>
            /// Reuses the renderer prepared for the layer when there is one; otherwise starts a new
            /// one.
            /// </summary>
            public IClassBreaksRenderer GetOrCreatedCompatibleRenderer()
            {
                if (ExistingRenderer != null)
                {
                    return ExistingRenderer;
                }

                return new ClassBreaksRendererClass();
            }

            /// <summary>
            /// Create hystogram parameters for automatic class breaks renderer
            /// </summary>
            /// <returns></returns>
            public FogHystogramConstructorParameters CreateHystogramParameters()
            {
                // Sampling is the existing renderer cast to IDataSampling. It is null when there
                // is no renderer or the renderer lacks that interface.
                return new FogHystogramConstructorParameters()
                {
                    ResultLayerInfo = ResultLayerInfo,
                    Table = Table,
                    RealFieldName = SymbolizationFieldName,
                    Sampling = ExistingRenderer as IDataSampling,
                };
            }
        }

        /// <summary>
        /// Builds breaks as lower edges plus a final upper edge, giving n+1 numbers for n classes.
        /// Class i runs from breaks[i] to breaks[i + 1].
        /// </summary>
        private IClassBreaksRenderer GetClassBreaksRenderer(ClassBreakRendererParameters rendererParameters)
        {
            var featureClassName = rendererParameters.ResultLayerInfo.FeatureClassName;
            var legend = rendererParameters.ResultLayerInfo.Legend;
            IClassBreaksRenderer rend = rendererParameters.GetOrCreatedCompatibleRenderer();

            double[] breaks;
            int legendItemsCount;

            // In automatic mode, the quantile breaks decide the class count, which is recomputed
            // as breaks.Length - 1 and so can differ from ClassBreaksAmount.
            if (legend.BuildRendererAutomatically)
            {
                legendItemsCount = ((IFOGClassBreaksResultLayerLegend)legend).ClassBreaksAmount;

                object min; object max;
                var hystogramParameters = rendererParameters.CreateHystogramParameters();
                HistogramConstructor.GetHistogram(hystogramParameters, out min, out max);

                // A null minimum means the histogram found no values, and the method throws
                // instead of building empty classes.
                if (min == null)
                {
                    throw new Exception("No values found");
                }
                

                breaks = GenerateQuantileClassBreaks(min, max, legendItemsCount);
                legendItemsCount = breaks.Length - 1;
            }
            else
            {
                legendItemsCount = legend.LegendItemsCount;

                breaks = new double[legendItemsCount + 1];

                for (int i = 0; i < legend.LegendItemsCount; i++)
                {
                    breaks[i] = Convert.ToDouble(legend[i].Value);
                }
                breaks[legendItemsCount] = double.MaxValue;
            }

            // An empty field name is replaced by the literal text "Unknown field".
            rend.Field = !string.IsNullOrEmpty(rendererParameters.SymbolizationFieldName) ? rendererParameters.SymbolizationFieldName : "Unknown field";
            rend.BreakCount = legendItemsCount;
            rend.MinimumBreak = breaks[0];

            IClassBreaksUIProperties prop = (IClassBreaksUIProperties)rend;
            prop.ColorRamp = "Custom";

            for (int i = 0; i < legendItemsCount; i++)
            {
                // set_Break takes the upper edge of class i, while set_LowBreak below records its
                // lower edge.
                rend.set_Break(i, breaks[i + 1]);

                if (legend.BuildRendererAutomatically)
                {
                    // Automatic labels show the range with up to three decimals, for example "0 -
                    // 12.5".
                    rend.set_Label(i, breaks[i].ToString("0.###") + " - " + breaks[i + 1].ToString("0.###"));
                }
                else
                {
                    rend.set_Label(i, legend[i].Label);
                }

                prop.set_LowBreak(i, breaks[i]);

                // In both modes, the symbol for class i comes from legend item i.
                var symbol = GetColoredSymbol(Structure[featureClassName].ESRIFeatureLayer,
                    legend, rendererParameters.GeometryType, legend[i]);

                ApplyLegendItemSizeToSymbol(legend[i], symbol);

                rend.set_Symbol(i, symbol);
            }

            return rend;
        }
    }
}
