/*
 * Keeps the display settings for the pipe layer and turns them into an ArcGIS renderer. A live
 * symbology object holds the applied values. CreateControl hands an edit copy to the settings
 * control, and Apply copies that copy back, rebuilds the renderer and drops the copy. Initialize
 * must run once the map holds its layers, because it looks up the feature layer that
 * CanModifySettings checks for. The renderer colors pipes by the coded type field and, unless
 * equal widths are chosen, varies line width by diameter intervals, drawing arrows either as line
 * decorations or through a slope-driven direction renderer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia.Properties;
using FOG.Project.DorneTia.Structure;
using FOG.Project.Settings;
using Fog.Application.Settings;
using FogHeInterfaces;

namespace FOG.Project.DorneTia.Settings.Symbology
{
    /// <summary>
    /// Настройки символьных отображений объектов типа pipe
    /// </summary>
    sealed class FOGHystemExtranPipeSympologySettings : FogSettings
    {
        /// <summary>
        /// Name of the child array property that holds the width intervals; WriteToProperties and
        /// InitializeFromProperties must use the same name for a saved list to be found again.
        /// </summary>
        private const string INTERVALS_PROPERTY_NAME = "Intervals";

        /// <summary>
        /// Gives SetRenderer access to the default map context so the table of contents can be
        /// refreshed after the renderer changes.
        /// </summary>
        private FOG.Common.ApplicationContext m_appContext;

        /// <summary>
        /// Слой объектов типа pipe
        /// </summary>
        private readonly IFogElement m_pipeElement;

        /// <summary>
        /// Символьное отображение объектов типа pipe
        /// </summary>
        private readonly PipeSymbology m_pipeSymbology;

        /// <summary>
        /// Редактируемое символьное отображение объектов типа pipe
        /// </summary>
        private PipeSymbology m_dirtyPipeSymbology;

        /// <summary>
        /// Объекты типа pipe
        /// </summary>
        private IGeoFeatureLayer m_pipeGeoFeatureLayer;

        /// <summary>
        /// Создает настройки для слоя объектов типа pipe
        /// </summary>
        /// <param name="project">Проект</param>
        public FOGHystemExtranPipeSympologySettings(ICalveNia project)
            : base(project.ConfigurationManager.Extension)
        {
            // Инициализировать свойства класса
            Name = @"Pipes";
            // The pipe element supplies the field names and the layer used by every renderer built
            // in this class.
            m_pipeElement = project.Structure[StructureConstants.Pipes.ELEMENT_NAME];
            // The width breaks factory built on the pipe element supplies DefaultIntervals, which
            // InitializeFromProperties falls back to when no saved interval parses.
            m_pipeSymbology = new PipeSymbology(new FOGHystemExtranPipeWidthBreaksFactory(m_pipeElement));

            m_appContext = new FOG.Common.ApplicationContext(project.ConfigurationManager.Application);
        }

        #region Делегаты
        /// <summary>
        /// Описывает тип методов, создающих обычные символы ArcGIS
        /// </summary>
        /// <param name="symbolDescription">Описание символа</param>
        /// <returns>Созданный символ</returns>
        private delegate ISymbol CreateSymbol(PipeSymbolDescription symbolDescription);
        #endregion

        #region Перегрузка методов класса FogSettings

        public override string DisplayName
        {
            // Localized caption shown for these settings, separate from the fixed Name set in the
            // constructor.
            get { return Resources.SETTINGS_PIPES; }
        }

        /// <summary>
        /// Создает окно настроек символьного отображения объектов типа pipe
        /// </summary>
        /// <returns></returns>
        protected override Control CreateControl()
        {
            // The control edits a clone, so the live symbology and the map stay unchanged until
            // Apply.
            m_dirtyPipeSymbology = (PipeSymbology)m_pipeSymbology.Clone();
            // Clearing the flag on the copy makes IsModified report only edits made through the
            // control, which Apply relies on to decide whether to rebuild the renderer.
            if (m_dirtyPipeSymbology.IsModified)
            {
                m_dirtyPipeSymbology.SetUnmodified();
            }
            // Отобразить форму
            return new FOGHystemExtranPipeSympologySettingsControl(m_pipeElement, m_dirtyPipeSymbology);
        }

        /// <summary>
        /// Проверяет, может ли объект из метода CreatePage изменять настройки
        /// </summary>
        /// <returns></returns>
        public override bool CanModifySettings()
        {
            // Stays false until Initialize has found the pipe layer and that layer implements
            // IGeoFeatureLayer.
            return m_pipeGeoFeatureLayer != null;
        }
        
        /// <summary>
        /// Производит инициализацию классов настроек для объектов слоя фильтрации объектов слоя Pipe
        /// </summary>
        public override void Initialize()
        {
            /*
             * Данный метод должен вызываться после заполнения слоями карты.
             * проинициализировать FeatureLayer объектов типа Pipe.
             */
            m_pipeGeoFeatureLayer = ((IFogDataLayerSet)m_pipeElement).ESRIFeatureLayer as IGeoFeatureLayer;
        }

        /// <summary>
        /// Применяет отображение.
        /// </summary>
        public override void Apply()
        {
            // A null copy means no control was created since the last Apply, so only the base
            // settings are saved.
            if (m_dirtyPipeSymbology != null)
            {
                if (m_dirtyPipeSymbology.IsModified)
                {
                    // The values are copied into the live symbology before SetRenderer runs,
                    // because SetRenderer and its helpers read only m_pipeSymbology.
                    m_pipeSymbology.Assign(m_dirtyPipeSymbology);
                    SetRenderer();
                    m_pipeSymbology.SetUnmodified();
                }

                // Dropping the copy makes the next CreateControl clone fresh values instead of
                // reusing stale edits.
                m_dirtyPipeSymbology = null;
            }

            // Runs whether or not the symbology changed.
            base.Apply(); // Save FogSettings itself.
        }

        /// <summary>
        /// Сериализовать все публичные не листовые свойства класса с атрибутами IdentifierableAttribute и SettingablePropertyAttribute
        /// </summary>
        /// <param name="arrayProperty">Массив свойств, куда заполняются свойства</param>
        public override void WriteToProperties(IFOGArrayProperty arrayProperty)
        {
            // Simple settings are written first; the interval list is nested under its own child
            // property because it is a collection.
            base.FillProperty(m_pipeSymbology, arrayProperty);

            // A null or empty list writes no Intervals child, so on load the live list is left as
            // it was.
            if (m_pipeSymbology.WidthIntervals != null && m_pipeSymbology.WidthIntervals.Count > 0)
            {
                IFOGArrayProperty intervalsProperty = new FOGArrayProperty { Name = INTERVALS_PROPERTY_NAME };
                for (int i = 0; i < m_pipeSymbology.WidthIntervals.Count; i++)
                {
                    // Children are named by index, e.g. 0, 1, 2, but reading goes by position, not
                    // by these names.
                    IFOGArrayProperty property = new FOGArrayProperty { Name = i.ToString() };
                    FillProperty(m_pipeSymbology.WidthIntervals[i], property);
                    intervalsProperty.ArrayProperties.AddProperty(property);
                }
                arrayProperty.ArrayProperties.AddProperty(intervalsProperty);
            }
        }

        /// <summary>
        /// Инициализация класса из набора свойств
        /// </summary>
        public override void InitializeFromProperties(IFOGArrayProperty arrayProperty)
        {
            base.InitializeObjectFromProperties(m_pipeSymbology, arrayProperty);


            // FirstOrDefault yields null when the saved data has no Intervals child, and the
            // interval list is then left untouched.
            IFOGArrayProperty intervalsProperty = arrayProperty.ArrayProperties.GetPropertyByName(INTERVALS_PROPERTY_NAME).FirstOrDefault();

            if (intervalsProperty != null)
            {
                List<PipeWidthInterval> intervals = new List<PipeWidthInterval>();

                IFOGArrayProperties properties = intervalsProperty.ArrayProperties;
                // Children are read in stored order, which becomes the order of the intervals and
                // hence of the class breaks.
                for (int i = 0; i < properties.Count; i++)
                {
                    IFOGArrayProperty intervalProp = properties.GetProperty(i);
                    string startStr = intervalProp.SimpleProperties.GetValueByName("Start");
                    string endStr = intervalProp.SimpleProperties.GetValueByName("End");
                    string valueStr = intervalProp.SimpleProperties.GetValueByName("Value");

                    double start = 0, end = 0, value = 0;
                    // Values are parsed with the invariant culture, so a saved 2.5 reads the same
                    // under any system locale; an interval whose Start, End or Value fails to
                    // parse is skipped rather than stopping the load.
                    if (double.TryParse(startStr, NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out start) &&
                        double.TryParse(endStr, NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out end) &&
                        double.TryParse(valueStr, NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out value))
                    {
                        PipeWidthInterval interval = new PipeWidthInterval(start, end, value);
                        intervals.Add(interval);
                    }
                }

                // If every child was skipped, e.g. three children that all have an unreadable
                // Start, the factory defaults replace the list instead of leaving it empty.
                m_pipeSymbology.WidthIntervals = intervals.Count > 0 ? intervals.AsReadOnly() : m_pipeSymbology.WidthBreaksFactory.DefaultIntervals;
            }
            // Restored values count as applied, so the loaded state is not flagged as modified.
            m_pipeSymbology.SetUnmodified();
        }
        #endregion

        #region Внутренние методы

        /// <summary>
        /// Устанавливает рендерер в базовый класс
        /// </summary>
        private void SetRenderer()
        {
            IFeatureRenderer renderer;
            
            // Slope-directed arrows need a direction renderer; its base renderer uses plain line
            // symbols because the directed symbol draws the arrows. Otherwise arrows, if shown,
            // come from cartographic line decorations.
            if (m_pipeSymbology.ShowArrows && m_pipeSymbology.ArrowInDirectionOfSlope)
            {
                IFOGDirectionLineRenderer directionRenderer = new FogDirectionLineRendererWithDirectedSymbol();
                directionRenderer.BaseRenderer = GetBaseRenderer(CreateSimpleLineSymbol);
                // The slope field tells the direction renderer which way each pipe's arrow points.
                directionRenderer.DirectionField = m_pipeElement.Fields.FindESRIName(StructureConstants.Pipes.SLOPE);
                // The HystemExtran symbol stands in the extension, which builds after this part:
                // its environment creates it.
                var directedSymbol = (IHystemExtranDirectionLineSymbol)Extension.FogApplication.ExtensionEnvironment.CreateDirectedLineSymbol();
                // Arrow placement and size are taken straight from the symbology, through the
                // HystemExtran interface of the environment-created symbol.
                directedSymbol.ShowArrowAtCenter = m_pipeSymbology.ArrowAtCenter;
                directedSymbol.ArrowSize = m_pipeSymbology.ArrowSize;
                directionRenderer.DirectedSymbol = directedSymbol;

                renderer = (IFeatureRenderer)directionRenderer;
            }
            else
            {
                renderer = GetBaseRenderer(CreateCartographicLineSymbol);
            }
            ((IGeoFeatureLayer)((IFogDataLayerSet)m_pipeElement).ESRIFeatureLayer).Renderer = renderer;
            // Only the geography draw phase is redrawn, then the table of contents view, so the
            // legend matches the new renderer.
            m_pipeElement.Refresh(esriViewDrawPhase.esriViewGeography);
            m_appContext.DefaultMapContext.RefreshTocSelectionView(null);
        }

        /// <summary>
        /// Создание базового рендерера в зависимости от того, использовать ли разные отображения в зависимости
        /// от диаметра объекта.
        /// </summary>
        /// <param name="createSymbol">Метод, создающий символ</param>
        /// <returns>Базовый рендерер</returns>
        private IFeatureRenderer GetBaseRenderer(CreateSymbol createSymbol)
        {
            IFeatureRenderer renderer;
            // With equal widths only the type colors matter; otherwise a bivariate renderer
            // combines type colors from the main renderer with widths from the diameter breaks.
            if (m_pipeSymbology.UseEqualWidths)
            {
                renderer = (IFeatureRenderer)GetUniqueRenderer(createSymbol);
            }
            else
            {
                renderer = new BiUniqueValueRendererClass();
                IBivariateRenderer bivarRenderer = (IBivariateRenderer)renderer;
                bivarRenderer.MainRenderer = (IFeatureRenderer)GetUniqueRenderer(createSymbol);
                bivarRenderer.VariationRenderer = (IFeatureRenderer)GetWidthBreaksRenderer(createSymbol);
                // The legend is built after both child renderers are set, since it is derived from
                // them.
                bivarRenderer.CreateLegend();
            }
            return renderer;
        }

        /// <summary>
        /// Создает и возвращает рендерер разных цветов в зависимости от типа
        /// </summary>
        /// <param name="createSymbol">Метод, создающий символ</param>
        /// <returns></returns>
        private IUniqueValueRenderer GetUniqueRenderer(CreateSymbol createSymbol)
        {
            // Создать рендерер объектов водопроводной сети
            IUniqueValueRenderer tempRenderer = new UniqueValueRendererClass();
            
            // Any exception inside is swallowed, and the renderer is returned in whatever state it
            // had reached.
            try
            {
                tempRenderer.FieldCount = 1;

                IField typeField = m_pipeElement.Fields.FindESRIField(StructureConstants.Pipes.TYPE);
                ICodedValueDomain domain = typeField.Domain as ICodedValueDomain;

                // Without a coded value domain on the type field, the renderer is returned with no
                // field and no values set.
                if (domain == null)
                    return tempRenderer;

                tempRenderer.set_Field(0, m_pipeElement.Fields.FindESRIName(StructureConstants.Pipes.TYPE));

                // The default symbol stays off while values are added and is switched on once it
                // has been assigned below.
                tempRenderer.UseDefaultSymbol = false;

                for (int i = 0; i < domain.CodeCount; i++)
                {
                    // Each code becomes a value key written as its integer text, e.g. code 2 gives
                    // key 2, and the domain's name for that code becomes its label.
                    int value = Convert.ToInt32(domain.get_Value(i));
                    string name = domain.get_Name(i);


                    PipeSymbolDescription hydSymbolDescription = new PipeSymbolDescription
                    {
                        Color = GraphicalUtils.Convert(GetColorByType(value)),
                        LineWidth = m_pipeSymbology.PipeWidth
                    };
                    // Only per-type symbols inherit arrow settings; the default symbol below keeps
                    // ShowArrow false and so never gets an arrow decoration.
                    hydSymbolDescription.InheritArrowParameters(m_pipeSymbology);
                    tempRenderer.AddValue(value.ToString(), "", createSymbol(hydSymbolDescription));
                    tempRenderer.set_Label(value.ToString(), name);
                }

                // Установка значения по умолчанию
                tempRenderer.DefaultSymbol = createSymbol(
                    new PipeSymbolDescription
                    {
                        Color = GraphicalUtils.Convert(GetColorByType(int.MinValue)),
                        LineWidth = m_pipeSymbology.PipeWidth
                    });

                // The default symbol above uses GetColorByType(int.MinValue); the cast to short
                // there keeps the low 16 bits, which are 0, so its color is whatever
                // GetColorByType returns for 0.
                tempRenderer.DefaultLabel = Resources.TEXT_PIPE_RENDERER_DEFAULT_SYMBOL_LABEL;
                tempRenderer.UseDefaultSymbol = true;
                tempRenderer.ColorScheme = "Custom";
            }
            catch (Exception)
            {
            }

            return tempRenderer;
        }

        /// <summary>
        /// Создает и возвращает рендерер разных ширин в зависимости от разницы диаметров объекта
        /// </summary>
        /// <param name="createSymbol">Метод, создающий символ</param>
        /// <returns></returns>
        private IClassBreaksRenderer GetWidthBreaksRenderer(CreateSymbol createSymbol)
        {
            // Создать рендерер диаметров объектов водопроводной сети
            IClassBreaksRenderer res = new ClassBreaksRendererClass();
            // The same renderer object exposes the UI properties, which hold each class's low
            // bound.
            IClassBreaksUIProperties uiProperties = (IClassBreaksUIProperties)res;

            try
            {
                ReadOnlyCollection<PipeWidthInterval> breaks = m_pipeSymbology.WidthIntervals;
                // With no intervals no classes are built, but the exclusion settings below are
                // still applied.
                if (breaks.Count > 0)
                {
                    ((ILegendInfo)res).SymbolsAreGraduated = true;
                    res.BreakCount = breaks.Count;
                    res.Field = m_pipeElement.Fields.FindESRIName(StructureConstants.Pipes.DIAMETER);
                    // The lowest bound of the first interval becomes the minimum of the whole
                    // break range.
                    res.MinimumBreak = breaks[0].Start;
                    uiProperties.ColorRamp = @"Custom";

                    for (int i = 0; i < breaks.Count; i++)
                    {
                        PipeWidthInterval curBreak = breaks[i];
                        // Class i spans Start to End of interval i; e.g. Start 100, End 200, Value
                        // 3 makes pipes in that diameter range draw 3 wide, labelled by the
                        // interval's ToString.
                        res.set_Break(i, curBreak.End);
                        uiProperties.set_LowBreak(i, curBreak.Start);
                        res.set_Label(i, curBreak.ToString());

                        // Every break symbol takes the Unknown-type color, so in the bivariate
                        // renderer the breaks contribute the width while the type colors come from
                        // the main renderer.
                        PipeSymbolDescription pipeSymbolDescription = new PipeSymbolDescription { Color = GraphicalUtils.Convert(GetColorByType((int)HeSewerType.Unknown)), LineWidth = curBreak.Value };
                        pipeSymbolDescription.InheritArrowParameters(m_pipeSymbology);
                        res.set_Symbol(i, createSymbol(pipeSymbolDescription));
                    }
                }
                IDataExclusion exclusion = (IDataExclusion)res;
                exclusion.ExclusionLabel = Resources.LABEL_STRUCTURE;
                // Pipes with no diameter, or a diameter of zero or less, fall outside every class;
                // for a diameter field named D the clause reads (D IS NULL) OR (D<=0). They are
                // drawn as a simple line of StructureWidth in the Unknown-type color under the
                // structure label.
                exclusion.ExclusionClause = string.Format(@"({0} IS NULL) OR ({0}<=0)", m_pipeElement.Fields.FindESRIName(StructureConstants.Pipes.DIAMETER));
                {
                    ISimpleLineSymbol simpleSymbol = new SimpleLineSymbolClass();
                    simpleSymbol.Width = m_pipeSymbology.StructureWidth;
                    simpleSymbol.Color = (IColor)GraphicalUtils.Convert(GetColorByType((int)HeSewerType.Unknown));
                    exclusion.ExclusionSymbol = (ISymbol)simpleSymbol;
                    exclusion.ShowExclusionClass = true;
                }
            }
            catch (Exception)
            {
            }

            // As in GetUniqueRenderer, a failure part way through leaves a partially configured
            // renderer that is still returned.
            return res;
        }

        /// <summary>
        /// Возвращает цвет согласно типу
        /// </summary>
        /// <param name="type">Тип</param>
        /// <returns></returns>
        private Color GetColorByType(int type)
        {
            // The int is narrowed to short before the enum cast, so only its low 16 bits pick the
            // case; any value not matching Combined, Storm or Sanitary gets OtherPipeColor.
            switch ((HeSewerType)(short)type)
            {
                case HeSewerType.Combined:
                    return m_pipeSymbology.CombinedSewerColor;
                case HeSewerType.Storm:
                    return m_pipeSymbology.StormSewerColor;
                case HeSewerType.Sanitary:
                    // Sanitary pipes use the SeparateSewerColor setting.
                    return m_pipeSymbology.SeparateSewerColor;
                default:
                    return m_pipeSymbology.OtherPipeColor;
            }
        }
        #endregion

        #region Создание символов

        /// <summary>
        /// Создает линейный символ со стрелками в конце
        /// </summary>
        /// <param name="symbolDescription">Параметры символа</param>
        /// <returns>Созданный линейный символ</returns>
        private static ISymbol CreateCartographicLineSymbol(PipeSymbolDescription symbolDescription)
        {
            // A null color yields a null symbol, which is passed on to the renderer as is.
            if (symbolDescription.Color == null)
                return null;

            ICartographicLineSymbol symbol = new CartographicLineSymbolClass();
            // Arrows here are decorations drawn along the line itself, used when arrows are shown
            // but not tied to the slope direction.
            if (symbolDescription.ShowArrow)
            {
                ILineDecoration decoration = CreateArrowLineDecoration(symbolDescription);
                ((ILineProperties)symbol).LineDecoration = decoration;
            }

            // A width of zero or less keeps the symbol's own default width; ArrowSize in
            // CreateArrowLineDecoration follows the same rule.
            if (symbolDescription.LineWidth > 0.0)
                symbol.Width = symbolDescription.LineWidth;

            symbol.Color = symbolDescription.Color;
            return (ISymbol)symbol;
        }

        /// <summary>
        /// Создает линейное декорирование со стрелками в конце линии
        /// </summary>
        /// <param name="symbolDescription">Параметры символа</param>
        /// <returns>Созданное декорирование</returns>
        private static ILineDecoration CreateArrowLineDecoration(PipeSymbolDescription symbolDescription)
        {
            // Создать треугольный маркер
            IMarkerSymbol arrowSymbol = new ArrowMarkerSymbolClass();
            // The arrow takes the line's color.
            arrowSymbol.Color = symbolDescription.Color;

            if (symbolDescription.ArrowSize > 0.0)
                arrowSymbol.Size = symbolDescription.ArrowSize;

            // Добавить его к декоратору
            ISimpleLineDecorationElement decorationElement = new SimpleLineDecorationElementClass();
            decorationElement.MarkerSymbol = arrowSymbol;
            // The position is a fraction of the line length: 0.5 puts the arrow at the midpoint,
            // 1.0 at the end.
            decorationElement.AddPosition(symbolDescription.ArrowAtCenter ? 0.5 : 1.0);
                //Устанавливать или 0.5 или 1.0

            ILineDecoration decoration = new LineDecorationClass();
            decoration.AddElement((ILineDecorationElement)decorationElement);
            return decoration;
        }

        /// <summary>
        /// Создает линейный символ
        /// </summary>
        /// <param name="symbolDescription">Параметры символа</param>
        /// <returns>Созданный линейный символ</returns>
        private static ISymbol CreateSimpleLineSymbol(PipeSymbolDescription symbolDescription)
        {
            // Serves as the base symbol under the direction renderer, so it carries no arrow of
            // its own; a null color and a non-positive width are handled as in
            // CreateCartographicLineSymbol.
            if (symbolDescription.Color == null)
                return null;

            ISimpleLineSymbol simpleLineSymbol = new SimpleLineSymbolClass();

            if (symbolDescription.LineWidth > 0.0)
                simpleLineSymbol.Width = symbolDescription.LineWidth;

            simpleLineSymbol.Color = symbolDescription.Color;
            return (ISymbol)simpleLineSymbol;
        }

        #endregion

        #region Helper classes
        /// <summary>
        /// Параметры, описывающие отображение объекта
        /// </summary>
        private class PipeSymbolDescription
        {
            /// <summary>
            /// Цвет
            /// </summary>
            public IColor Color { get; set; }

            /// <summary>
            /// Ширина
            /// </summary>
            public double LineWidth { get; set; }

            /// <summary>
            /// Являются ли свойства о стрелках актуальными
            /// </summary>
            public bool ShowArrow { get; set; }

            /// <summary>
            /// Размер стрелки
            /// </summary>
            public double ArrowSize { get; set; }

            /// <summary>
            /// По центру ли стрелка
            /// </summary>
            public bool ArrowAtCenter { get; set; }

            /// <summary>
            /// Наследует значения для стрелки из заданных настроек
            /// </summary>
            /// <param name="pipeSymbology">Заданные настройки отображения</param>
            public void InheritArrowParameters(PipeSymbology pipeSymbology)
            {
                // Copies the three arrow settings so the symbol creators need only the
                // description, not the whole symbology.
                ShowArrow = pipeSymbology.ShowArrows;
                ArrowSize = pipeSymbology.ArrowSize;
                ArrowAtCenter = pipeSymbology.ArrowAtCenter;
            }
        }
        #endregion
    }
}
