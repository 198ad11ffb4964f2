/*
 * Describes a dynamic result layer for export, adding a feature class, a result field name and a
 * result type code to the base description. The four constructors differ only in whether a value
 * type and a color scheme are given; without a type the layer is Classified. Each one runs a base
 * constructor first, which creates the legend and applies any color scheme. InitClassSpecific runs
 * only after that, so the scheme runs before FeatureClassName and the other fields are set.
 */
using FOG.Interfaces;

namespace FOG.Project
{
    /// <summary>
    /// Параметры для экспорта динамического слоя результатов.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public class FogDynamicResultLayerConstructionParameters : FogResultLayerConstructionParameters, IFOGDynamicResultLayerInfo
    {
        /// <summary>
        /// Uses Classified, which gives a class-breaks legend in the base class.
        /// </summary>
        public FogDynamicResultLayerConstructionParameters(IFogResultLayerFullName fullName, string featureClassName, string dynamicValueName, int dynamicValueType, IDefaultSymbolProvider defaultSymbolProvider)
            : this(fullName, featureClassName, dynamicValueName, dynamicValueType, SimulationResultsValueType.Classified, defaultSymbolProvider)
        {
        }

        public FogDynamicResultLayerConstructionParameters(IFogResultLayerFullName fullName, string featureClassName, string dynamicValueName, int dynamicValueType, IFogResultLayerColorScheme colorScheme, IDefaultSymbolProvider defaultSymbolProvider)
            : this(fullName, featureClassName, dynamicValueName, dynamicValueType, SimulationResultsValueType.Classified, colorScheme, defaultSymbolProvider)
        {
        }

        public FogDynamicResultLayerConstructionParameters(IFogResultLayerFullName fullName, string featureClassName, string dynamicValueName, int dynamicValueType, SimulationResultsValueType type, IFogResultLayerColorScheme colorScheme, IDefaultSymbolProvider defaultSymbolProvider)
            : base(fullName, type, colorScheme, defaultSymbolProvider)
        {
            // The base constructor has already built the legend and applied the scheme when these
            // fields are filled.
            InitClassSpecific(featureClassName, dynamicValueName, dynamicValueType);
        }

        public FogDynamicResultLayerConstructionParameters(IFogResultLayerFullName fullName, string featureClassName, string dynamicValueName, int dynamicValueType, SimulationResultsValueType type, IDefaultSymbolProvider defaultSymbolProvider)
            : base(fullName, type, defaultSymbolProvider)
        {
            InitClassSpecific(featureClassName, dynamicValueName, dynamicValueType);
        }

        /// <summary>
        /// Both flags start false for every constructor; callers change them through the setters.
        /// </summary>
        void InitClassSpecific(string featureClassName, string dynamicValueName, int dynamicValueType)
        {
            FeatureClassName = featureClassName;
            DynamicValueName = dynamicValueName;
            UseAbsoluteValues = false;
            DynamicValueCode = dynamicValueType;
            IsLiveLinkValues = false;
        }

        /// <summary>
        /// Имя слоя TIN-модели в редакторе.
        /// </summary>
        public string FeatureClassName { get; set; }

        /// <summary>
        /// Название поля результатов в слое TIN-модели.
        /// </summary>
        public string DynamicValueName { get; set; }

        /// <summary>
        /// Код типа результатов моделирования.
        /// </summary>
        public int DynamicValueCode { get; set; }

        /// <summary>
        /// Абсолютные значения.
        /// </summary>
        public bool UseAbsoluteValues { get; set; }

        /// <summary>
        /// Данные в реальном времени.
        /// </summary>
        public bool IsLiveLinkValues { get; set; }
    }
}
