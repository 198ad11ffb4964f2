using System;
using System.Collections.Generic;
using System.Drawing;
using ESRI.ArcGIS.ADF.Connection.Local;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using Font = System.Drawing.Font;

namespace FOG.Common
{
    public struct ClassBreakColorRelation
    {
        public double ClassBreak { get; set; }
        public IColor Color { get; set; }
    }

    public class ClassBreakColorMapping
    {
        public ClassBreakColorMapping()
        {
            Relation = new List<ClassBreakColorRelation>();
        }

        public double MinimumBreak { get; set; }
        public List<ClassBreakColorRelation> Relation { get; set; }
    }

    public static class GraphicalUtils
    {
        #region Colors

        public static IColorRamp GetColorRamp(int size, IColor fromColor, IColor toColor)
        {
            return GetColorRamp(size, fromColor, toColor, esriColorRampAlgorithm.esriHSVAlgorithm);
        }

        public static IAlgorithmicColorRamp GetColorRamp(int size, IColor fromColor, IColor toColor,
                                                         esriColorRampAlgorithm algorithm)
        {
            IAlgorithmicColorRamp colorRamp = new AlgorithmicColorRamp
                                                  {
                                                      Algorithm = algorithm,
                                                      FromColor = fromColor,
                                                      ToColor = toColor,
                                                      Size = size
                                                  };
            var success = true;
            // On failure the method returns null, so callers must check before using the ramp.
            colorRamp.CreateRamp(out success);
            if (!success)
            {
                return null;
            }
            return colorRamp;
        }

        public static IColorRamp GetFogStandardColorRamp(int size)
        {
            var colorRamp = new AlgorithmicColorRamp
                                {
                                    Size = size,
                                    ToColor = CreateColor(255, 0, 0),
                                    FromColor = CreateColor(0, 128, 0),
                                    Algorithm = esriColorRampAlgorithm.esriHSVAlgorithm
                                };
            var success = true;
            colorRamp.CreateRamp(out success);
            if (!success)
            {
                return null;
            }
            return colorRamp;
        }

        public static IColorRamp GetRandomColorRamp(int size)
        {
            // Random colours vary between calls.
            IColorRamp colorRamp = new RandomColorRamp {Size = size};
            bool success;
            colorRamp.CreateRamp(out success);
            if (!success)
            {
                return null;
            }
            return colorRamp;
        }

        public static IRgbColor CreateColor(int rgb, double percentTransparency)
        {
            var color = CreateColor(rgb);
            // Values outside 0 to 100 are clamped so the byte cast cannot wrap.
            if (percentTransparency < 0)
            {
                percentTransparency = 0;
            }
            else if (percentTransparency > 100)
            {
                percentTransparency = 100;
            }
            // Maps percent transparency to an opacity byte: 0 % gives 255 (opaque), 100 % gives 0,
            // 25 % gives Math.Round(191.25) = 191.
            color.Transparency = (byte) Math.Round(255 - percentTransparency*255/100);
            return color;
        }

        public static IRgbColor CreateColor(int rgb)
        {
            return new RgbColor {RGB = rgb};
        }

        public static IRgbColor CreateColor(int red, int green, int blue, double percentTransparency)
        {
            return CreateColor(GetRGBColor(red, green, blue), percentTransparency);
        }

        public static IRgbColor CreateColor(int red, int green, int blue)
        {
            return CreateColor(GetRGBColor(red, green, blue));
        }

        public static int GetRGBColor(int red, int green, int blue)
        {
            // Color.FromArgb throws for a component outside 0 to 255.
            return GetRGBColor(Color.FromArgb(red, green, blue));
        }

        public static int GetRGBColor(Color color)
        {
            // OLE colour packs red in the low byte, so red 255 gives 0x0000FF, the layout the RGB
            // property expects.
            return ColorTranslator.ToOle(color);
        }

        public static Color Convert(IColor esriColor)
        {
            return ColorTranslator.FromOle(esriColor.RGB);
        }

        public static IRgbColor Convert(this Color color)
        {
            return CreateColor(GetRGBColor(color));
        }

        #endregion

        #region Elements

        public static IElement CreateMarkerElement(IGeometry geometry, IMarkerSymbol symbol)
        {
            // Null inputs give null instead of an element, so callers must check the result.
            if (geometry == null || symbol == null)
            {
                return null;
            }
            var element = new MarkerElement {Symbol = symbol};
            var e = (IElement) element;
            e.Geometry = geometry;
            return e;
        }

