namespace FOG.Project.Results.ResultLayers
{
    using System;
    using FOG.Interfaces;

    /// <summary>
    ///     Provides logic to create different type of result layers definition
    /// </summary>
    public class FogResultLayerDefinitionBuilder
    {
        /// <summary>
        ///     Gets session builder to create standard (non GIS thematic calculated) result layer
        /// </summary>
        public static BuildSession ForStandardLayer
        {
            // Each access returns a new session, so settings from one chain never leak into
            // another.
            get { return new BuildSession(); }
        }

        #region Nested type: BuildSession

        /// <summary>
        ///     Represents session of building definition of the result layer
        /// </summary>
        public class BuildSession
        {
            private IFogResultLayerFullName m_fullName;
            private string m_classElementName;
            /// <summary>
            /// Empty by default, meaning no joined table. Build passes this value on even when
            /// AndBasedOnJointTable is never called.
            /// </summary>
            private string m_tableElementName = string.Empty;
            private string m_displayFieldName;
            private SimulationResultsValueType m_resultsValueType;
            private IFogResultLayerColorScheme m_customColorScheme;
            private IDefaultSymbolProvider m_defaultSymbolProvider;

            /// <summary>
            ///     Sets layer full name of the result layer
            /// </summary>
            /// <param name="fullName">Result layer full name</param>
            /// <returns>Current building session</returns>
            public BuildSession WithFullName(IFogResultLayerFullName fullName)
            {
                this.m_fullName = fullName;
                return this;
            }

            /// <summary>
            ///     Sets main feature class name of the result layer
            /// </summary>
            /// <param name="elementName">Element name in the FOG Data model</param>
            /// <returns>Current building session</returns>
            public BuildSession BasedOnFeatureClass(string elementName)
            {
                this.m_classElementName = elementName;
                return this;
            }

            /// <summary>
            /// Sets table which will be joined to IDs of 
            /// main feature class elements
            /// </summary>
            /// <param name="elementName">Element name in the FOG Data model</param>
            /// <returns>current build session</returns>
            public BuildSession AndBasedOnJointTable(string elementName)
            {
                this.m_tableElementName = elementName;
                return this;
            }

            /// <summary>
            ///     Sets display field name of the result layer based on which
            ///     interval legend will be created
            /// </summary>
            /// <param name="internalFieldName">Display field name</param>
            /// <returns>Current building session</returns>
            public BuildSession WithIntervalLegendBasedOnField(string internalFieldName)
            {
                this.m_displayFieldName = internalFieldName;
                // Whichever WithIntervalLegend or WithUniqueValueLegend call comes last decides
                // both the field and the legend type.
                this.m_resultsValueType = SimulationResultsValueType.Value;
                return this;
            }

            /// <summary>
            ///     Sets display field name of the result layer based on which
            ///     unique value legend will be created
            /// </summary>
            /// <param name="internalFieldName">Display field name</param>
            /// <returns>Current building session</returns>
            public BuildSession WithUniqueValueLegendBasedOnField(string internalFieldName)
            {
                this.m_displayFieldName = internalFieldName;
                this.m_resultsValueType = SimulationResultsValueType.UniqueValue;
                return this;
            }

            /// <summary>
            ///     Sets custom color scheme for current result layer
            /// </summary>
            /// <param name="colorScheme">Color scheme</param>
            /// <returns>Current building session</returns>
            public BuildSession WithCustomColorScheme(IFogResultLayerColorScheme colorScheme)
            {
                this.m_customColorScheme = colorScheme;
                return this;
            }

            /// <summary>
            ///     Sets provider of default symbol. This is the symbol which will be shown when
            ///     something goes wrong in values which should be shown in the result layer.
            /// </summary>
            /// <param name="defaultSymbolProvider">Provider of default symbol</param>
            /// <returns>Current building session</returns>
            public BuildSession WithDefaultSymbols(IDefaultSymbolProvider defaultSymbolProvider)
            {
                this.m_defaultSymbolProvider = defaultSymbolProvider;
                return this;
            }

            /// <summary>
            ///     Builds standard result layer definition of the session
            /// </summary>
            /// <returns>Standard result layer definition</returns>
            public FogStandardResultLayerConstructionParameters Build()
            {
                Validate();

                // Without a custom colour scheme, the constructor overload without a scheme
                // parameter is used.
                return this.m_customColorScheme == null
                           ? new FogStandardResultLayerConstructionParameters(
                                 m_fullName, m_classElementName, m_tableElementName, m_displayFieldName, 
                                    m_resultsValueType,
                                 m_defaultSymbolProvider)
                           : new FogStandardResultLayerConstructionParameters(
                                 m_fullName, m_classElementName, m_tableElementName, m_displayFieldName,
                                 m_resultsValueType, m_customColorScheme, m_defaultSymbolProvider);
            }

            /// <summary>
            /// Requires a full name, a feature class and a display field. The table, colour scheme
            /// and default symbol provider are optional.
            /// </summary>
            private void Validate()
            {
                if (this.m_fullName == null)
                    throw new InvalidOperationException("Full name is not specified");

                if (string.IsNullOrEmpty(this.m_classElementName))
                    throw new InvalidOperationException("Main feature class name is not specified");

                if (string.IsNullOrEmpty(this.m_displayFieldName))
                    throw new InvalidOperationException("Main feature class name is not specified");
            }
        }
        #endregion
    }
}
