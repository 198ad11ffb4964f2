/*
 * Draws a feature class whose features are coloured by time-dependent result values looked up
 * through an id field, and exposes the layer's legend and histogram hooks. Subclasses supply the
 * values through TryGetCurrentValue and CalculateFrequencies. Draw reads each visible feature's id
 * and asks the subclass for its value at CurrentDataTimeStep. GetSymbolByValue and the renderer
 * turn that value into a symbol, and Draw groups the shapes by symbol before drawing each group.
 * The layer stays invalid, and Draw does nothing, until SourceFeatureClass and IdField are set,
 * plus LogicalDirectionField when ShowDirection is on. Each of these setters revalidates the layer
 * and refreshes the cached id field index, so they can be set in any order.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.ADF.Connection.Local;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using System.Diagnostics;

namespace FOG.Common
{
    public abstract class BaseDynamicResultLayer : BaseCustomLayer, IDynamicResultLayer, IDirectionResultLayer, IDynamicLayerStatistics, ILegendInfo
    {
        protected BaseDynamicResultLayer()
        {
            try
            {
                m_layerName = "Dynamic Result Layer";
                m_layerDescription = "Dynamic Result Layer";

                m_isLayerCached = true; // it's wiser to cache this layer by default

                // Stays false until ValidateLayer finds the source feature class, the id field
                // and, when needed, the direction field.
                m_isLayerValid = false;

                this.SymbolsAreGraduated = true;
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc.Message);
            }
        }

        private IFeatureClass m_shapeFeatureClass;
        private string m_idFieldName;
        /// <summary>
        /// Column position of IdField in SourceFeatureClass, refreshed by Initialize only while the
        /// layer's requirements are met; Draw reads every feature's id through it.
        /// </summary>
        private int m_idFieldIndex;
        private bool m_showDirection;
        private string m_logicalDirectionFieldName;

        private IDisplay m_display;
        /// <summary>
        /// Map spatial reference seen at the last Draw; while it is null, Extent returns the
        /// unprojected source extent.
        /// </summary>
        private ISpatialReference m_mapSpatialReference;
        private bool m_useAbsoluteResults;

        private ILegendGroup m_symbologyLegendGroup;

        /// <summary>
        /// Only the geography phase draws anything; a null display, an invalid layer or a hidden
        /// layer also return at once.
        /// </summary>
        public override void Draw(ESRI.ArcGIS.esriSystem.esriDrawPhase drawPhase, IDisplay display, ESRI.ArcGIS.esriSystem.ITrackCancel trackCancel)
        {
            if (drawPhase != ESRI.ArcGIS.esriSystem.esriDrawPhase.esriDPGeography)
            {
                return;
            }

            if (null == display)
            {
                return;
            }

            if (false == m_isLayerValid || false == m_visible)
            {
                return;
            }

            // вначале сбрасываем все фичи, которые будем выводить, в коллекцию сгруппированную по используемым символам
            Dictionary<ISymbol, List<IGeometry>> shapesBySymbol = new Dictionary<ISymbol, List<IGeometry>>();

            m_display = display;
            m_mapSpatialReference = m_display.DisplayTransformation.SpatialReference;

            IEnvelope mapExtent = display.DisplayTransformation.FittedBounds;
            // Project is called for its effect on the geometry (its result is not used), so the
            // display's fitted bounds are copied first to leave them unchanged; the copy is then
            // moved into the feature class's spatial reference to act as the filter.
            mapExtent = GeometryUtils.CreateCopy<IEnvelope>(mapExtent);
            
            GeometryUtils.Project<IEnvelope>(mapExtent, m_shapeFeatureClass);
            // Only the object id, shape and id fields are fetched; the direction field is added
            // when ShowDirection is on.
            string subFields = FOGCursor.MakeFieldsList(m_shapeFeatureClass.OIDFieldName, m_shapeFeatureClass.ShapeFieldName, m_idFieldName);
            IQueryFilter queryFilter = GdbUtils.CreateSpatialFilter(subFields, "", mapExtent, m_shapeFeatureClass.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);
            if (m_showDirection)
            {
                queryFilter.AddField(m_logicalDirectionFieldName);
            }

            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(m_shapeFeatureClass, queryFilter, true))
            {
                foreach (IFeature singleFeature in cursor.Features)
                {
                    // The id value is cast straight to string, so the id field is expected to hold
                    // text.
                    string id = (string)GdbUtils.GetRowValue(singleFeature, m_idFieldIndex);
                    object symbolValue;
                    // Features with no value at the current time step are skipped, as are values
                    // for which GetSymbolByValue returns null, as it does when no renderer is set.
                    if (this.TryGetCurrentValue(id, CurrentDataTimeStep, out symbolValue))
                    {
                        ISymbol symbol = GetSymbolByValue(symbolValue, id);

                        if (null != symbol)
                        {
                            List<IGeometry> shapesForCurrentSymbol;
                            // Shapes share a list only when the renderer returns the same symbol
                            // object, so SetSymbol later runs once per symbol rather than once per
                            // feature.
                            if (false == shapesBySymbol.TryGetValue(symbol, out shapesForCurrentSymbol))
                            {
                                shapesForCurrentSymbol = new List<IGeometry>();
                                shapesBySymbol.Add(symbol, shapesForCurrentSymbol);
                            }
                            // ShapeCopy gives a separate geometry, so projecting it into the map's
                            // reference leaves the stored feature untouched.
                            IGeometry shape = singleFeature.ShapeCopy;
                            if (null != shape)
                            {
                                if (null != m_mapSpatialReference)
                                {
                                    GeometryUtils.Project<IGeometry>(shape, m_mapSpatialReference);
                                }
                                shapesForCurrentSymbol.Add(shape);
                            }
                        }
                    }
                }
            }

            // теперь выводим все фичи на экран с использованием соответствующих символов
            foreach (KeyValuePair<ISymbol, List<IGeometry>> keyValue in shapesBySymbol)
            {
                display.SetSymbol(keyValue.Key);
                for (int i = 0; i < keyValue.Value.Count; i++)
                {
                    try
                    {
                        // Only points and polylines are drawn; other geometry types are collected
                        // but not rendered, and a shape that fails to draw is traced while the
                        // rest continue.
                        if (keyValue.Value[i] is IPoint)
                        {
                            display.DrawPoint(keyValue.Value[i]);
                        }
                        else if (keyValue.Value[i] is IPolyline)
                        {
                            display.DrawPolyline(keyValue.Value[i]);
                        }
                    }
                    catch (Exception exc)
                    {
                        Trace.WriteLine(exc.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Габариты слоя - прямоугольник, описывающий все фичи слоя
        /// </summary>
        public override ESRI.ArcGIS.Geometry.IEnvelope Extent
        {
            get
            {
                // An empty envelope stands in when no feature class has supplied an extent; once
                // Draw has seen a map spatial reference, the extent is returned projected into it.
                if (null == m_extent)
                {
                    m_extent = new EnvelopeClass();
                }

                if (null != m_mapSpatialReference)
                {
                    return GeometryUtils.Project<IEnvelope>(m_extent, m_mapSpatialReference);
                }
                return m_extent;
            }
        }

        /// <summary>
        /// Название поля с информацией о направлении на трубопроводах  
        /// </summary>
        public string LogicalDirectionField
        {
            get
            {
                return m_logicalDirectionFieldName;
            }

            set
            {
                m_logicalDirectionFieldName = value;
                ValidateLayer();
                Initialize();
            }
        }

        /// <summary>
        /// Отображать ли направления использования трубопроводов
        /// </summary>
        public bool ShowDirection
        {
            get
            {
                return m_showDirection;
            }

            set
            {
                m_showDirection = value;
                ValidateLayer();
                Initialize();
            }
        }

        public IValueOrientedRenderer DynamicValueBasedRenderer { get; set; }

        public IFeatureClass SourceFeatureClass
        {
            get
            {
                return m_shapeFeatureClass;
            }

            set
            {
                // The dataset extent is copied, or replaced by an empty envelope when the dataset
                // has none; assigning null keeps the previous spatial reference and extent but
                // makes the layer invalid.
                m_shapeFeatureClass = value;

                if (null != m_shapeFeatureClass)
                {
                    m_spatialRef = ((IGeoDataset)m_shapeFeatureClass).SpatialReference;
                    m_extent = ((IGeoDataset)m_shapeFeatureClass).Extent;
                    m_extent = m_extent == null ? new EnvelopeClass() : GeometryUtils.CreateCopy<IEnvelope>(m_extent);
                }

                ValidateLayer();
                Initialize();
            }
        }

        public IFOGDynamicResultLayerInfo LayerInfo
        {
            get; set;
        }

        /// <summary>
        /// Название поля с идентификаторами трубопроводов и узлов
        /// </summary>
        public string IdField
        {
            get
            {
                return m_idFieldName;
            }

            set
            {
                m_idFieldName = value;
                ValidateLayer();
                Initialize();
            }
        }

        /// <summary>
        /// Преобразователь результатов в отображение для пользователя
        /// </summary>
        public IValueRepresentationConverter ValueConverter
        {
            get;
            set;
        }

        protected virtual void ValidateLayer()
        {
            // Example: with a feature class and IdField "ID" set, the layer is valid while
            // ShowDirection is false. It becomes invalid once ShowDirection turns true, and valid
            // again when LogicalDirectionField is non-empty. Overrides add their own data checks
            // on top.
            m_isLayerValid = null != SourceFeatureClass && false == string.IsNullOrEmpty(IdField) && (false == ShowDirection || false == string.IsNullOrEmpty(LogicalDirectionField));
        }

        protected abstract bool TryGetCurrentValue(string id, long currentTimeStep, out object value);

        /// <summary>
        /// Repeats the ValidateLayer conditions so FindField runs only when everything is set;
        /// otherwise the previous index is kept.
        /// </summary>
        private void Initialize()
        {
            if (null != SourceFeatureClass && false == string.IsNullOrEmpty(IdField))
            {
                if (false == ShowDirection || false == string.IsNullOrEmpty(LogicalDirectionField))
                {
                    m_idFieldIndex = SourceFeatureClass.FindField(IdField);
                }
            }
        }

        /// <summary>
        /// Абсолютные значения для цвета 
        /// </summary>
        public bool TreatResultsAsAbsolute
        {
            get
            {
                return m_useAbsoluteResults;
            }
            set
            {
                m_useAbsoluteResults = value;
            }
        }

        /// <summary>
        /// Returns null without a renderer. The oriented branch runs for absolute results, or when
        /// PipeDirections knows this id's direction and the renderer can draw line directions;
        /// every other case uses orientation true.
        /// </summary>
        private ISymbol GetSymbolByValue(object value, string id)
        {
            if (null == this.DynamicValueBasedRenderer)
            {
                return null;
            }

            if (TreatResultsAsAbsolute || (null != this.PipeDirections && this.PipeDirections.HasPipeDirection(id) && (this.DynamicValueBasedRenderer is IValueLineDirectionRenderer)))
            {
                bool orientedAlongGeometry = null == PipeDirections || PipeDirections.IsOrientedAlongGeometry(id);

                double doubleValue = FogValuesConverter.ToDouble(value, double.MinValue);
                // The orientation is kept for positive values and flipped otherwise: a pipe
                // oriented along its geometry with value -3.5 gives (true ^ false) == false, so
                // false, and with 3.5 gives true. A value the converter cannot read comes back as
                // the double.MinValue fallback and keeps the geometry orientation.
                bool finalOrientation = doubleValue != double.MinValue ? (orientedAlongGeometry ^ (doubleValue > 0)) == false : orientedAlongGeometry;

                // For absolute results the magnitude chooses the symbol and the sign lives only in
                // the orientation, so -3.5 and 3.5 share a colour but point opposite ways.
                if (doubleValue != double.MinValue && TreatResultsAsAbsolute)
                {
                    return this.DynamicValueBasedRenderer.GetSymbol(Math.Abs(doubleValue), finalOrientation);
                }

                return this.DynamicValueBasedRenderer.GetSymbol(value, finalOrientation);
            }

            return this.DynamicValueBasedRenderer.GetSymbol(value, true);
        }

        public long CurrentDataTimeStep
        {
            get; set;
        }

        public int LegendGroupCount
        {
            get 
            {
                return 1;
            }
        }

        /// <summary>
        /// Index 0 gives the group set through SymbolizationLegendGroup, or a fresh empty group
        /// when none was set; any other index gives null, matching LegendGroupCount of 1.
        /// </summary>
        public ILegendGroup get_LegendGroup(int index)
        {
            if (index == 0)
            {
                if (null == m_symbologyLegendGroup)
                {
                    return new LegendGroupClass();
                }
                return m_symbologyLegendGroup;
            }
            return null;
        }

        /// <summary>
        /// Группа легенды, цвета и номера непрерывно меняются. 
        /// </summary>
        public ILegendGroup SymbolizationLegendGroup
        {
            set
            {
                m_symbologyLegendGroup = value;
            }
        }


        public ILegendItem LegendItem
        {
            get { return null; }
        }

        public bool SymbolsAreGraduated { get; set; }

        public abstract void CalculateFrequencies(out double[] values, out long[] frequencies);

        /// <summary>
        /// Read only by GetSymbolByValue to decide whether a pipe has a known direction and which
        /// way it runs relative to its geometry.
        /// </summary>
        public IFogPipeDirections PipeDirections { private get; set; }
    }
}