        public static IElement CreateTextElement(IGeometry geometry, ITextSymbol symbol, string text)
        {
            // Empty text also gives null.
            if (geometry == null || symbol == null || string.IsNullOrEmpty(text))
            {
                return null;
            }
            var element = new TextElement {Symbol = symbol, Text = text};
            var e = (IElement) element;
            e.Geometry = geometry;
            return e;
        }

        public static IElement CreateLineElement(IGeometry geometry, ILineSymbol symbol)
        {
            if (geometry == null || symbol == null)
            {
                return null;
            }
            var element = new LineElement {Symbol = symbol};
            var e = (IElement) element;
            e.Geometry = geometry;
            return e;
        }

        public static IElement CreatePolygonElement(IGeometry geometry, IFillSymbol symbol)
        {
            if (geometry == null || symbol == null)
            {
                return null;
            }
            var element = new PolygonElement {Symbol = symbol};
            var e = (IElement) element;
            e.Geometry = geometry;
            return e;
        }

        #endregion

        #region Symbols

        #region Markers

        public static ISymbol CreateSimpleMarkerSymbol(esriSimpleMarkerStyle style, double size, int color,
                                                       int outlineColor, double outlineSize)
        {
            return CreateSimpleMarkerSymbol(style, size, CreateColor(color), CreateColor(outlineColor),
                                            outlineSize);
        }

        /// <summary>
        /// creates a simple marker symbol
        /// </summary>
        /// <param name="style">desired marker style</param>
        /// <param name="size">desired marker size</param>
        /// <param name="color">desired marker color</param>
        /// <param name="outlineColor">desired marker outline color; pass null for no outline</param>
        /// <param name="outlineSize">desired marker outline size</param>
        public static ISymbol CreateSimpleMarkerSymbol(esriSimpleMarkerStyle style, double size,
                                                       IColor color, IColor outlineColor, double outlineSize)
        {
            var symbol = new SimpleMarkerSymbol {Style = style, Size = size, Color = color, Angle = 0};
            if (outlineColor == null)
            {
                symbol.Outline = false;
            }
            else
            {
                symbol.Outline = true;
                symbol.OutlineColor = outlineColor;
                symbol.OutlineSize = outlineSize;
            }
            symbol.XOffset = 0;
            symbol.YOffset = 0;
            return (ISymbol) symbol;
        }

        public static ISymbol CreateCharacterMarkerSymbol(string fontName, double size, int color, int characterIndex)
        {
            var symbol = new CharacterMarkerSymbol
                             {
                                 Color = CreateColor(color),
                                 Size = size,
                                 CharacterIndex = characterIndex,
                                 Font = new Font(fontName, (float) size).ToStdFont(),
                                 Angle = 0
                             };
            return (ISymbol) symbol;
        }

        #endregion

        #region Text

        public static ITextSymbol CreateTextSymbol(Font font, int color,
                                                   esriTextHorizontalAlignment horizontalAlignment,
                                                   esriTextVerticalAlignment verticalAlignment)
        {
            return CreateTextSymbol(font, CreateColor(color), horizontalAlignment, verticalAlignment);
        }

        public static ITextSymbol CreateTextSymbol(Font font, IColor color,
                                                   esriTextHorizontalAlignment horizontalAlignment,
                                                   esriTextVerticalAlignment verticalAlignment)
        {
            var symbol = new TextSymbol
                             {
                                 HorizontalAlignment = horizontalAlignment,
                                 VerticalAlignment = verticalAlignment,
                                 Font = font.ToStdFont(),
                                 Color = color
                             };
            return symbol;
        }

        #endregion

        #region Lines

        public static ISymbol CreateSimpleLineSymbol(esriSimpleLineStyle style, double width, int color)
        {
            return CreateSimpleLineSymbol(style, width, CreateColor(color));
        }

        public static ISymbol CreateSimpleLineSymbol(esriSimpleLineStyle style, double width, IColor color)
        {
            // create a new SimpleLineSymbol
            var symbol = new SimpleLineSymbol {Style = style, Width = width, Color = color};
            return (ISymbol) symbol;
        }

        /// <summary>
        /// Method to create a new CartographicLine with the specified width and color. If desired a decorating arrow
        /// will be added at the end of the line.
        /// </summary>
        /// <param name="lineTemplate">desired line template</param>
        /// <param name="width">width of the returned line symbol</param>
        /// <param name="color">color of the returned line symbol</param>
        /// <param name="showArrowAtTheEnd">indicates whether an arrow marker will be shown for this line symbol; 
        /// use <code>true</code> if an arrow should be shown and <code>false</code> otherwise</param>
        /// <returns>a line symbol with the specified dimmensions</returns>
        public static ICartographicLineSymbol CreateCartographicLineSymbol(ITemplate lineTemplate, double width,
                                                                           IColor color, bool showArrowAtTheEnd)
        {
            ICartographicLineSymbol cartographicLineSymbol = new CartographicLineSymbol
                                                                  {Width = width, Color = color};

            var lineProperties = (ILineProperties) cartographicLineSymbol;
            lineProperties.Template = lineTemplate;

            if (showArrowAtTheEnd)
            {
                // create an arrow at the end of the line
                var arrowMarkerSymbol = new ArrowMarkerSymbol {Color = color};

                var simpleLineDecorationElement = new SimpleLineDecorationElement
                                                      {MarkerSymbol = arrowMarkerSymbol};
                // Position 1.0 is the end of the line, so the arrow sits at the final vertex.
                simpleLineDecorationElement.AddPosition(1.0);

                var lineDecoration = new LineDecoration();
                lineDecoration.AddElement((ILineDecorationElement) simpleLineDecorationElement);

                lineProperties.LineDecoration = lineDecoration;
            }

            return cartographicLineSymbol;
        }

        public static ITemplate CreateLineTemplateForSimpleStyle(esriSimpleLineStyle style)
        {
            // Pattern elements are mark and gap lengths in multiples of Interval; dash is 3 on and
            // 1 off, dot 1 on and 1 off.
            var pattern = new Template {Interval = 1};
            // create pattern representation of simple line styles that are not included in esriCartoLineStyles
            if (style == esriSimpleLineStyle.esriSLSDot)
            {
                pattern.AddPatternElement(1, 1);
            }
            else if (style == esriSimpleLineStyle.esriSLSDash)
            {
                pattern.AddPatternElement(3, 1);
            }
            else if (style == esriSimpleLineStyle.esriSLSDashDot)
            {
                pattern.AddPatternElement(3, 1);
                pattern.AddPatternElement(1, 1);
            }
            else if (style == esriSimpleLineStyle.esriSLSDashDotDot)
            {
                pattern.AddPatternElement(3, 1);
                pattern.AddPatternElement(1, 1);
                pattern.AddPatternElement(1, 1);
            }
            // Styles not listed, such as solid, return a template with no pattern elements.
            return pattern;
        }

        #endregion

        #region Polygon

        public static ISymbol CreateSimpleFillSymbol(esriSimpleFillStyle style, int color, ISymbol outline)
        {
            return CreateSimpleFillSymbol(style, CreateColor(color), outline);
        }

        public static ISymbol CreateSimpleFillSymbol(esriSimpleFillStyle style, IColor color, ISymbol outline)
        {
            // An outline that is not an ILineSymbol becomes null through the as cast.
            var symbol = new SimpleFillSymbol {Style = style, Color = color, Outline = outline as ILineSymbol};
            return (ISymbol) symbol;
        }

        /// <summary>
        /// creates a <see cref="IGradientFillSymbol"/> with a angle of 90 and percentage of 90. Additionally the 
        /// result will contain no border.
        /// </summary>
        /// <param name="startColor">start color</param>
        /// <param name="endColor">end color</param>
        /// <param name="numberOfIntervals">amount of desired steps</param>
        /// <returns>gradient color ramp with no border</returns>
        public static IGradientFillSymbol CreateGradientFillSymbol(IColor startColor, IColor endColor,
                                                                   int numberOfIntervals)
        {
            // fast exit
            if (startColor == null || endColor == null || numberOfIntervals < 0)
            {
                return null;
            }

            var colorRamp = new AlgorithmicColorRamp
                                {FromColor = startColor, ToColor = endColor, Algorithm = esriColorRampAlgorithm.esriHSVAlgorithm};

            IGradientFillSymbol fillSymbol = new GradientFillSymbol
                                                 {
                                                     ColorRamp = colorRamp,
                                                     GradientAngle = 90,
                                                     GradientPercentage = 0.9,
                                                     IntervalCount = numberOfIntervals,
                                                     Style = esriGradientFillStyle.esriGFSLinear,
                                                     Outline = CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSNull,
                                                                                      0,
                                                                                      0) as ILineSymbol
                                                 };
            return fillSymbol;
        }

        #endregion

        /// <summary>
        /// Black circle of size 8 for points and multipoints, black solid line of width 1 for
        /// polylines, hollow fill with a black width-1 outline for polygons; any other shape type
        /// gives null.
        /// </summary>
        public static ISymbol CreateDefaultSymbol(esriGeometryType shapeType)
        {
            if (shapeType == esriGeometryType.esriGeometryMultipoint ||
                shapeType == esriGeometryType.esriGeometryPoint)
            {
                // The outline colour 0 becomes a colour object rather than null, so the marker
                // gets an outline of size 0.
                return CreateSimpleMarkerSymbol(esriSimpleMarkerStyle.esriSMSCircle, 8, 0, 0, 0);
            }
            if (shapeType == esriGeometryType.esriGeometryPolyline)
            {
                return CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 1, 0);
            }
            if (shapeType == esriGeometryType.esriGeometryPolygon)
            {
                return CreateSimpleFillSymbol(esriSimpleFillStyle.esriSFSNull, 0,
                                              CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 1, 0));
            }
            return null;
        }

        /// <summary>
        /// Obtains a default symbol color for specified feature layer. This method will get this information from the 
        /// feature layer's already assigned renderer. If there is no renderer assigned or the renderer has no symbol 
        /// color (null) the default symbol color will be derived from the feature layers shape type.
        /// </summary>
        /// <param name="featureLayer">desired feature layer</param>
        /// <returns>default symbol color</returns>
        public static ISymbol GetDefaultSymbol(this IFeatureLayer featureLayer)
        {
            if (featureLayer != null)
            {
                // The cast throws if the layer does not implement IGeoFeatureLayer.
                var geoFeatureLayer = (IGeoFeatureLayer) featureLayer;
                // try to get a default symbol from the features renderer
                var renderedSymbol = GetDefaultSymbol(geoFeatureLayer.Renderer);
                if (renderedSymbol != null)
                {
                    return renderedSymbol;
                }
            }
            // no renderer is defined -> do it on your own :(
            if (featureLayer == null || featureLayer.FeatureClass == null)
            {
                return null;
            }
            return CreateDefaultSymbol(featureLayer.FeatureClass.ShapeType);
        }

        /// <summary>
        /// Obtains a default symbol color from specified feature renderer. Default symbol for simple renderers is the
        /// used symbol. For all complex renderers (having more than one class) the first class breaks' symbol will be 
        /// used as default symbol.
        /// </summary>
        /// <param name="featureRenderer">desired feature renderer</param>
        /// <returns>default symbol</returns>
        public static ISymbol GetDefaultSymbol(IFeatureRenderer featureRenderer)
        {
            if (featureRenderer != null)
            {
                // use the first color defined in a renderer :/
                if (featureRenderer is ISimpleRenderer)
                {
                    var simpleRenderer = (ISimpleRenderer) featureRenderer;
                    return simpleRenderer.Symbol;
                }
                if (featureRenderer is IClassBreaksRenderer)
                {
                    var classBreaksRenderer = (IClassBreaksRenderer) featureRenderer;
                    // Only index 0 is read, so a renderer with no breaks cannot supply a symbol
                    // here.
                    return classBreaksRenderer.Symbol[0];
                }
                if (featureRenderer is IUniqueValueRenderer)
                {
                    var uniqueValueRenderer = (IUniqueValueRenderer) featureRenderer;
                    // The default symbol is preferred; with no values it is returned even if null,
                    // which avoids reading Value[0] from an empty renderer.
                    if (uniqueValueRenderer.DefaultSymbol != null || uniqueValueRenderer.ValueCount == 0)
                    {
                        return uniqueValueRenderer.DefaultSymbol;
                    }
                    // Falls back to the symbol of the first unique value.
                    return uniqueValueRenderer.Symbol[uniqueValueRenderer.Value[0]];
                }
                if (featureRenderer is IBivariateRenderer)
                {
                    // Bivariate and direction line renderers are unwrapped recursively to their
                    // inner renderer.
                    return GetDefaultSymbol(((IBivariateRenderer) featureRenderer).MainRenderer);
                }
                if (featureRenderer is IFOGDirectionLineRenderer)
                {
                    return GetDefaultSymbol(((IFOGDirectionLineRenderer) featureRenderer).BaseRenderer);
                }
            }
            // we cannot determine a symbol color
            return null;
        }

        #endregion

        #region ClassBreaks

        /// <summary>
        /// assigns equal class breaks to specified feature layer of specified style (number of classes and color ramp)
        /// </summary>
        /// <param name="layer">target feature layer</param>
        /// <param name="classificationFieldName">name of the field to use for classification</param>
        /// <param name="numberOfClasses">desired number of classes</param>
        /// <param name="fromColor">starting color of color ramp (lower classes)</param>
        /// <param name="toColor">ending color of color ramp (upper classes)</param>
        /// <param name="outlineEnabled">indicates whether to show symbol outlines or not</param>
        public static void AssignEqualClassBreaksToLayer(ref IFeatureLayer layer, string classificationFieldName,
                                                         int numberOfClasses, IColor fromColor, IColor toColor,
                                                         bool outlineEnabled)
        {
            IClassifyGEN equalIntervals = new EqualInterval();
            AssignClassBreaksToLayerUsingSimpleColorRamp(ref layer, classificationFieldName, equalIntervals,
                                                         numberOfClasses, fromColor, toColor, outlineEnabled);
        }

        public static void AssignClassBreaksToLayerUsingSimpleColorRamp(ref IFeatureLayer layer,
                                                                        string classificationFieldName,
                                                                        IClassifyGEN classify, int numberOfClasses,
                                                                        IColor fromColor, IColor toColor,
                                                                        bool outlineEnabled)
        {
            // get feature class
            IFeatureClass featureClass = layer.FeatureClass;
            // get histogram of the classification field
            ITableHistogram tableHistogram = new TableHistogram();
            tableHistogram.Table = (ITable) featureClass;
            tableHistogram.Field = classificationFieldName;
            // The renderer from InitializeClassBreaksRendererForFeatureLayer also serves as the
            // histogram's sampling, so the histogram covers all features; this call also installs
            // that renderer on the layer before the later assignment reuses it.
            tableHistogram.Sampling = (IDataSampling) InitializeClassBreaksRendererForFeatureLayer(layer);

            object values;
            object frequencies;
            var histogram = (IHistogram) tableHistogram;
            histogram.GetHistogram(out values, out frequencies);

            // set up classification scheme
            classify.Classify(values, frequencies, ref numberOfClasses);

            // ClassBreaks holds numberOfClasses + 1 values: index 0 is the minimum and index i + 1
            // is the upper bound of class i.
            var classBreaks = (double[]) classify.ClassBreaks;

            // create suited color ramp with determined number of colors
            IColorRamp ramp = GetColorRamp(numberOfClasses, fromColor, toColor,
                                           esriColorRampAlgorithm.esriCIELabAlgorithm);
            // create color mapping
            var colors = ramp.Colors;
            // Reset positions the enumerator before the first colour so the first Next returns the
            // colour for the lowest class.
            colors.Reset();

            // For example breaks {0, 10, 20, 30} give MinimumBreak 0 and relations (10, c0), (20,
            // c1), (30, c2).
            var classBreakColorMapping = new ClassBreakColorMapping {MinimumBreak = classBreaks[0]};

            for (var i = 0; i < numberOfClasses; i++)
            {
                var classBreakColorRelation = new ClassBreakColorRelation
                                                  {
                                                      Color = colors.Next(),
                                                      ClassBreak = classBreaks[i + 1]
                                                  };

                classBreakColorMapping.Relation.Add(classBreakColorRelation);
            }

            AssignDefinedClassBreaksToLayer(ref layer, classificationFieldName, classBreakColorMapping,
                                            outlineEnabled);
        }

        /// <summary>
        /// assigns user provided class breaks (dependend on <see cref="ClassBreakColorMapping"/>) to specified 
        /// classification field of specified feature layer
        /// </summary>
        /// <param name="layer">the desired feature layer</param>
        /// <param name="classificationFieldName">the desired field name</param>
        /// <param name="classBreakColorMapping">breaks and colors</param>
        /// <param name="outlineEnabled">indicates if outlines are shown or not</param>
        public static void AssignDefinedClassBreaksToLayer(ref IFeatureLayer layer, string classificationFieldName, 
                                                           ClassBreakColorMapping classBreakColorMapping, 
                                                           bool outlineEnabled)
        {
            // The renderer gets one break per relation; an empty Relation list leaves a renderer
            // with zero breaks.
            var numberOfClasses = classBreakColorMapping.Relation.Count;

            // create a classBreaksRenderer
            var classBreaksRenderer = InitializeClassBreaksRendererForFeatureLayer(layer);
            // fast exit if no class breaks renderer is available
            if (classBreaksRenderer == null)
            {
                return;
            }
            classBreaksRenderer.Field = classificationFieldName;
            // BreakCount has to be set before set_Break, set_Label and set_Symbol are called with
            // indices up to numberOfClasses - 1.
            classBreaksRenderer.BreakCount = numberOfClasses;
            classBreaksRenderer.MinimumBreak = classBreakColorMapping.MinimumBreak;
            // symbol specific ramp
            var uiProperties = (IClassBreaksUIProperties) classBreaksRenderer;
            // Marks the ramp as custom because the colours come from the mapping rather than a
            // named ramp.
            uiProperties.ColorRamp = "Custom";

            for (var i = 0; i < numberOfClasses; ++i)
            {
                classBreaksRenderer.set_Break(i, classBreakColorMapping.Relation[i].ClassBreak);

                // assign class breaks labels for user readable legend
                if (i == 0)
                {
                    // With MinimumBreak 0 and first break 10 the label reads "0 - 10"; later
                    // classes read "previous - current".
                    classBreaksRenderer.set_Label(i, classBreaksRenderer.MinimumBreak + " - " +
                                                     classBreaksRenderer.get_Break(i));
                    // symbo-specific ramps
                    uiProperties.set_LowBreak(i, classBreaksRenderer.MinimumBreak);
                }
                else
                {
                    // A last break of exactly 10000.0 is shown as an open-ended class, e.g. ">
                    // 500" instead of "500 - 10000".
                    if (i == numberOfClasses - 1 && (classBreaksRenderer.get_Break(i) == 10000.0))
                    {
                        classBreaksRenderer.set_Label(i, "> " + classBreaksRenderer.get_Break(i - 1));
                    }
                    else
                    {
                        classBreaksRenderer.set_Label(i, classBreaksRenderer.get_Break(i - 1) + " - " +
                                                         classBreaksRenderer.get_Break(i));
                    }
                    // symbo-specific ramps
                    uiProperties.set_LowBreak(i, classBreaksRenderer.get_Break(i - 1));
                }

                // create a new symbol with the specified color and outline
                ISimpleFillSymbol classBreakSymbol = new SimpleFillSymbol();
                classBreakSymbol.Color = classBreakColorMapping.Relation[i].Color;
                if (!outlineEnabled)
                {
                    // remove outline
                    classBreakSymbol.Outline = null;
                }
                classBreaksRenderer.set_Symbol(i, (ISymbol) classBreakSymbol);
            }
        }

        /// <summary>
        /// initializes a <see cref="IClassBreaksRenderer"/> for specified feature layer. In case the feature layer is 
        /// already using a classbreaks renderer, this renderer will be used and updated with new sample size. If the 
        /// layer is not using a classbreaks renderer a new classbreaks renderer will be created from a simple 
        /// renderer and assigned immediatly. In addition the new sample size will be set.
        /// </summary>
        /// <param name="layer">target layer</param>
        /// <returns>initialized classbreaks renderer</returns>
        public static IClassBreaksRenderer InitializeClassBreaksRendererForFeatureLayer(IFeatureLayer layer)
        {
            // The layer must implement IGeoFeatureLayer, or the cast throws; the layer's renderer
            // is replaced as a side effect.
            var currentRenderer = ((IGeoFeatureLayer) layer).Renderer;

            // Reuses the current class breaks renderer only when its sample size exceeds the
            // feature count, so every feature is sampled; otherwise a new renderer is created
            // whose MaxSampleSize is the feature count plus one, which makes a repeat call take
            // this branch.
            if (currentRenderer is IClassBreaksRenderer &&
                ((IDataSampling) currentRenderer).MaxSampleSize > layer.FeatureClass.FeatureCount(null))
            {
                return currentRenderer as IClassBreaksRenderer;
            }

            ((IGeoFeatureLayer) layer).Renderer = new ClassBreaksRendererClass
                                                      {
                                                          MaxSampleSize = layer.FeatureClass.FeatureCount(null) + 1
                                                      };

            return ((IGeoFeatureLayer) layer).Renderer as IClassBreaksRenderer;
        }

        #endregion
    }
}
